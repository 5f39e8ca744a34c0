using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace SyroTo.ViewModel.Comuni;

/// <summary>
/// Inserimento di un valore numerico (per esempio una quantità) con il tastierino; il valore
/// confermato torna al chiamante attraverso Riporta.
/// </summary>
public partial class SelezioneNumericaViewModel : BaseViewModel
{
    #region Attributi

    private readonly int decimali;
    private readonly bool consentiNegativi;

    #endregion

    #region Costruttore

    public SelezioneNumericaViewModel(string titolo, decimal valore, int decimali, bool consentiNegativi)
    {
        Titolo = titolo;
        Valore = valore;
        this.decimali = decimali;
        this.consentiNegativi = consentiNegativi;
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private decimal valore;

    /// <summary>
    /// Metodo del chiamante che riceve il valore confermato.
    /// </summary>
    public Action<decimal> Riporta { get; set; }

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
