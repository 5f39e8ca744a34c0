using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace SyroTo.ViewModel.Magazzino.Altro;

/// <summary>
/// Informazioni su un barcode letto o scritto: articolo, lotto, ubicazione, contenitore, giacenza.
/// </summary>
public partial class InformazioniViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string barcode;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Indietro()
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

    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore.
    /// </summary>
    public Task OnScann(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void HandleShortcut(string sequenza)
    {
    }

    #endregion
}
