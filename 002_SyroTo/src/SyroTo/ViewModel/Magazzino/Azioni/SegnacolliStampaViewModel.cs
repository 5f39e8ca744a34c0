using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.Comuni;
using SyroTo.ViewModel.Comuni;

namespace SyroTo.ViewModel.Magazzino.Azioni;

/// <summary>
/// Stampa dei segnacolli dei documenti scelti, sulla stampante dell'operatore, con il report scelto
/// in SelezioneReportPage.
/// </summary>
public partial class SegnacolliStampaViewModel : BaseViewModel
{
    #region Attributi

    private readonly List<ExitService.ExitDocument> documenti;

    /// <summary>
    /// Report e copie scelti in SelezioneReportPage (Riporta), letti alla stampa.
    /// </summary>
    private int? report;
    private int copie;

    #endregion

    #region Costruttore

    internal SegnacolliStampaViewModel(List<ExitService.ExitDocument> documenti)
    {
        this.documenti = documenti;
        Titolo = Labels.Report;
        ListaInfo = documenti.Select(d => new RigaInfo(FormatHelper.FormatOffsetLabel(d.Anno, d.Filiale, d.Numero), $"{d.ClienteRagioneSociale} - {d.NumeroSegnacolli}")).ToList();
        Pulsante1Abilitato = true;
        Pulsante9Abilitato = documenti.Count > 0;
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> listaInfo;

    [ObservableProperty]
    private bool pulsante1Abilitato;

    [ObservableProperty]
    private bool pulsante2Abilitato;

    [ObservableProperty]
    private bool pulsante3Abilitato;

    [ObservableProperty]
    private bool pulsante5Abilitato;

    [ObservableProperty]
    private bool pulsante8Abilitato;

    [ObservableProperty]
    private bool pulsante9Abilitato;

    [ObservableProperty]
    private Color pulsante2Colore;

    [ObservableProperty]
    private Color pulsante3Colore;

    #endregion

    #region Comandi

    /// <summary>
    /// Scelta del report e delle copie; il report proposto è quello del vettore e del cliente del
    /// primo documento (ReportPrinter).
    /// </summary>
    [RelayCommand]
    private async Task Pulsante1()
    {
        if (documenti.Count == 0)
            return;
        ExitService.ExitDocument d = documenti[0];
        IsBusy = true;
        ReportPrinter ws = new ReportPrinter();
        bool trovato = await ws.PrintAsync(default, d.VettoreMagazzino, d.VettoreRitiriConsegne, d.Cliente, d.Causale, "");
        IsBusy = false;
        if (!trovato)
        {
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        SelezioneReportViewModel selezione = new SelezioneReportViewModel { Riporta = (codice, numero) => { report = codice; copie = numero; } };
        selezione.ReportSelezionato = selezione.Reports.FirstOrDefault(r => r.Codice == ws.Report) ?? selezione.ReportSelezionato;
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PushAsync(new SelezioneReportPage(selezione)));
    }

    [RelayCommand]
    private async Task Pulsante2()
    {
    }

    [RelayCommand]
    private async Task Pulsante3()
    {
    }

    [RelayCommand]
    private async Task Pulsante4()
    {
    }

    [RelayCommand]
    private async Task Pulsante5()
    {
    }

    [RelayCommand]
    private async Task Pulsante6()
    {
    }

    [RelayCommand]
    private async Task Pulsante7()
    {
    }

    [RelayCommand]
    private async Task Pulsante8()
    {
    }

    /// <summary>
    /// Stampa le etichette di ogni documento (LabelPrintService) sulla stampante dell'operatore.
    /// </summary>
    [RelayCommand]
    private async Task Pulsante9()
    {
        if (report == null)
        {
            await ServiceClient.messaggio(Labels.Report);
            return;
        }
        IsBusy = true;
        foreach (ExitService.ExitDocument d in documenti)
        {
            for (int copia = 0; copia < copie; copia++)
            {
                LabelPrintService ws = new LabelPrintService();
                if (!await ws.PrintLabel(Globale.OperatoreStampante, report.Value, d.Numero))
                {
                    IsBusy = false;
                    await ServiceClient.rispostaServer(ws.RispostaWs);
                    return;
                }
            }
        }
        IsBusy = false;
        await Fine();
    }

    /// <summary>
    /// Fine: torna al menu.
    /// </summary>
    [RelayCommand]
    private async Task Fine()
    {
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PopToRootAsync());
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore.
    /// </summary>
    public Task BarCodeRilevato(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector: 1 sceglie il report, conferma stampa, fine esce.
    /// </summary>
    public void GestisciSequenza(string sequenza)
    {
        if (sequenza == "1")
            Pulsante1Command.Execute(null);
        else if (sequenza == Costanti.ENTERS)
            Pulsante9Command.Execute(null);
        else if (sequenza == Costanti.SCANS)
            FineCommand.Execute(null);
    }

    #endregion
}
