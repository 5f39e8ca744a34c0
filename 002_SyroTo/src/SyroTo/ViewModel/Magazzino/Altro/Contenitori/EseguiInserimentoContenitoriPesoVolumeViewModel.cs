using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace SyroTo.ViewModel.Magazzino.Altro.Contenitori;

/// <summary>
/// Peso e volume dei contenitori di un documento, poi salvataggio.
/// </summary>
public partial class EseguiInserimentoContenitoriPesoVolumeViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private decimal peso;

    [ObservableProperty]
    private decimal volume;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Conferma()
    {
    }

    [RelayCommand]
    private async Task Fine()
    {
    }

    #endregion
}
