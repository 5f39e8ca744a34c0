using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using SyroTo.Classi;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.Altro;

/// <summary>
/// Stampa delle etichette delle Udm (StampeUdmPage): si leggono le Udm (e, se serve, la
/// stampante), si sceglie l'etichetta con i pulsanti 2 e 3 e con il 9 si stampa.
/// </summary>
public partial class StampeUdmViewModel : BaseViewModel
{
    #region Attributi

    private readonly List<Udm> udms = new List<Udm>();
    private string stampante = Globale.OperatoreStampante;

    /// <summary>
    /// Scelta dell'etichetta: false con il pulsante 2, true con il pulsante 3.
    /// </summary>
    private bool selezionamento;

    #endregion

    #region Costruttore

    public StampeUdmViewModel()
    {
        Titolo = Labels.Format(Labels.Stampe_Udm);
        Pulsante2Enabled = true;
        Pulsante3Enabled = true;
        AggiornaRighe();
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> listaInfo;

    [ObservableProperty]
    private bool pulsante1Enabled;

    [ObservableProperty]
    private bool pulsante2Enabled;

    [ObservableProperty]
    private bool pulsante3Enabled;

    [ObservableProperty]
    private bool pulsante4Enabled;

    [ObservableProperty]
    private bool pulsante5Enabled;

    [ObservableProperty]
    private bool pulsante8Enabled;

    [ObservableProperty]
    private bool pulsante9Enabled;

    [ObservableProperty]
    private Color pulsante2Color;

    [ObservableProperty]
    private Color pulsante3Color;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Pulsante1()
    {
    }

    [RelayCommand]
    private void Pulsante2()
    {
        selezionamento = false;
        AggiornaRighe();
    }

    [RelayCommand]
    private void Pulsante3()
    {
        selezionamento = true;
        AggiornaRighe();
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

    /// <summary>
    /// Toglie le Udm lette.
    /// </summary>
    [RelayCommand]
    private void Pulsante7()
    {
        udms.Clear();
        AggiornaRighe();
    }

    [RelayCommand]
    private async Task Pulsante8()
    {
    }

    /// <summary>
    /// Stampa l'etichetta di ogni Udm letta; le Udm stampate escono dall'elenco.
    /// </summary>
    [RelayCommand]
    private async Task Pulsante9()
    {
        IsBusy = true;
        UdmLabelPrintService stampa = new UdmLabelPrintService();
        while (udms.Count > 0)
        {
            if (!await stampa.PrintLabelAsync(stampante, udms[0], selezionamento))
            {
                IsBusy = false;
                AggiornaRighe();
                await ServiceClient.rispostaServer(stampa.RispostaWs);
                return;
            }
            udms.RemoveAt(0);
        }
        IsBusy = false;
        AggiornaRighe();
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Shell.Current.GoToAsync("..");
    }

    #endregion

    #region Metodi

    private void AggiornaRighe()
    {
        List<RigaInfo> righe = new List<RigaInfo>();
        foreach (Udm udm in udms)
            righe.Add(new RigaInfo(Labels.Format(Labels.Udm), FormatHelper.FormatOffsetLabel(udm.Anno, udm.Gruppo, udm.Numero)));
        ListaInfo = righe;
        Pulsante2Color = selezionamento ? Colors.LightGray : Colors.Green;
        Pulsante3Color = selezionamento ? Colors.Green : Colors.LightGray;
        Pulsante9Enabled = udms.Count > 0;
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera): una Udm da stampare o la stampante.
    /// </summary>
    public async Task BarCodeRilevato(string barcode)
    {
        BarcodeDataLoader lettore = new BarcodeDataLoader();
        if (!await lettore.LoadBarcodeDataAsync(barcode.ToCharArray()))
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(lettore.RispostaWs);
            return;
        }

        if (lettore.Dati.Tipo == TipiBarCode.Udm)
            udms.Add(lettore.Dati.Udm);
        else if (StringChecks.HasValue(lettore.Dati.Stampante))
            stampante = lettore.Dati.Stampante;
        else
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Labels.Format(Labels.Barcode)}: {barcode} ?");
            return;
        }

        ServiceClient.NotifySuccess();
        AggiornaRighe();
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector: R stampa, Esc chiude.
    /// </summary>
    public void GestisciSequenza(string sequenza)
    {
        if (sequenza == Costanti.ENTERS && Pulsante9Enabled)
            Pulsante9Command.Execute(null);
        else if (sequenza == Costanti.SCANS)
            FineCommand.Execute(null);
    }

    #endregion
}
