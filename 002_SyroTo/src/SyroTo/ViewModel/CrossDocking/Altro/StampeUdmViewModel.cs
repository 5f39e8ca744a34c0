using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.Altro;

/// <summary>
/// Stampa delle etichette delle Udm (StampeUdmPage).
/// </summary>
public partial class StampeUdmViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> listaInfo;

    [ObservableProperty]
    private bool pulsante1Enabled;

    [ObservableProperty]
    private bool pulsante2Enabled;

    [ObservableProperty]
    private bool pulsante3Enabled;

    [ObservableProperty]
    private bool pulsante4Enabled;

    [ObservableProperty]
    private bool pulsante5Enabled;

    [ObservableProperty]
    private bool pulsante8Enabled;

    [ObservableProperty]
    private bool pulsante9Enabled;

    [ObservableProperty]
    private Color pulsante2Color;

    [ObservableProperty]
    private Color pulsante3Color;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Pulsante1()
    {
    }

    [RelayCommand]
    private async Task Pulsante2()
    {
    }

    [RelayCommand]
    private async Task Pulsante3()
    {
    }

    [RelayCommand]
    private async Task Pulsante4()
    {
    }

    [RelayCommand]
    private async Task Pulsante5()
    {
    }

    [RelayCommand]
    private async Task Pulsante6()
    {
    }

    [RelayCommand]
    private async Task Pulsante7()
    {
    }

    [RelayCommand]
    private async Task Pulsante8()
    {
    }

    [RelayCommand]
    private async Task Pulsante9()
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
    public Task GetBarcode(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void btnBarcodeClick(string sequenza)
    {
    }

    #endregion
}
