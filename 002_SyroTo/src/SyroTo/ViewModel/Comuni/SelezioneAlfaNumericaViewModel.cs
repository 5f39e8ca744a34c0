using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace SyroTo.ViewModel.Comuni;

/// <summary>
/// Inserimento di un testo; il testo confermato torna al chiamante attraverso Riporta.
/// </summary>
public partial class SelezioneAlfaNumericaViewModel : BaseViewModel
{
    #region Costruttore

    public SelezioneAlfaNumericaViewModel(string titolo, string valore)
    {
        Titolo = titolo;
        Valore = valore;
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private string valore;

    /// <summary>
    /// Metodo del chiamante che riceve il testo confermato.
    /// </summary>
    public Action<string> Riporta { get; set; }

    #endregion

    #region Metodi

    [RelayCommand]
    public async Task BtnRiporta_Click()
    {
        await Shell.Current.Navigation.PopAsync();
        Riporta?.Invoke(Valore);
    }

    [RelayCommand]
    public async Task BtnFine_Click()
    {
        await Shell.Current.Navigation.PopAsync();
    }

    /// <summary>
    /// Svuota il testo.
    /// </summary>
    public void BtnCancella_Click()
    {
        Valore = "";
    }

    #endregion
}
