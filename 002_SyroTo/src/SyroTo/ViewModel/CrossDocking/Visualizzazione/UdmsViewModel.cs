using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.Visualizzazione;

/// <summary>
/// Visualizzazione delle Udm (UdmsPage).
/// </summary>
public partial class UdmsViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private List<RigaInfo> udms;

    [ObservableProperty]
    private bool canGoPrevious;

    [ObservableProperty]
    private bool canGoNext;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Back()
    {
    }

    [RelayCommand]
    private async Task Previous()
    {
    }

    [RelayCommand]
    private async Task Next()
    {
    }

    [RelayCommand]
    private async Task Fine()
    {
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera).
    /// </summary>
    public void BarCodeEvent(string barcode)
    {
    }

    /// <summary>
    /// Ricerca delle Udm dalla sequenza di tasti.
    /// </summary>
    public Task GetSearchAsync(string sequenza)
    {
        return Task.CompletedTask;
    }

    #endregion
}
