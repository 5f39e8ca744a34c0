using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.Base.Utility;

/// <summary>
/// Associazione della stampante all'operatore, leggendone il barcode o scegliendola nello slider.
/// </summary>
public partial class AssociaStampanteViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<CodiceDescrizione> listaStampanti;

    [ObservableProperty]
    private CodiceDescrizione stampanteSelezionata;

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

    #region Metodi

    /// <summary>
    /// Associa la stampante del barcode letto.
    /// </summary>
    public Task AssociaStampante(string barcode)
    {
        return Task.CompletedTask;
    }

    #endregion
}
