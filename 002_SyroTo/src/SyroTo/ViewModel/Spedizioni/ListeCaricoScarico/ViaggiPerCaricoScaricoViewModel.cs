using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Spedizioni.ListeCaricoScarico;

namespace SyroTo.ViewModel.Spedizioni.ListeCaricoScarico;

/// <summary>
/// Elenco dei viaggi da caricare o scaricare (pagina normale e pagina piccola).
/// </summary>
public partial class ViaggiPerCaricoScaricoViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty] private string pageTitle;
    [ObservableProperty] private bool isLoading;
    [ObservableProperty] private ObservableCollection<Viaggio> lstViaggi;

    /// <summary>
    /// Larghezza delle righe dell'elenco.
    /// </summary>
    [ObservableProperty] private double rowWidth;

    /// <summary>
    /// Quale dei due pulsanti "Action" del pannello laterale è visibile.
    /// </summary>
    [ObservableProperty] private bool showPrimaryAction;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task PrimaryAction()
    {
    }

    [RelayCommand]
    private async Task ImageAction()
    {
    }

    [RelayCommand]
    private async Task End()
    {
    }

    /// <summary>
    /// Apre il viaggio scelto (doppio tocco sulla riga o sulla scheda).
    /// </summary>
    [RelayCommand]
    private async Task Item_Click(Viaggio viaggio)
    {
    }

    #endregion
}
