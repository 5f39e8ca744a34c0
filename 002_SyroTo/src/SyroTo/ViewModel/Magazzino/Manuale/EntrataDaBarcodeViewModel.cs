using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model;
using SyroTo.Model.Comune;
using SyroTo.Model.Magazzino;
using SyroTo.View.Comuni;
using SyroTo.View.Magazzino.Altro;
using SyroTo.View.Magazzino.Comuni;
using SyroTo.ViewModel.Comuni;
using SyroTo.ViewModel.Magazzino.Altro;
using SyroTo.ViewModel.Magazzino.Comuni;
using CyreNia.Magazzino.Mobile.Library.Magazzino.Structs;

namespace SyroTo.ViewModel.Magazzino.Manuale;

/// <summary>
/// Entrata merce per lettura di barcode: più e meno quantità, filtro, foto, poi memorizza o annulla.
/// </summary>
public partial class EntrataDaBarcodeViewModel : BaseViewModel
{
    #region Attributi

    /// <summary>
    /// Attività eseguita e suo cliente (0 se la pagina è aperta dal menu).
    /// </summary>
    private readonly int codice;
    private readonly int cliente;

    private List<EntrataDaBarcodeElemento> righe = new List<EntrataDaBarcodeElemento>();
    private int indice;
    private string filtro = "";

    /// <summary>
    /// Articoli riconoscibili dai barcode, passati alla decodifica.
    /// </summary>
    private Dictionary<Tuple<int, string>, DecoderArticoli> articoli = new Dictionary<Tuple<int, string>, DecoderArticoli>();

    #endregion

    #region Costruttore

    public EntrataDaBarcodeViewModel() : this(0, 0, Labels.MERCI)
    {
    }

    public EntrataDaBarcodeViewModel(int codice, int cliente, string intestazione)
    {
        this.codice = codice;
        this.cliente = cliente;
        Intestazione = intestazione;
        EseguiIncremento = new RelayCommand(() => CambiaQuantita(1));
        EseguiDecremento = new RelayCommand(() => CambiaQuantita(-1));
        Aggiorna();
        CaricamentoArticoli = CaricaArticoli();
    }

    #endregion

    #region Proprietà

    /// <summary>
    /// Caricamento degli articoli, avviato alla creazione.
    /// </summary>
    public Task CaricamentoArticoli { get; }

    [ObservableProperty]
    private string intestazione;

    /// <summary>
    /// Caricamento in corso; la pagina abilita la foto con IsNotBusy, che lo segue.
    /// </summary>
    [ObservableProperty]
    private bool caricamento;

    partial void OnCaricamentoChanged(bool value) => IsBusy = value;

    [ObservableProperty]
    private List<RigaInfo> datiTabella;

    #endregion

    #region Comandi

