using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.Magazzino.Altro;

/// <summary>
/// Selezione dei documenti di cui stampare i segnacolli.
/// </summary>
public partial class SegnacolliSelezioneViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string pageTitle;

    [ObservableProperty]
    private List<RigaInfo> items;

    [ObservableProperty]
    private Color actionButtonColor;

    [ObservableProperty]
    private bool isActionButtonVisible;

    [ObservableProperty]
    private string actionButtonText;

    [ObservableProperty]
    private bool isSecondButtonVisible;

    [ObservableProperty]
    private bool isThirdButtonVisible;

    [ObservableProperty]
    private bool isConfermaVisible;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Action()
    {
    }

    [RelayCommand]
    private async Task FirstButton()
    {
    }

    [RelayCommand]
    private async Task SecondButton()
    {
    }

    [RelayCommand]
    private async Task ThirdButton()
    {
    }

    [RelayCommand]
    private async Task Conferma()
    {
    }

    [RelayCommand]
    private async Task Fine()
    {
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore.
    /// </summary>
    public Task ReadBarcodeAsync(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void InvokeCommandeByShortcut(string sequenza)
    {
    }

    #endregion
}
