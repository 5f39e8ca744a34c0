using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.Magazzino.Manuale;

/// <summary>
/// Elenco delle attività di magazzino da eseguire: se ne sceglie o se ne legge una da eseguire.
/// </summary>
public partial class SelezioneAttivitaEseguiViewModel : BaseViewModel
{
    #region Proprietà

    /// <summary>
    /// Annullato quando la pagina scompare; la pagina ne crea uno nuovo prima di reinizializzare.
    /// </summary>
    public CancellationTokenSource ct { get; set; } = new CancellationTokenSource();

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

    public ICommand ComandoA { get; set; }

    public ICommand ComandoB { get; set; }

    public ICommand ComandoC { get; set; }

    public ICommand ComandoD { get; set; }

    public ICommand ComandoE { get; set; }

    public ICommand ComandoF { get; set; }

    public ICommand ComandoG { get; set; }

    public ICommand ComandoH { get; set; }

    public ICommand ComandoI { get; set; }

    #endregion

    #region Metodi

    /// <summary>
    /// Carica l'elenco delle attività.
    /// </summary>
    public Task Inizializza()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Barcode arrivato dal lettore.
    /// </summary>
    public Task BarCodeRilevato(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void GestioneShortcuts(string sequenza)
    {
    }

    #endregion
}
