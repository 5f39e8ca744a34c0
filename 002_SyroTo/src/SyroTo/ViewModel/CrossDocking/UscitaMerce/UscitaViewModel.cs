using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.CrossDocking.UscitaMerce;
using AnnoFilialeNumero = CyreNia.Magazzino.Mobile.Library.Comuni.Structs.AnnoFilialeNumero;

namespace SyroTo.ViewModel.CrossDocking.UscitaMerce;

/// <summary>
/// Uscita merce (UscitaPage): si sceglie l'ordine di uscita (dall'elenco o leggendone il barcode),
/// si leggono le Udm che escono (UscitaUdmPage), poi si esegue o si sospende l'uscita.
/// </summary>
public partial class UscitaViewModel : BaseViewModel
{
    #region Attributi

    /// <summary>
    /// Causale di uscita dei parametri di cross docking.
    /// </summary>
    private string causale = "";

    /// <summary>
    /// Ordini di uscita del magazzino.
    /// </summary>
    private List<UscitaMerceTestata> testate = new List<UscitaMerceTestata>();

    /// <summary>
    /// Ordine scelto; null finché l'operatore non ne sceglie uno.
    /// </summary>
    private UscitaMerceTestata? ordine;

    /// <summary>
    /// Movimenti dell'ordine scelto: il progressivo e le immagini tornano al servizio con l'uscita.
    /// </summary>
    private MovementsFetcher movimenti = new MovementsFetcher();

    /// <summary>
    /// Udm caricate sull'ordine, riportate da UscitaUdmPage.
    /// </summary>
    private readonly List<UdmCompleto> udmCaricate = new List<UdmCompleto>();

    #endregion

    #region Costruttore

