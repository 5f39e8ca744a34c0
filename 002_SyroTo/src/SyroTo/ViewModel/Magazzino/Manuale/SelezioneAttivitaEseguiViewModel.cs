using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.Magazzino.Altro;
using SyroTo.View.Magazzino.Altro.Contenitori;
using SyroTo.View.Magazzino.Manuale;
using SyroTo.ViewModel.Magazzino.Altro;
using SyroTo.ViewModel.Magazzino.Altro.Contenitori;
using static CyreNia.Magazzino.Mobile.Library.Comuni.Structs;
using CodiceDescrizione = SyroTo.Model.Comune.CodiceDescrizione;

namespace SyroTo.ViewModel.Magazzino.Manuale;

/// <summary>
/// Elenco delle attività di magazzino da eseguire: se ne sceglie o se ne legge una da eseguire.
/// </summary>
public partial class SelezioneAttivitaEseguiViewModel : BaseViewModel
{
    #region Attributi

    private List<Attivita> attivita = new List<Attivita>();
    private List<Cliente> clienti = new List<Cliente>();
    private int indice;

    /// <summary>
    /// Tipo e cliente scelti ("" e 0: tutti).
    /// </summary>
    private string tipo = "";
    private Cliente cliente;

    /// <summary>
    /// Causale dell'ultima attività eseguita: filtra l'elenco se i parametri lo chiedono.
    /// </summary>
    private string causale = "";

    #endregion

    #region Costruttore