    /// <summary>
    /// MEMORIZZA: salva le righe lette.
    /// </summary>
    [RelayCommand]
    private async Task TerminaMemorizzazioneLocazione()
    {
        if (righe.Count == 0)
            return;
        Caricamento = true;
        BarcodeEntryService ws = new BarcodeEntryService();
        bool salvato = await ws.SaveBarcodeEntries(righe, codice);
        Caricamento = false;
        if (!salvato)
        {
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        Svuota();
    }

    public ICommand EseguiDecremento { get; set; }

    public ICommand EseguiIncremento { get; set; }

    [RelayCommand]
    private async Task ApriInformazioni()
    {
        await Apri(new InformazioniPage(new InformazioniViewModel { Barcode = righe.Count > 0 ? righe[indice].Barcode : "" }));
    }

    /// <summary>
    /// Quantità della riga corrente dal tastierino.
    /// </summary>
    [RelayCommand]
    private async Task ApriTastiera()
    {
        if (righe.Count == 0)
            return;
        int riga = indice;
        await Apri(new SelezioneNumericaPage(new SelezioneNumericaViewModel(righe[riga].Descrizione, righe[riga].Quantita, 0, false) { Riporta = valore => ImpostaQuantita(riga, valore) }));
    }

    /// <summary>
    /// Filtro delle righe mostrate per barcode, articolo o descrizione.
    /// </summary>
    [RelayCommand]
    private async Task ApriFiltro()
    {
        await Apri(new SelezioneAlfaNumericaPage(new SelezioneAlfaNumericaViewModel(Labels.Barcode, filtro) { Riporta = valore => { filtro = valore ?? ""; Aggiorna(); } }));
    }

    [RelayCommand]
    private async Task CaptureImage()
    {
        await Apri(new AcquisizioneFotoPage(new AcquisizioneFotoViewModel(Intestazione)));
    }

    /// <summary>
    /// Annulla le righe lette, dopo conferma.
    /// </summary>
    [RelayCommand]
    private async Task AnnullaEAggiorna()
    {
        if (righe.Count > 0 && !await ServiceClient.ShowQuestionAsync(Labels.Format(Labels.Eliminare_Tutte_Letture_Effettuate, righe.Count.ToString())))
            return;
        filtro = "";
        Svuota();
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore: decodificato con gli articoli caricati, diventa una riga (o
    /// ne aumenta la quantità); se la lettura chiede il contenitore si apre il suo passo.
    /// </summary>
    public async Task ElaboraBarcode(string barcode)
    {
        Caricamento = true;
        StockLookupClient ws = new StockLookupClient();
        bool decodificato = await ws.ExecuteLookupAsync(cliente, "", barcode.ToCharArray(), Globale.MagazzinoCodice, false, articoliBarcodePossibili: articoli);
        Caricamento = false;
        if (!decodificato)
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        StockLookupClient.BarcodeInfo dati = ws.Dati;
        if (dati.Articoli == null || dati.Articoli.Count == 0)
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Labels.Barcode}: {barcode} ?");
            return;
        }
        ServiceClient.NotifySuccess();
        decimal quantita = dati.Quantita != 0 ? dati.Quantita : 1;
        indice = righe.FindIndex(r => r.Barcode == barcode);
        if (indice < 0)
        {
            righe.Add(new EntrataDaBarcodeElemento { Barcode = barcode, Articolo = dati.Articoli[0].Codice, Descrizione = dati.Articoli[0].Descrizione, Lotto = dati.Lotto, Quantita = quantita });
            indice = righe.Count - 1;
        }
        else
            ImpostaQuantita(indice, righe[indice].Quantita + quantita);
        Aggiorna();
        if (dati.ContenitoreInternoGenerico != 0)
        {
            await Apri(new ContenitorePage(new ContenitoreViewModel { Riporta = RiportaContenitore }));
        }
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void GestisciSequenza(string sequenza)
    {
        if (sequenza == Costanti.ENTERS)
            TerminaMemorizzazioneLocazioneCommand.Execute(null);
        else if (sequenza == Costanti.SCANS)
            AnnullaEAggiornaCommand.Execute(null);
        else if (sequenza == Costanti.UP && righe.Count > 0)
            Seleziona(indice == 0 ? righe.Count - 1 : indice - 1);
        else if (sequenza == Costanti.DOWN && righe.Count > 0)
            Seleziona(indice == righe.Count - 1 ? 0 : indice + 1);
        else if (sequenza == "1")
            EseguiIncremento.Execute(null);
        else if (sequenza == "2")
            EseguiDecremento.Execute(null);
        else if (sequenza == "3")
            ApriTastieraCommand.Execute(null);
        else if (sequenza == "4")
            ApriFiltroCommand.Execute(null);
        else if (sequenza == "5")
            CaptureImageCommand.Execute(null);
        else if (sequenza == "6")
            ApriInformazioniCommand.Execute(null);
    }

    /// <summary>
    /// Articoli del magazzino e loro barcode (ArticleService), raccolti per la decodifica.
    /// </summary>
    private async Task CaricaArticoli()
    {
        Caricamento = true;
        ArticleService ws = new ArticleService();
        bool caricati = await ws.LoadArticlesAsync();
        Caricamento = false;
        if (!caricati)
        {
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        foreach (ArticleService.Article a in ws.ArticoliBarcode ?? new List<ArticleService.Article>())
            WarehouseHelpers.AddOrMergeDecoder(ref articoli, a.Cliente, a.Codice, a.Descrizione, a.Barcode, new List<EanCaratteristica>(), a.UnitaMisura, a.CodiceGruppo);
    }

    /// <summary>
    /// Righe mostrate (quelle che passano il filtro), con la riga corrente evidenziata.
    /// </summary>
    private void Aggiorna()
    {
        List<RigaInfo> tabella = new List<RigaInfo>();
        for (int i = 0; i < righe.Count; i++)
        {
            EntrataDaBarcodeElemento r = righe[i];
            if ($"{r.Barcode} {r.Articolo} {r.Descrizione}".Contains(filtro))
                tabella.Add(new RigaInfo($"{r.Articolo} {r.Descrizione} {r.Contenitore}", r.Quantita.ToString(), i == indice));
        }
        DatiTabella = tabella;
    }

    private void Seleziona(int riga)
    {
        indice = riga;
        Aggiorna();
    }

    /// <summary>
    /// Più e meno sulla riga corrente; a zero la riga si toglie.
    /// </summary>
    private void CambiaQuantita(int variazione)
    {
        if (righe.Count == 0)
            return;
        ImpostaQuantita(indice, righe[indice].Quantita + variazione);
    }

    private void ImpostaQuantita(int riga, decimal quantita)
    {
        if (quantita <= 0)
        {
            righe.RemoveAt(riga);
            indice = Math.Max(0, riga - 1);
        }
        else
        {
            EntrataDaBarcodeElemento r = righe[riga];
            r.Quantita = quantita;
            righe[riga] = r;
        }
        Aggiorna();
    }

    /// <summary>
    /// Contenitore della riga corrente, scelto in ContenitorePage.
    /// </summary>
    public void RiportaContenitore(Contenitore contenitore)
    {
        EntrataDaBarcodeElemento r = righe[indice];
        r.Contenitore = contenitore.Codice;
        righe[indice] = r;
        Aggiorna();
    }

    private void Svuota()
    {
        righe = new List<EntrataDaBarcodeElemento>();
        indice = 0;
        Aggiorna();
    }

    private Task Apri(Page pagina) => Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PushAsync(pagina));

    #endregion
}
