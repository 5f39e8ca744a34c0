using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.Comuni;

/// <summary>
/// Scelta del report (o etichetta) e del numero di copie da riportare al chiamante.
/// </summary>
public partial class SelezioneReportViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<CodiceDescrizione> reports;

    [ObservableProperty]
    private CodiceDescrizione reportSelezionato;

    [ObservableProperty]
    private int numeroCopie;

    #endregion

    #region Metodi

    [RelayCommand]
    private async Task BtnTastiera_Click()
    {
    }

    [RelayCommand]
    public async Task BtnRiporta_Click()
    {
    }

    [RelayCommand]
    private async Task BtnFine_Click()
    {
    }

    #endregion
}
