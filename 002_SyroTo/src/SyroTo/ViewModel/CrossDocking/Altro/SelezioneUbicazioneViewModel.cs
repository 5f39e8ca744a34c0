using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace SyroTo.ViewModel.CrossDocking.Altro;

/// <summary>
/// Scelta di una ubicazione (SelezioneUbicazionePage).
/// </summary>
public partial class SelezioneUbicazioneViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private bool pulsante1Visibile;

    [ObservableProperty]
    private string pulsante1Testo;

    [ObservableProperty]
    private Color pulsante1Colore;

    [ObservableProperty]
    private bool pulsante2Visibile;

    [ObservableProperty]
    private string pulsante2Testo;

    [ObservableProperty]
    private Color pulsante2Colore;

    [ObservableProperty]
    private bool pulsante3Visibile;

    [ObservableProperty]
    private string pulsante3Testo;

    [ObservableProperty]
    private Color pulsante3Colore;

    [ObservableProperty]
    private bool pulsante4Visibile;

    [ObservableProperty]
    private string pulsante4Testo;

    [ObservableProperty]
    private Color pulsante4Colore;

    [ObservableProperty]
    private bool pulsante5Visibile;

    [ObservableProperty]
    private string pulsante5Testo;

    [ObservableProperty]
    private Color pulsante5Colore;

    [ObservableProperty]
    private bool pulsante6Visibile;

    [ObservableProperty]
    private string pulsante6Testo;

    [ObservableProperty]
    private Color pulsante6Colore;

    [ObservableProperty]
    private bool pulsante7Visibile;

    [ObservableProperty]
    private string pulsante7Testo;

    [ObservableProperty]
    private Color pulsante7Colore;

    [ObservableProperty]
    private bool pulsante8Visibile;

    [ObservableProperty]
    private string pulsante8Testo;

    [ObservableProperty]
    private Color pulsante8Colore;

    [ObservableProperty]
    private bool pulsante9Visibile;

    [ObservableProperty]
    private string pulsante9Testo;

    [ObservableProperty]
    private Color pulsante9Colore;

    [ObservableProperty]
    private bool pulsante10Visibile;

    [ObservableProperty]
    private string pulsante10Testo;

    [ObservableProperty]
    private Color pulsante10Colore;

    [ObservableProperty]
    private bool immagine2Abilitato;

    [ObservableProperty]
    private bool immagine3Abilitato;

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
    private async Task Pulsante10()
    {
    }

    [RelayCommand]
    private async Task Immagine1()
    {
    }

    [RelayCommand]
    private async Task Immagine2()
    {
    }

    [RelayCommand]
    private async Task Immagine3()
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
    public Task Test(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void Ciao(string sequenza)
    {
    }

    #endregion
}