    public UscitaViewModel()
    {
        Title = "Uscita merce";
        Caricamento = CaricaAsync();
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private bool staCaricando;

    [ObservableProperty]
    private List<RigaInfo> dettagliOrizzontale;

    /// <summary>
    /// Caricamento dei parametri e degli ordini di uscita, avviato alla creazione.
    /// </summary>
    public Task Caricamento { get; }

    #endregion

    #region Comandi

    /// <summary>
    /// Senza ordine scelto fa scegliere l'ordine di uscita (o, se non ce n'è nessuno, apre la
    /// creazione di un ordine); con l'ordine scelto apre la lettura delle Udm in uscita.
    /// </summary>
    [RelayCommand]
    private async Task AggiungiDettaglioOrizzontale()
    {
        if (ordine is UscitaMerceTestata o)
        {
            await Shell.Current.Navigation.PushAsync(new UscitaUdmPage(new UscitaUdmViewModel(o.OdlAnno, o.OdlFiliale, o.OdlNumero) { Riporta = RiportaUdm }));
            return;
        }
        if (testate.Count == 0)
        {
            await Shell.Current.Navigation.PushAsync(new UscitaCreazioneOrdinePage(new UscitaCreazioneOrdineViewModel(causale) { Riporta = RiportaOrdine }));
            return;
        }

        List<CodiceDescrizione> voci = testate.Select(t => new CodiceDescrizione(FormatHelper.FormatOffsetLabel(t.OdlAnno, t.OdlFiliale, t.OdlNumero), t.Descrizione)).ToList();
        CodiceDescrizione scelta = await ServiceClient.ShowSelectionAsync(Labels.Format(Labels.Anno_Filiale_Numero), voci, Labels.Fine, true);
        if (scelta != null)
            await SelezionaOrdineAsync(testate[voci.IndexOf(scelta)]);
    }

    /// <summary>
    /// Toglie l'ultima Udm caricata; senza Udm caricate lascia l'ordine scelto.
    /// </summary>
    [RelayCommand]
    private void RimuoviDettaglioOrizzontale()
    {
        if (udmCaricate.Count > 0)
            udmCaricate.RemoveAt(udmCaricate.Count - 1);
        else
            ordine = null;
        AggiornaDettagli();
    }

    [RelayCommand]
    private async Task Esegui()
    {
        await InviaAsync(true);
    }

    [RelayCommand]
    private async Task MettiInPausa()
    {
        await InviaAsync(false);
    }

    [RelayCommand]
    private async Task Chiudi()
    {
        await Shell.Current.Navigation.PopAsync();
    }

    [RelayCommand]
    private async Task StampaBarcode()
    {
    }

    #endregion

    #region Metodi

    private async Task CaricaAsync()
    {
        StaCaricando = true;
        ParametersLoader parametri = new ParametersLoader();
        OrderInfoLoader ordini = new OrderInfoLoader();
        if (!await parametri.LoadParametersAsync())
            await ServiceClient.rispostaServer(parametri.RispostaWs);
        else if (!await ordini.LoadInfoAsync())
            await ServiceClient.rispostaServer(ordini.RispostaWs);
        else
        {
            causale = parametri.Parametri.CausaleUscita;
            testate = ordini.Info.Testata ?? new List<UscitaMerceTestata>();
        }

        ordine = null;
        udmCaricate.Clear();
        AggiornaDettagli();
        StaCaricando = false;
    }

    /// <summary>
    /// Controlla l'ordine e ne carica i movimenti; solo se entrambi riescono l'ordine diventa
    /// quello scelto.
    /// </summary>
    private async Task<bool> SelezionaOrdineAsync(UscitaMerceTestata testata)
    {
        StaCaricando = true;
        OrderCheckService controllo = new OrderCheckService();
        MovementsFetcher letti = new MovementsFetcher();
        bool esito = await controllo.CheckOrderAsync(testata.TipoOrdine, testata.OdlAnno, testata.OdlFiliale, testata.OdlNumero);
        if (!esito)
            await ServiceClient.rispostaServer(controllo.RispostaWs);
        else if (!(esito = await letti.FetchMovementsAsync(testata.OdlAnno, testata.OdlFiliale, testata.OdlNumero, causale)))
            await ServiceClient.rispostaServer(letti.RispostaWs);
        else
        {
            ordine = testata;
            movimenti = letti;
            udmCaricate.Clear();
            AggiornaDettagli();
        }
        StaCaricando = false;
        return esito;
    }

    /// <summary>
    /// Invia le Udm caricate con il progressivo e le immagini dei movimenti: eseguito true esegue
    /// l'uscita, false la sospende. Riuscito l'invio, si ricaricano gli ordini di uscita.
    /// </summary>
    private async Task InviaAsync(bool eseguito)
    {
        if (ordine is not UscitaMerceTestata o)
            return;

        StaCaricando = true;
        OrderDetailSender invio = new OrderDetailSender();
        List<UscitaMerceDettagliUdmCaricati> caricate = udmCaricate.Select(u => new UscitaMerceDettagliUdmCaricati { Anno = u.Anno, Gruppo = u.Gruppo, Numero = u.Numero }).ToList();
        bool esito = await invio.SendDetailsAsync(o.OdlAnno, o.OdlFiliale, o.OdlNumero, causale, eseguito, caricate, new List<UscitaMerceDettagliSaldo>(), movimenti.ArcDocProgressivo, movimenti.LstImmagini);
        StaCaricando = false;
        if (!esito)
        {
            await ServiceClient.rispostaServer(invio.RispostaWs);
            return;
        }

        await CaricaAsync();
    }

    /// <summary>
    /// Senza ordine scelto le righe sono gli ordini di uscita; con l'ordine, l'ordine e le sue Udm
    /// caricate.
    /// </summary>
    private void AggiornaDettagli()
    {
        List<RigaInfo> righe = new List<RigaInfo>();
        if (ordine is UscitaMerceTestata o)
        {
            righe.Add(new RigaInfo(Labels.Format(Labels.Anno_Filiale_Numero), FormatHelper.FormatOffsetLabel(o.OdlAnno, o.OdlFiliale, o.OdlNumero)));
            righe.Add(new RigaInfo(Labels.Format(Labels.UDMS), udmCaricate.Count));
            foreach (UdmCompleto udm in udmCaricate)
                righe.Add(new RigaInfo(Labels.Format(Labels.Udm), FormatHelper.FormatOffsetLabel(udm.Anno, udm.Gruppo, udm.Numero)));
        }
        else
        {
            foreach (UscitaMerceTestata testata in testate)
                righe.Add(new RigaInfo(FormatHelper.FormatOffsetLabel(testata.OdlAnno, testata.OdlFiliale, testata.OdlNumero), testata.Descrizione));
        }
        DettagliOrizzontale = righe;
    }

    /// <summary>
    /// Udm memorizzate da UscitaUdmPage.
    /// </summary>
    public void RiportaUdm(List<UdmCompleto> udms)
    {
        udmCaricate.AddRange(udms);
        AggiornaDettagli();
    }

    /// <summary>
    /// Ordine creato da UscitaCreazioneOrdinePage: ricaricati gli ordini, diventa quello scelto.
    /// </summary>
    public async Task RiportaOrdine(AnnoFilialeNumero creato)
    {
        await CaricaAsync();
        int indice = testate.FindIndex(t => t.OdlAnno == creato.Anno && t.OdlFiliale == creato.Filiale && t.OdlNumero == creato.Numero);
        if (indice >= 0)
            await SelezionaOrdineAsync(testate[indice]);
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera): il barcode di un ordine di uscita lo sceglie.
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

        BarcodeDataLoader.BarcodeData dati = lettore.Dati;
        int indice = testate.FindIndex(t => t.OdlAnno == dati.DocumentoAnno && t.OdlFiliale == dati.DocumentoFiliale && t.OdlNumero == dati.DocumentoNumero);
        if (indice < 0)
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Labels.Format(Labels.Anno_Filiale_Numero)}: {barcode} ?");
            return;
        }

        if (await SelezionaOrdineAsync(testate[indice]))
            ServiceClient.NotifySuccess();
        else
            ServiceClient.NotifyFailure();
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector: Esc chiude, R esegue.
    /// </summary>
    public void GestisciSequenza(string sequenza)
    {
        if (sequenza == Costanti.SCANS)
            ChiudiCommand.Execute(null);
        else if (sequenza == Costanti.ENTERS)
            EseguiCommand.Execute(null);
    }

    #endregion
}
