using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Graphics;
using SyroTo.Classi;
using SyroTo.Classi.CrossDocking;
using SyroTo.Model.Comune;
using SyroTo.View.CrossDocking.Altro;
using SyroTo.ViewModel.CrossDocking.Altro;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

namespace SyroTo.ViewModel.CrossDocking.Trasferimento;

public partial class TrasferimentoViewModel : BaseViewModel
{
    public ChiusuraDelegate ChiusuraEseguita;

    private List<SectionEntry> Entries = new List<SectionEntry>();

    private TipoDato CurrentDataType;

    private TipoDato PendingDataType;

    [ObservableProperty]
    private bool isProcessing;

    [ObservableProperty]
    private string barcodeText;

    [ObservableProperty]
    private bool canEdit;

    [ObservableProperty]
    private bool canSave;

    [ObservableProperty]
    private bool isDepositaEnabled;

    [ObservableProperty]
    private bool isUbicazioneEnabled;

    [ObservableProperty]
    private bool isCompact;

    [ObservableProperty]
    private bool showInfo;

    [ObservableProperty]
    private List<RigaInfo> lstInfo;

    private List<BagItem> Items = new List<BagItem>();

    private int CurrentIndex;

    private BagItem CurrentItem;

    private bool CloseAfterDeposit;

    private ParametersLoader.CrossDockingParameters Parameters;

    private string SpedizioneType = "";

    private short SpedizioneYear;

    private string SpedizioneBranch = "";

    private int SpedizioneNumber;

    public TrasferimentoViewModel(bool ChiusuraDopoDeposito, Udm Udm)
    {
        // Loading runs on a background task, so the object is returned before its state is ready
        // and load errors are not observed by the caller. The empty item is set first, so a command
        // tapped before the load ends, or after a load stopped by a message, has one to work on.
        ResetState();
        Task.Run(async () => await LoadAsync(ChiusuraDopoDeposito, Udm));
    }

    public TrasferimentoViewModel(bool ChiusuraDopoDeposito)
    {
        ResetState();
        Task.Run(async () => await LoadAsync(ChiusuraDopoDeposito, new Udm()));
    }

    public void ClearSpedizione()
    {
        SpedizioneType = "";
        SpedizioneYear = 0;
        SpedizioneBranch = "";
        SpedizioneNumber = 0;
    }

    public void SetSpedizione(string Tipo, short Anno, string Filiale, int Numero)
    {
        SpedizioneType = Tipo;
        SpedizioneYear = Anno;
        SpedizioneBranch = Filiale;
        SpedizioneNumber = Numero;
    }

    /// <summary>
    /// Leaves exactly one empty item selected, so Items is never empty and index 0 is always valid
    /// for navigation.
    /// </summary>
    private void ResetState()
    {
        Items.Clear();
        Items.Add(new BagItem());
        CurrentIndex = 0;
        CurrentItem = Items[0];
        IsDepositAllSelected = false;
    }

    [RelayCommand]
    public void Previous()
    {
        if (!IsBusy)
        {
            IsBusy = true;
            // Save the screen's current stage into the item before leaving it, otherwise returning
            // to it would restore the stale stage.
            CurrentItem.DataType = CurrentDataType;
            Items[CurrentIndex] = CurrentItem;
            // Navigation wraps around: going back from the first item lands on the last, and with
            // a single item it stays on index 0.
            if (CurrentIndex == 0)
            {
                CurrentIndex = Items.Count - 1;
            }
            else
            {
                CurrentIndex--;
            }
            LoadCurrentItem();
            IsBusy = false;
        }
    }

    [RelayCommand]
    public void Next()
    {
        if (!IsBusy)
        {
            IsBusy = true;
            CurrentItem.DataType = CurrentDataType;
            Items[CurrentIndex] = CurrentItem;
            // Going forward from the last item wraps to the first.
            if (CurrentIndex == Items.Count - 1)
            {
                CurrentIndex = 0;
            }
            else
            {
                CurrentIndex++;
            }
            LoadCurrentItem();
            IsBusy = false;
        }
    }

