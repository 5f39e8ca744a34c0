using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.Magazzino.Azioni;
using SyroTo.ViewModel.Magazzino.Azioni;
using static CyreNia.Magazzino.Mobile.Library.Comuni.Structs;

namespace SyroTo.ViewModel.Magazzino.Altro;

/// <summary>
/// Selezione dei documenti di cui stampare i segnacolli.
/// </summary>
public partial class SegnacolliSelezioneViewModel : BaseViewModel
{
    #region Attributi

    private readonly List<ExitService.ExitDocument> documenti = new List<ExitService.ExitDocument>();

    #endregion

    #region Costruttore

    public SegnacolliSelezioneViewModel()
    {
        PageTitle = Labels.Spedizioni;
        Aggiorna();
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string pageTitle;

    [ObservableProperty]
    private List<RigaInfo> items;

    [ObservableProperty]
    private Color actionButtonColor;

    [ObservableProperty]
    private bool isActionButtonVisible;

    [ObservableProperty]
    private string actionButtonText;

    [ObservableProperty]
    private bool isSecondButtonVisible;

    [ObservableProperty]
    private bool isThirdButtonVisible;

    [ObservableProperty]
    private bool isConfermaVisible;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Action()
    {
    }

    /// <summary>
    /// Toglie l'ultimo documento letto.
    /// </summary>
    [RelayCommand]
    private void FirstButton()
    {
        if (documenti.Count > 0)
            documenti.RemoveAt(documenti.Count - 1);
        Aggiorna();
    }

    /// <summary>
    /// Toglie tutti i documenti, dopo conferma.
    /// </summary>
    [RelayCommand]
    private async Task SecondButton()
    {
        if (!await ServiceClient.ShowQuestionAsync(Labels.Format(Labels.Eliminare_Tutte_Letture_Effettuate, documenti.Count.ToString())))
            return;
        documenti.Clear();
        Aggiorna();
    }

    [RelayCommand]
    private async Task ThirdButton()
    {
    }

    /// <summary>
    /// Invia i documenti scelti (ExitService) e passa alla stampa dei loro segnacolli.
    /// </summary>
    [RelayCommand]
    private async Task Conferma()
    {
        if (documenti.Count == 0)
            return;
        IsBusy = true;
        ExitService ws = new ExitService();
        bool inviati = await ws.SendExitRequestAsync(documenti);
        IsBusy = false;
        if (!inviati)
        {
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PushAsync(new SegnacolliStampaPage(new SegnacolliStampaViewModel(documenti.ToList()))));
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PopAsync());
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore: il documento di trasporto letto si aggiunge con le sue
    /// testate (HeaderQueryService) e i vettori di ciascuna (DocumentHeaderLookup).
    /// </summary>
    public async Task ReadBarcodeAsync(string barcode)
    {
        IsBusy = true;
        StockLookupClient lettura = new StockLookupClient();
        if (!await lettura.ExecuteLookupAsync(0, "", barcode.ToCharArray(), Globale.MagazzinoCodice, false))
        {
            IsBusy = false;
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(lettura.RispostaWs);
            return;
        }
        AnnoFilialeNumero documento = lettura.Dati.Documento;
        if (documento.Numero == 0)
        {
            IsBusy = false;
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Labels.Anno_Filiale_Numero}: {barcode} ?");
            return;
        }
        HeaderQueryService ws = new HeaderQueryService();
        bool trovato = await ws.QueryHeaderAsync(documento.Anno, documento.Filiale, documento.Numero);
        if (!trovato)
        {
            IsBusy = false;
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        List<ExitService.ExitDocument> letti = new List<ExitService.ExitDocument>();
        foreach (HeaderQueryService.DocumentHeader t in ws.InfoTestata ?? new List<HeaderQueryService.DocumentHeader>())
        {
            DocumentHeaderLookup vettori = new DocumentHeaderLookup();
            if (!await vettori.FindHeaderAsync(t.Anno, t.Filiale, t.Numero))
            {
                IsBusy = false;
                ServiceClient.NotifyFailure();
                await ServiceClient.rispostaServer(vettori.RispostaWs);
                return;
            }
            letti.Add(new ExitService.ExitDocument
            {
                Anno = t.Anno,
                Filiale = t.Filiale,
                Numero = t.Numero,
                Causale = t.CausaleCodice,
                Cliente = t.ClienteCodice,
                ClienteRagioneSociale = t.ClienteRagioneSociale,
                DocumentoCliente = t.DocumentoCliente,
                Riferimento = t.Riferimento,
                Riferimenti = t.Riferimenti,
                Destinatario = t.DestinatarioDescrizione,
                Destinazione = t.DestinazioneDescrizione,
                NumeroSegnacolli = t.NumeroSegnacolli,
                VettoreMagazzino = vettori.Testata.VettoreMagazzino,
                VettoreRitiriConsegne = vettori.Testata.VettoreRitiriConsegne,
                Selezionato = true
            });
        }
        IsBusy = false;
        ServiceClient.NotifySuccess();
        documenti.AddRange(letti);
        Aggiorna();
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void InvokeCommandeByShortcut(string sequenza)
    {
        if (sequenza == Costanti.ENTERS)
            ConfermaCommand.Execute(null);
        else if (sequenza == Costanti.SCANS)
            FineCommand.Execute(null);
        else if (sequenza == "{TASTO_CANCELLA}")
            FirstButton();
    }

    private void Aggiorna()
    {
        Items = documenti.Select(d => new RigaInfo(FormatHelper.FormatOffsetLabel(d.Anno, d.Filiale, d.Numero), $"{d.ClienteRagioneSociale} - {d.NumeroSegnacolli}")).ToList();
        IsConfermaVisible = IsSecondButtonVisible = documenti.Count > 0;
    }

    #endregion
}
