using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model;
using SyroTo.Model.Comune;
using SyroTo.View.Magazzino.Altro.Contenitori;

namespace SyroTo.ViewModel.Magazzino.Altro.Contenitori;

/// <summary>
/// Contenitori di un documento: rimozione di uno o di tutti, poi fine dell'inserimento.
/// </summary>
public partial class EseguiInserimentoContenitoriViewModel : BaseViewModel
{
    #region Attributi

    private readonly short anno;
    private readonly string filiale;
    private readonly int numero;

    /// <summary>
    /// Contenitori inseriti.
    /// </summary>
    private readonly List<Contenitore> contenitori = new List<Contenitore>();

    /// <summary>
    /// Parametri generali: quali campi dei contenitori si mostrano e quali sono obbligatori.
    /// </summary>
    private ParametriGeneraliLoader.MobileParameters parametri;

    #endregion

    #region Costruttore

    public EseguiInserimentoContenitoriViewModel(short anno, string filiale, int numero)
    {
        this.anno = anno;
        this.filiale = filiale;
        this.numero = numero;
        Titolo = FormatHelper.FormatOffsetLabel(anno, filiale, numero);
        CustomDataGridControl.ColoreRigaSelezionata = Colors.IndianRed;
        RimuoviArticoloNick = new RelayCommand(Rimuovi);
        VisualizzaCancella = new RelayCommand(() => CustomDataGridControl.ButtonRemove_IsVisible = !CustomDataGridControl.ButtonRemove_IsVisible && contenitori.Count > 0);
        CancellaTuttiIContenitori = new AsyncRelayCommand(CancellaTutti);
        FineInserimento = new AsyncRelayCommand(Fine);
        Aggiorna();
        Caricamento = Carica();
    }

    #endregion

    #region Proprietà

    /// <summary>
    /// Caricamento dei parametri, avviato alla creazione.
    /// </summary>
    public Task Caricamento { get; }

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private bool isLoaderVisible;

    [ObservableProperty]
    private List<RigaInfo> contenitoriInseriti;

    /// <summary>
    /// Stato della tabella dei contenitori che la pagina collega al pulsante di rimozione.
    /// </summary>
    [ObservableProperty]
    private StatoDataGrid customDataGridControl = new StatoDataGrid();

    [ObservableProperty]
    private string buttonRemove_Text;

    #endregion

    #region Comandi

    /// <summary>
    /// Toglie l'ultimo contenitore inserito (quello scritto sul pulsante).
    /// </summary>
    public ICommand RimuoviArticoloNick { get; set; }

    /// <summary>
    /// Mostra o nasconde il pulsante di rimozione.
    /// </summary>
    public ICommand VisualizzaCancella { get; set; }

    public ICommand CancellaTuttiIContenitori { get; set; }

    /// <summary>
    /// Fine dell'inserimento: si passa a peso, volume, posti pallet e colli.
    /// </summary>
    public ICommand FineInserimento { get; set; }

    #endregion

    #region Metodi

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector: conferma apre la lettura dei contenitori,
    /// cancella toglie l'ultimo, fine chiude l'inserimento.
    /// </summary>
    public void GestisciSequenza(string sequenza)
    {
        if (sequenza == Costanti.ENTERS)
            _ = Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PushAsync(new EseguiInserimentoContenitoriMerciContenitoriPage(new EseguiInserimentoContenitoriMerciContenitoriViewModel { Riporta = RiportaContenitori })));
        else if (sequenza == "{TASTO_CANCELLA}")
            RimuoviArticoloNick.Execute(null);
        else if (sequenza == Costanti.SCANS)
            FineInserimento.Execute(null);
    }

    /// <summary>
    /// Contenitori letti nella pagina di lettura.
    /// </summary>
    public void RiportaContenitori(List<Contenitore> letti)
    {
        contenitori.AddRange(letti);
        Aggiorna();
    }

    private async Task Carica()
    {
        IsLoaderVisible = true;
        ParametriGeneraliLoader ws = new ParametriGeneraliLoader();
        bool caricati = await ws.LoadAsync();
        IsLoaderVisible = false;
        if (!caricati)
        {
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        parametri = ws.Parametri;
    }

    private void Aggiorna()
    {
        ContenitoriInseriti = contenitori.Select(c => new RigaInfo(c.Codice, c.Descrizione)).ToList();
        ButtonRemove_Text = contenitori.Count > 0 ? contenitori[^1].Codice : "";
        if (contenitori.Count == 0)
            CustomDataGridControl.ButtonRemove_IsVisible = false;
    }

    private void Rimuovi()
    {
        if (contenitori.Count > 0)
            contenitori.RemoveAt(contenitori.Count - 1);
        Aggiorna();
    }

    private async Task CancellaTutti()
    {
        if (contenitori.Count == 0 || !await ServiceClient.ShowQuestionAsync(Labels.Format(Labels.Eliminare_Tutte_Letture_Effettuate, contenitori.Count.ToString())))
            return;
        contenitori.Clear();
        Aggiorna();
    }

    /// <summary>
    /// Passa a peso e volume; se i parametri rendono obbligatori i contenitori ne serve almeno uno.
    /// </summary>
    private async Task Fine()
    {
        if (parametri.CampiContenitoriRduContenitoriObbligatorio && contenitori.Count == 0)
        {
            await ServiceClient.messaggio(parametri.CampiContenitoriRduContenitori);
            return;
        }
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PushAsync(new EseguiInserimentoContenitoriPesoVolumePage(new EseguiInserimentoContenitoriPesoVolumeViewModel(anno, filiale, numero, contenitori, parametri))));
    }

    #endregion

    #region Tipi

    /// <summary>
    /// Colore della riga selezionata e visibilità del pulsante di rimozione.
    /// </summary>
    public partial class StatoDataGrid : ObservableObject
    {
        [ObservableProperty]
        private Color coloreRigaSelezionata;

        [ObservableProperty]
        private bool buttonRemove_IsVisible;
    }

    #endregion
}
