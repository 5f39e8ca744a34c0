using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace SyroTo.ViewModel.Comuni;

/// <summary>
/// Inserimento manuale di un barcode, o scelta da un elenco di debug, da riportare al chiamante.
/// </summary>
public partial class BarcodeSupportoViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private string barcode;

    [ObservableProperty]
    private bool isDebug;

    /// <summary>
    /// Barcode proposti dal popup di debug.
    /// </summary>
    public IEnumerable<string> ListaBarcodeDebug { get; set; }

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Riporta()
    {
    }

    [RelayCommand]
    private async Task Fine()
    {
    }

    #endregion

    #region Metodi

    public Task ConfermaBarcode()
    {
        return Task.CompletedTask;
    }

    public Task GetBarcode()
    {
        return Task.CompletedTask;
    }

    #endregion
}
