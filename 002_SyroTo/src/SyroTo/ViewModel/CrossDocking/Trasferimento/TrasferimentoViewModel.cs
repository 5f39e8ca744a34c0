using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Graphics;
using SyroTo.Classi;
using SyroTo.Classi.CrossDocking;
using SyroTo.Model.Comune;
using SyroTo.ViewModel.Base;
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
    private List<RigaInfo> infoRows;

    private List<BagItem> Items = new List<BagItem>();

    private int CurrentIndex;

    private BagItem CurrentItem;

    private bool IsDirty;

    private ParametersLoader.CrossDockingParameters Gateway;

    private string SpedizioneType = "";

    private short SpedizioneYear;

    private string SpedizioneBranch = "";

    private int SpedizioneNumber;

    public TrasferimentoViewModel(bool ChiusuraDopoDeposito, Udm Udm)
    {
        // Loading runs on a background task, so the object is returned before its state is ready
        // and load errors are not observed by the caller.
        Task.Run(async () => await LoadAsync(ChiusuraDopoDeposito, Udm));
    }

    public TrasferimentoViewModel(bool ChiusuraDopoDeposito)
    {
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
        DepositaTutto = false;
    }

    [RelayCommand]
    public void BtnPrecedente_Click()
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
    public void BtnSuccessiva_Click()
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
        DepositaTutto = false;
    }

    private bool CanDepositAll()
    {
        return true;
    }

    private bool IsUdmValid(Udm a)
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
    /// Sections are rebuilt from scratch on every item change, always Barcode then Ubicazione, both
    /// inactive, which fixes the order of the detail rows.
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
                // Item detail rows are shown only when the detected type has the value 1; any
                // other value leaves just the counter and barcode rows.
                if ((int)CurrentItem.TipoRilevato != 1)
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
        // PendingDataType is reset to its default by RebuildSections before this runs, so the edit
        // button is hidden unless something in between sets it to Ubicazione.
        if (PendingDataType == TipoDato.Ubicazione)
        {
            BtnEditVisibile = true;
            BtnEditTesto = Labels.Format(Labels.Calcola_Ubicazione);
        }
        else
        {
            BtnEditVisibile = false;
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
        BtnDepositaTuttoVisibile = depositaTuttoVisibile;
        // While deposit-all is active the per-item actions (add, remove, edit, clear, location)
        // are locked so the set being deposited cannot change.
        if (DepositaTutto)
        {
            BtnAggiungiAttivo = false;
            BtnTogliAttivo = false;
            BtnEditVisibile = false;
            BtnClearVisibile = false;
            BtnUbicazioneVisibile = false;
        }
        else
        {
            BtnAggiungiAttivo = true;
            BtnTogliAttivo = true;
            BtnClearVisibile = true;
            BtnUbicazioneVisibile = true;
        }
        return true;
    }
}