    [RelayCommand]
    public void BtnAggiungi_Click()
    {
        if (!IsBusy)
        {
            IsBusy = true;
            // A new item cannot be added while the current one is still waiting for its barcode,
            // which prevents piling up empty items.
            if (CurrentDataType == TipoDato.Barcode)
            {
                // IsBusy must be cleared on this early exit or every later command would be
                // ignored.
                IsBusy = false;
                return;
            }
            CurrentItem.DataType = CurrentDataType;
            Items[CurrentIndex] = CurrentItem;
            Items.Add(new BagItem());
            CurrentIndex = Items.Count - 1;
            LoadCurrentItem();
            IsBusy = false;
        }
    }

    private void ResetDepositFlag()
    {
        IsDepositAllSelected = false;
    }

    private bool CanDepositAll()
    {
        return true;
    }

    private bool IsUdmValid(Udm udm)
    {
        return true;
    }

    private bool SelectItemByCode(string code)
    {
        // Matches on exact barcode; with duplicates the first matching item is selected. Returns
        // false and leaves the selection unchanged when nothing matches.
        int index = Items.FindIndex(item => item.Barcode == code);
        if (index == -1)
        {
            return false;
        }
        // Write back the current item before switching so its edits are kept.
        Items[CurrentIndex] = CurrentItem;
        CurrentIndex = index;
        LoadCurrentItem();
        return true;
    }

    private void LoadCurrentItem()
    {
        CurrentItem = Items[CurrentIndex];
        RebuildSections();
    }

    /// <summary>
    /// Sections are rebuilt from scratch on every item change, always Barcode then Ubicazione, which
    /// fixes the order of the detail rows; PrepareInfoRows activates those the item has data for.
    /// </summary>
    private bool RebuildSections()
    {
        Entries.Clear();
        AddSection(TipoDato.Barcode);
        AddSection(TipoDato.Ubicazione);
        PendingDataType = default(TipoDato);
        if (!BuildInfoRows())
        {
            return false;
        }
        return true;
    }

    private void AddSection(TipoDato tipo)
    {
        AddSectionEntry(tipo, false, 0);
    }

    private void AddSectionEntry(TipoDato tipo, bool esciSeTrue, int ordine)
    {
        SectionEntry entry = default(SectionEntry);
        entry.Tipo = tipo;
        entry.Attivo = false;
        entry.EsciSeTrue = esciSeTrue;
        entry.Ordine = ordine;
        Entries.Add(entry);
    }

