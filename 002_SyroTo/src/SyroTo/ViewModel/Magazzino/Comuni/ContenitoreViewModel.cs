using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.Magazzino.Comuni;

/// <summary>
/// Contenitore di una riga dell'entrata merce.
/// </summary>
public partial class ContenitoreViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> listaInfo;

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

    /// <summary>
    /// Barcode arrivato dal lettore.
    /// </summary>
    public Task BarCodeRilevato(string barcode)
    {
        return Task.CompletedTask;
    }

    #endregion
}
