using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.View.CrossDocking.Altro;

namespace SyroTo.ViewModel.CrossDocking.Altro;

/// <summary>
/// Menu delle altre funzioni di cross docking (AltroPage): stampe delle Udm e caratteristiche
/// delle Udm.
/// </summary>
public partial class AltroViewModel : BaseViewModel
{
    #region Comandi

    [RelayCommand]
    private async Task StampeUdm()
    {
        await Shell.Current.GoToAsync(nameof(StampeUdmPage));
    }

    [RelayCommand]
    private async Task Caratteristiche()
    {
        await Shell.Current.GoToAsync(nameof(UdmCaratteristicheSelezionePage));
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Shell.Current.GoToAsync("..");
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector: 1 le stampe delle Udm, 2 le
    /// caratteristiche, Esc chiude.
    /// </summary>
    public Task ExecuteFromShortcut(string sequenza)
    {
        return sequenza switch
        {
            "1" => StampeUdm(),
            "2" => Caratteristiche(),
            Costanti.SCANS => Fine(),
            _ => Task.CompletedTask
        };
    }

    #endregion
}