    public SelezioneAttivitaEseguiViewModel()
    {
        Titolo = Globale.MagazzinoDescrizione;
        ComandoA = new AsyncRelayCommand(ScegliTipo);
        ComandoB = new AsyncRelayCommand(ScegliCliente);
        ComandoC = new AsyncRelayCommand(ApriContenitori);
        ComandoD = new AsyncRelayCommand(() => Apri(new SegnacolliSelezionePage(new SegnacolliSelezioneViewModel())));
        ComandoE = new AsyncRelayCommand(Inizializza);
        ComandoF = new RelayCommand(Precedente);
        ComandoG = new RelayCommand(Successiva);
        ComandoH = new AsyncRelayCommand(Esegui);
        ComandoI = new AsyncRelayCommand(() => Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PopAsync()));
        VisibileComandoD = AbilitaComandoD = true;
        Caricamento = Inizializza();
    }

    #endregion

    #region Proprietà

    /// <summary>
    /// Annullato quando la pagina scompare; la pagina ne crea uno nuovo prima di reinizializzare.
    /// </summary>
    public CancellationTokenSource Annullamento { get; set; } = new CancellationTokenSource();

    /// <summary>
    /// Primo caricamento, avviato alla creazione.
    /// </summary>
    public Task Caricamento { get; }

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private bool isCaricamento;

    [ObservableProperty]
    private List<RigaInfo> listaInfo;

    [ObservableProperty]
    private bool abilitaComandoA;

    [ObservableProperty]
    private bool abilitaComandoB;

    [ObservableProperty]
    private bool abilitaComandoC;

    [ObservableProperty]
    private bool abilitaComandoD;

    [ObservableProperty]
    private bool abilitaComandoF;

    [ObservableProperty]
    private bool abilitaComandoG;

    [ObservableProperty]
    private bool abilitaComandoH;

    [ObservableProperty]
    private string testoComandoB;

    [ObservableProperty]
    private bool visibileComandoC;

    [ObservableProperty]
    private bool visibileComandoD;

    #endregion

    #region Comandi

    /// <summary>
    /// Scelta del tipo di attività.
    /// </summary>
    public ICommand ComandoA { get; set; }

    /// <summary>
    /// Scelta del cliente (il testo del pulsante è il cliente scelto).
    /// </summary>
    public ICommand ComandoB { get; set; }

    /// <summary>
    /// Contenitori del documento dell'attività mostrata.
    /// </summary>
    public ICommand ComandoC { get; set; }

    /// <summary>
    /// Segnacolli.
    /// </summary>
    public ICommand ComandoD { get; set; }

    /// <summary>
    /// Aggiorna l'elenco.
    /// </summary>
    public ICommand ComandoE { get; set; }

    public ICommand ComandoF { get; set; }

    public ICommand ComandoG { get; set; }

    /// <summary>
    /// Esegue l'attività mostrata.
    /// </summary>
    public ICommand ComandoH { get; set; }

    /// <summary>
    /// Fine.
    /// </summary>
    public ICommand ComandoI { get; set; }

    #endregion

    #region Metodi

    /// <summary>
    /// Carica l'elenco delle attività del tipo e del cliente scelti, filtrato per causale se i
    /// parametri generali lo chiedono.
    /// </summary>
    public async Task Inizializza()
    {
        IsBusy = IsCaricamento = true;
        ParametriGeneraliLoader parametri = new ParametriGeneraliLoader();
        if (!await parametri.LoadAsync())
        {
            IsBusy = IsCaricamento = false;
            await ServiceClient.rispostaServer(parametri.RispostaWs);
            return;
        }
        ActivityLoader ws = new ActivityLoader();
        bool caricato = await ws.LoadActivitiesAsync(tipo, default, cliente.Codice, parametri.Parametri.MobileFiltraAttivitaPerCausale ? causale : "");
        IsBusy = IsCaricamento = false;
        if (!caricato)
        {
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        attivita = ws.LstAttivita ?? new List<Attivita>();
        clienti = ws.LstAttivitaClienti ?? new List<Cliente>();
        indice = 0;
        Aggiorna();
    }

    /// <summary>
    /// Barcode arrivato dal lettore: il numero o la chiave di un'attività dell'elenco la esegue.
    /// </summary>
    public async Task BarCodeRilevato(string barcode)
    {
        int trovata = attivita.FindIndex(a => a.Numero.ToString() == barcode || FormatHelper.FormatOffsetLabel(a.Anno, a.Filiale, a.Numero) == barcode);
        if (trovata < 0)
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Labels.Anno_Filiale_Numero}: {barcode} ?");
            return;
        }
        ServiceClient.NotifySuccess();
        indice = trovata;
        Aggiorna();
        await Esegui();
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void GestioneShortcuts(string sequenza)
    {
        if (sequenza == Costanti.UP)
            Precedente();
        else if (sequenza == Costanti.DOWN)
            Successiva();
        else if (sequenza == Costanti.ENTERS)
            ComandoH.Execute(null);
        else if (sequenza == Costanti.SCANS)
            ComandoI.Execute(null);
    }

    /// <summary>
    /// L'attività mostrata, il cliente scelto e i pulsanti abilitati.
    /// </summary>
    private void Aggiorna()
    {
        List<RigaInfo> righe = new List<RigaInfo>();
        if (attivita.Count > 0)
        {
            Attivita a = attivita[indice];
            righe.Add(new RigaInfo(Labels.Format(Labels.Contatore), Labels.Format(Labels.Nr_Di_Totale, (indice + 1).ToString(), attivita.Count.ToString())));
            righe.Add(new RigaInfo(Labels.Format(Labels.Tipo), a.Tipo));
            righe.Add(new RigaInfo(Labels.Format(Labels.Anno_Filiale_Numero), FormatHelper.FormatOffsetLabel(a.Anno, a.Filiale, a.Numero)));
        }
        ListaInfo = righe;
        TestoComandoB = cliente.Codice != 0 ? cliente.RagioneSociale : Labels.Cliente;
        AbilitaComandoA = attivita.Count > 0 || StringChecks.HasValue(tipo);
        AbilitaComandoB = clienti.Count > 0;
        AbilitaComandoC = VisibileComandoC = AbilitaComandoH = attivita.Count > 0;
        AbilitaComandoF = AbilitaComandoG = attivita.Count > 1;
    }

    private void Precedente()
    {
        if (attivita.Count == 0)
            return;
        indice = indice == 0 ? attivita.Count - 1 : indice - 1;
        Aggiorna();
    }

    private void Successiva()
    {
        if (attivita.Count == 0)
            return;
        indice = indice == attivita.Count - 1 ? 0 : indice + 1;
        Aggiorna();
    }

    private async Task ScegliTipo()
    {
        List<CodiceDescrizione> tipi = attivita.Select(a => a.Tipo).Distinct().Select(t => new CodiceDescrizione(t, t)).ToList();
        tipi.Insert(0, new CodiceDescrizione("", Labels.Format(Labels.Nessuna)));
        CodiceDescrizione scelto = await ServiceClient.ShowSelectionAsync(Labels.Format(Labels.Tipo), tipi, "", false);
        if (scelto == null)
            return;
        tipo = scelto.Codice;
        await Inizializza();
    }

    private async Task ScegliCliente()
    {
        List<CodiceDescrizione> voci = clienti.Select(c => new CodiceDescrizione(c.Codice.ToString(), c.RagioneSociale)).ToList();
        voci.Insert(0, new CodiceDescrizione("0", Labels.Format(Labels.Nessuna)));
        CodiceDescrizione scelto = await ServiceClient.ShowSelectionAsync(Labels.Format(Labels.Cliente), voci, "", true);
        if (scelto == null)
            return;
        cliente = clienti.FirstOrDefault(c => c.Codice.ToString() == scelto.Codice);
        await Inizializza();
    }

    /// <summary>
    /// Esegue l'attività mostrata: il suo cliente e la sua causale (ClientLookup) passano
    /// all'entrata da barcode.
    /// </summary>
    private async Task Esegui()
    {
        if (attivita.Count == 0 || IsBusy)
            return;
        Attivita a = attivita[indice];
        IsBusy = IsCaricamento = true;
        ClientLookup ws = new ClientLookup();
        bool trovato = await ws.LoadClientAsync(a.Numero);
        IsBusy = IsCaricamento = false;
        if (!trovato)
        {
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        causale = ws.Causale;
        await Apri(new EntrataDaBarcodePage(new EntrataDaBarcodeViewModel(a.Numero, ws.Cliente, FormatHelper.FormatOffsetLabel(a.Anno, a.Filiale, a.Numero))));
    }

    private async Task ApriContenitori()
    {
        if (attivita.Count == 0)
            return;
        Attivita a = attivita[indice];
        await Apri(new EseguiInserimentoContenitoriPage(new EseguiInserimentoContenitoriViewModel(a.Anno, a.Filiale, a.Numero)));
    }

    private Task Apri(Page pagina) => Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PushAsync(pagina));

    #endregion
}
