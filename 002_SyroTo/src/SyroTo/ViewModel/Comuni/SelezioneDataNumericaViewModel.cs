using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace SyroTo.ViewModel.Comuni;

/// <summary>
/// Inserimento di una data con il tastierino numerico; la data confermata torna al chiamante
/// attraverso Riporta.
/// </summary>
public partial class SelezioneDataNumericaViewModel : BaseViewModel
{
    #region Costruttore

    public SelezioneDataNumericaViewModel(string titolo, DateTime valore)
    {
        Titolo = titolo;
        Valore = valore;
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private DateTime valore;

    /// <summary>
    /// Metodo del chiamante che riceve la data confermata.
    /// </summary>
    public Action<DateTime> Riporta { get; set; }

    #endregion

    #region Metodi

    /// <summary>
    /// Cifra premuta sul tastierino o sul terminale.
    /// </summary>
    [RelayCommand]
    public void CercaLettoreCodice(string cifra)
    {
    }

    [RelayCommand]
    public async Task BtnRiporta_Click()
    {
    }

    [RelayCommand]
    public async Task BtnFine_Click()
    {
    }

    [RelayCommand]
    public void BtnCancella_Click()
    {
    }

    #endregion
}
