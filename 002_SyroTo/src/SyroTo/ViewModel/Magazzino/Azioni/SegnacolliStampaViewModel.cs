using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.Magazzino.Azioni;

/// <summary>
/// Stampa dei segnacolli dei documenti scelti.
/// </summary>
public partial class SegnacolliStampaViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> listaInfo;

    [ObservableProperty]
    private bool pulsante1Abilitato;

    [ObservableProperty]
    private bool pulsante2Abilitato;

    [ObservableProperty]
    private bool pulsante3Abilitato;

    [ObservableProperty]
    private bool pulsante5Abilitato;

    [ObservableProperty]
    private bool pulsante8Abilitato;

    [ObservableProperty]
    private bool pulsante9Abilitato;

    [ObservableProperty]
    private Color pulsante2Colore;

    [ObservableProperty]
    private Color pulsante3Colore;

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

    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore.
    /// </summary>
    public Task f(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void q(string sequenza)
    {
    }

    #endregion
}