    private bool BuildInfoRows()
    {
        PrepareInfoRows();
        List<RigaInfo> rows = new List<RigaInfo>();
        // Counter is one-based for the operator: CurrentIndex 0 with 3 items shows "1" of "3".
        rows.Add(new RigaInfo(Labels.Format(Labels.Contatore), Labels.Format(Labels.Nr_Di_Totale, (CurrentIndex + 1).ToString(), Items.Count.ToString())));
        rows.Add(new RigaInfo(Labels.Format(Labels.Barcode), CurrentItem.Barcode));
        foreach (SectionEntry entry in Entries)
        {
            if (!entry.Attivo)
            {
                continue;
            }
            if (entry.Tipo == TipoDato.Barcode)
            {
                // Item detail rows are shown only when the detected type is Udm; any
                // other type leaves just the counter and barcode rows.
                if (CurrentItem.TipoRilevato != TipiBarCode.Udm)
                {
                    continue;
                }
                rows.Add(new RigaInfo(Labels.Format(Labels.Udm), FormatHelper.FormatOffsetLabel(CurrentItem.Udm.Anno, CurrentItem.Udm.Gruppo, CurrentItem.Udm.Numero)));
                rows.Add(new RigaInfo(Labels.Format(Labels.Esterno), CurrentItem.Esterno));
                rows.Add(new RigaInfo(Labels.Format(Labels.Tipo), CurrentItem.Tipo));
                rows.Add(new RigaInfo(Labels.Format(Labels.Elemento), Helper.DecodificaTipoElemento(CurrentItem.Elemento.Tipo.ToString()) + Environment.NewLine + Helper.DecodificaElemento(CurrentItem.Elemento, false, false)));
                rows.Add(new RigaInfo(Labels.Format(Labels.Prov), FormatHelper.JoinWithSeparatorIfPresent(CurrentItem.Provenienza.Magazzino, CurrentItem.Provenienza.Settore, CurrentItem.Provenienza.Codice)));
            }
            else if (entry.Tipo == TipoDato.Ubicazione)
            {
                rows.Add(new RigaInfo(Labels.Format(Labels.Magazzino), Globale.MagazzinoDescrizione));
                rows.Add(new RigaInfo(Labels.Format(Labels.Settore), CurrentItem.Settore));
                rows.Add(new RigaInfo(Labels.Format(Labels.Ubicazione), FormatHelper.JoinWithSeparatorIfPresent(CurrentItem.Magazzino, CurrentItem.Settore, CurrentItem.CodiceUbicazione)));
            }
        }
        switch (CurrentDataType)
        {
            case TipoDato.Barcode:
                rows.Add(new RigaInfo(Labels.Format(Labels.Barcode), StringTable.Lookup(49133), ServiceClient.GetColor(default)));
                break;
            case TipoDato.Ubicazione:
                // The suggested destination is taken from the first entry of Ubicazioni only, and
                // only when the list is non-empty, so an item with no suggestions shows just the
                // prompt row.
                if (CurrentItem.Ubicazioni.Count > 0)
                {
                    rows.Add(new RigaInfo(Labels.Format(Labels.Depositare), FormatHelper.JoinWithSeparatorIfPresent(CurrentItem.Ubicazioni[0].Magazzino, CurrentItem.Ubicazioni[0].Settore, CurrentItem.Ubicazioni[0].Codice), Color.FromArgb(StringTable.Lookup(49123))));
                }
                rows.Add(new RigaInfo(Labels.Format(Labels.Ubicazione), StringTable.Lookup(49133), ServiceClient.GetColor(default)));
                break;
        }
        LstInfo = new List<RigaInfo>(rows);
        // PendingDataType is the item's stage (PrepareInfoRows), so the edit button shows while the
        // item awaits its location.
        if (PendingDataType == TipoDato.Ubicazione)
        {
            IsCenterVisible = true;
            CenterText = Labels.Format(Labels.Calcola_Ubicazione);
        }
        else
        {
            IsCenterVisible = false;
        }
        CurrentItem.DataType = CurrentDataType;
        // Deposita tutto is offered only when there are at least two items and every one of them
        // is at the Ubicazione stage; a single item, or any item still at another stage, hides it.
        bool depositaTuttoVisibile = true;
        if (Items.Count > 1)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                // The current item's stage is taken from CurrentDataType rather than the list,
                // because the stored DataType of the current entry may lag behind the screen.
                TipoDato tipo = (i != CurrentIndex) ? Items[i].DataType : CurrentDataType;
                if (tipo != TipoDato.Ubicazione)
                {
                    depositaTuttoVisibile = false;
                    break;
                }
            }
        }
        else
        {
            depositaTuttoVisibile = false;
        }
        IsDepositAllVisible = depositaTuttoVisibile;
        // While deposit-all is active the per-item actions (add, remove, edit, clear, location)
        // are locked so the set being deposited cannot change.
        if (IsDepositAllSelected)
        {
            BtnAggiungiAttivo = false;
            BtnTogliAttivo = false;
            IsCenterVisible = false;
            IsDeleteVisible = false;
            BtnUbicazioneVisibile = false;
        }
        else
        {
            BtnAggiungiAttivo = true;
            BtnTogliAttivo = true;
            IsDeleteVisible = true;
            BtnUbicazioneVisibile = true;
        }
        return true;
    }

    #region Proprietà della pagina

    // Stato dei pulsanti che la pagina TrasferimentoPage collega; lo scorrimento degli elementi è
    // sempre possibile (con un solo elemento resta sul primo).
    [ObservableProperty]
    private bool isPreviousEnabled = true;

    [ObservableProperty]
    private bool isNextEnabled = true;

    [ObservableProperty]
    private bool isDepositAllVisible;

    [ObservableProperty]
    private bool isDepositAllSelected;

    [ObservableProperty]
    private string centerText;

    [ObservableProperty]
    private bool isCenterVisible;

    [ObservableProperty]
    private bool isDeleteVisible;

    [ObservableProperty]
    private bool btnAggiungiAttivo;

    [ObservableProperty]
    private bool btnTogliAttivo;

    [ObservableProperty]
    private bool btnUbicazioneVisibile;

    #endregion

    #region Comandi della pagina

    /// <summary>
    /// Attiva o disattiva il deposito di tutti gli elementi nella prossima ubicazione letta.
    /// </summary>
    [RelayCommand]
    private void DepositAll()
    {
        IsDepositAllSelected = !IsDepositAllSelected;
        BuildInfoRows();
    }

    /// <summary>
    /// Toglie l'ultimo elemento, quello che Right aggiunge.
    /// </summary>
    [RelayCommand]
    private void Left()
    {
        RemoveItem(Items.Count - 1);
    }

    /// <summary>
    /// Aggiunge un elemento in attesa del suo barcode.
    /// </summary>
    [RelayCommand]
    private void Right()
    {
        BtnAggiungi_Click();
    }

    /// <summary>
    /// Calcola_Ubicazione: le ubicazioni calcolate per l'elemento corrente in SelezioneUbicazionePage;
    /// quella scelta diventa l'ubicazione proposta.
    /// </summary>
    [RelayCommand]
    private async Task Center()
    {
        SelezioneUbicazioneViewModel selezione = new SelezioneUbicazioneViewModel(CurrentItem.Elemento, Parameters.CausaleTrasferimento) { SelezioneEseguita = OnUbicazioneCalcolata };
        await Shell.Current.Navigation.PushAsync(new SelezioneUbicazionePage(selezione));
    }

    /// <summary>
    /// L'ubicazione proposta si conferma in AllocazionePage.
    /// </summary>
    [RelayCommand]
    private async Task FirstAction()
    {
        await ShowAllocationAsync();
    }

    [RelayCommand]
    private async Task ThirdAction()
    {
    }

    /// <summary>
    /// Toglie l'elemento corrente, come DepositCurrentAsync toglie quello depositato.
    /// </summary>
    [RelayCommand]
    private void Delete()
    {
        RemoveItem(CurrentIndex);
    }

    [RelayCommand]
    private async Task End()
    {
        await ConfirmAsync(false, false);
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera).
    /// </summary>
    public Task HandleBarcodeAsync(string barcode)
    {
        return ParseBarcodeAsync(barcode.ToCharArray());
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void HandleSequence(string sequenza)
    {
        if (sequenza == Costanti.UP)
            Previous();
        else if (sequenza == Costanti.DOWN)
            Next();
        else if (sequenza == Costanti.SCANS)
            _ = End();
    }

    #endregion

    #region Metodi usati dalle parti del view model

    /// <summary>
    /// Destinazione scelta in AllocazionePage (AllocazioneViewModel.SelezioneEseguita).
    /// </summary>
    public void OnSelezioneEseguita(string magazzino, string settore, string ubicazione)
    {
        _ = SaveAllocationAsync(magazzino, settore, ubicazione);
    }

    /// <summary>
    /// Ubicazione scelta in SelezioneUbicazionePage: diventa quella proposta per l'elemento corrente.
    /// </summary>
    private void OnUbicazioneCalcolata(string magazzino, string settore, string ubicazione)
    {
        CurrentItem.Ubicazioni = new List<Classi.Structs.Ubicazione> { new Classi.Structs.Ubicazione(magazzino, settore, ubicazione) };
        Items[CurrentIndex] = CurrentItem;
        BuildInfoRows();
    }

    /// <summary>
    /// Prepara le sezioni per l'elemento corrente: la fase è quella dell'elemento, una sezione è
    /// attiva quando l'elemento ne ha i dati, e nella fase Ubicazione si offre il calcolo
    /// dell'ubicazione.
    /// </summary>
    private void PrepareInfoRows()
    {
        CurrentDataType = CurrentItem.DataType;
        PendingDataType = CurrentDataType;
        for (int i = 0; i < Entries.Count; i++)
        {
            SectionEntry entry = Entries[i];
            entry.Attivo = entry.Tipo == TipoDato.Barcode ? CurrentItem.ChiaveUdm.Numero != 0 : StringChecks.HasValue(CurrentItem.CodiceUbicazione);
            Entries[i] = entry;
        }
    }

    /// <summary>
    /// Chiude la pagina e lo segnala al chiamante (ChiusuraEseguita); dopo un deposito arriva qui
    /// dal thread della lettura.
    /// </summary>
    private async Task ConfirmAsync(bool eseguito, bool esito)
    {
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PopAsync());
        ChiusuraEseguita?.Invoke();
    }

    /// <summary>
    /// Le Udm che si trovano nell'ubicazione temporanea dell'operatore, ciascuna in attesa
    /// dell'ubicazione di deposito; senza Udm resta l'elemento vuoto in attesa del barcode.
    /// </summary>
    private async Task<bool> LoadItemsAsync()
    {
        MovementsService ws = new MovementsService();
        if (!await ws.LoadMovements())
        {
            ServiceClient.rispostaServer(ws.RispostaWs);
            return false;
        }

        if (ws.Movimenti.Count > 0)
            Items.Clear();
        foreach (MovementsService.MovementItem movimento in ws.Movimenti)
        {
            Udm udm = new Udm { Anno = movimento.Anno, Gruppo = movimento.Gruppo, Numero = movimento.Numero };
            Classi.Structs.Ubicazione provenienza = new Classi.Structs.Ubicazione(movimento.ProvenienzaMagazzino, movimento.ProvenienzaSettore, movimento.ProvenienzaUbicazione);
            Items.Add(new BagItem
            {
                Barcode = FormatHelper.FormatOffsetLabel(udm.Anno, udm.Gruppo, udm.Numero),
                Tipo = TipoDato.Udm,
                DataType = TipoDato.Ubicazione,
                TipoRilevato = TipiBarCode.Udm,
                Udm = udm,
                ChiaveUdm = udm,
                Elemento = new Elemento(movimento.ElementoTipo, movimento.ElementoAnno, movimento.ElementoFiliale, movimento.ElementoNumero, movimento.ElementoProgressivo),
                Provenienza = provenienza,
                Location = provenienza,
                Magazzino = Globale.OperatoreCrDkMagazzino,
                Settore = Globale.OperatoreCrDkSettore,
                CodiceUbicazione = Globale.OperatoreCrDkUbicazione
            });
        }
        return true;
    }

    /// <summary>
    /// Indice dell'elemento con la Udm indicata; -1 se non presente.
    /// </summary>
    private int FindItemIndex(Udm udm)
    {
        return Items.FindIndex(item => item.ChiaveUdm.Equals(udm));
    }

    /// <summary>
    /// Toglie l'elemento indicato e mostra il primo; l'elenco rimasto vuoto torna all'elemento in
    /// attesa del barcode (ResetState).
    /// </summary>
    private void RemoveItem(int index)
    {
        Items[CurrentIndex] = CurrentItem;
        Items.RemoveAt(index);
        CurrentIndex = 0;
        if (Items.Count == 0)
            ResetState();
        LoadCurrentItem();
    }

    /// <summary>
    /// Un'ubicazione è accettata quando settore e ubicazione sono indicati.
    /// </summary>
    private bool IsLocationAccepted(string magazzino, string settore, string ubicazione)
    {
        return StringChecks.HasValue(settore) && StringChecks.HasValue(ubicazione);
    }

    /// <summary>
    /// Deposita la Udm dell'elemento corrente nell'ubicazione indicata; un elemento ancora in attesa
    /// della sua Udm non ha nulla da depositare, e la lettura è rifiutata (false).
    /// </summary>
    private async Task<bool> SetLocationAsync(string magazzino, string settore, string ubicazione, string descrizione, bool conferma)
    {
        if (CurrentDataType != TipoDato.Ubicazione)
            return false;
        CurrentItem.MagazzinoDestinazione = magazzino;
        CurrentItem.SettoreDestinazione = settore;
        CurrentItem.UbicazioneDestinazione = ubicazione;
        await DepositCurrentAsync(true);
        return true;
    }

    /// <summary>
    /// La Udm letta diventa l'elemento e passa nell'ubicazione temporanea dell'operatore, in attesa
    /// dell'ubicazione di deposito.
    /// </summary>
    private async Task<(bool, BagItem)> ResolveItemAsync(bool isReset, string label, string code, Udm udm, Classi.Structs.Ubicazione ubicazione, BagItem item)
    {
        item.Barcode = code;
        item.Udm = udm;
        item.ChiaveUdm = udm;
        item.TipoRilevato = TipiBarCode.Udm;
        item.DataType = TipoDato.Ubicazione;
        // MoveToTemporaryLocationAsync invia la Udm dell'elemento corrente.
        BagItem corrente = CurrentItem;
        CurrentItem = item;
        bool esito = await MoveToTemporaryLocationAsync();
        CurrentItem = corrente;
        return (esito, item);
    }

    /// <summary>
    /// La Udm con il codice esterno letto; se non ce n'è una, Anno resta zero e la Udm si cerca
    /// dal barcode (BarcodeUdmLookup).
    /// </summary>
    private async Task<(bool, Udm)> ParseUdmAsync(string code)
    {
        UdmQueryService ws = new UdmQueryService();
        if (!await ws.FetchByExternalCode(code))
        {
            ServiceClient.rispostaServer(ws.RispostaWs);
            return (false, default(Udm));
        }
        return (true, ws.Dati.FirstOrDefault());
    }

    #endregion

    #region Tipi

    /// <summary>
    /// Una Udm da trasferire, con la sua provenienza e la destinazione scelta.
    /// </summary>
    public struct BagItem
    {
        /// <summary>
        /// Un elemento nuovo è in attesa del suo barcode e non ha ubicazioni proposte.
        /// </summary>
        public BagItem()
        {
            DataType = TipoDato.Barcode;
            Ubicazioni = new List<Classi.Structs.Ubicazione>();
        }

        public string Barcode { get; set; }
        public TipoDato Tipo { get; set; }
        public TipoDato DataType { get; set; }
        public TipiBarCode TipoRilevato { get; set; }
        public Udm Udm { get; set; }
        public Udm ChiaveUdm { get; set; }
        public string Esterno { get; set; }
        public Elemento Elemento { get; set; }
        public Classi.Structs.Ubicazione Provenienza { get; set; }
        public Classi.Structs.Ubicazione Location { get; set; }
        public string Magazzino { get; set; }
        public string Settore { get; set; }
        public string CodiceUbicazione { get; set; }
        public string MagazzinoDestinazione { get; set; }
        public string SettoreDestinazione { get; set; }
        public string UbicazioneDestinazione { get; set; }
        public List<Classi.Structs.Ubicazione> Ubicazioni { get; set; }
        public decimal QuantitaDaEvadere { get; set; }
    }

    /// <summary>
    /// Una sezione delle righe informative (vedi BuildInfoRows).
    /// </summary>
    public struct SectionEntry
    {
        public TipoDato Tipo { get; set; }
        public bool Attivo { get; set; }
        public bool EsciSeTrue { get; set; }
        public int Ordine { get; set; }
    }

    #endregion
}
