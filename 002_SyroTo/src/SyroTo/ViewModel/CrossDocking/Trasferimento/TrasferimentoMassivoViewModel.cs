using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.Trasferimento;

/// <summary>
/// Trasferimento di più Udm insieme (TrasferimentoMassivoPage).
/// </summary>
public partial class TrasferimentoMassivoViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private List<RigaInfo> items;

    [ObservableProperty]
    private string position;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Previous()
    {
    }

    [RelayCommand]
    private async Task Next()
    {
    }

    [RelayCommand]
    private async Task Scan()
    {
    }

    [RelayCommand]
    private async Task Riporta()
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
    public Task BarCodeRilevato(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void Elabora(string sequenza)
    {
    }

    #endregion
}
