using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;
using Ubicazione = SyroTo.Classi.Structs.Ubicazione;

namespace SyroTo.ViewModel.Magazzino.Comuni;

/// <summary>
/// Allocazione: scorre le ubicazioni proposte, legge l'ubicazione, mostra la giacenza e conferma;
/// l'ubicazione scelta torna al chiamante attraverso SelezioneEseguita.
/// </summary>
public partial class AllocazioneViewModel : BaseViewModel
{
    #region Attributi

    private readonly List<Ubicazione> ubicazioni;
    private readonly string udm;

    #endregion

    #region Costruttore

    public AllocazioneViewModel(List<Ubicazione> ubicazioni, string udm, List<RigaInfo> info)
    {
        this.ubicazioni = ubicazioni;
        this.udm = udm;
        cInfo = info;
    }

    #endregion

    #region Proprietà

    /// <summary>
    /// Metodo del chiamante che riceve magazzino, settore e ubicazione scelti.
    /// </summary>
    public delegate void SelezioneEseguitaDelegate(string magazzino, string settore, string ubicazione);

    public SelezioneEseguitaDelegate SelezioneEseguita { get; set; }

    [ObservableProperty]
    private string titoloPagina;

    private List<RigaInfo> _cInfo;
    public List<RigaInfo> cInfo
    {
        get => _cInfo;
        set => SetProperty(ref _cInfo, value);
    }

    [ObservableProperty]
    private string cIndex;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task SegnaKey()
    {
    }

    [RelayCommand]
    private async Task SegnaInfo()
    {
    }

    public ICommand RetroComand { get; set; }

    [RelayCommand]
    private async Task Riporta()
    {
    }

    public ICommand REFRESH { get; set; }

    [RelayCommand]
    private async Task Exit()
    {
    }

    #endregion

    #region Metodi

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
    public void Shortcut_arrivato(string sequenza)
    {
    }

    #endregion
}
