using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.Magazzino.Altro.Contenitori;

/// <summary>
/// Contenitori di un documento: rimozione di uno o di tutti, poi fine dell'inserimento.
/// </summary>
public partial class EseguiInserimentoContenitoriViewModel : BaseViewModel
{
    #region Proprietà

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

    public ICommand RimuoviArticoloNick { get; set; }

    public ICommand VisualizzaCancella { get; set; }

    public ICommand CancellaTuttiIContenitori { get; set; }

    public ICommand FineInserimento { get; set; }

    #endregion

    #region Metodi

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void ReadBarCodeDataWithCamera(string sequenza)
    {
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
