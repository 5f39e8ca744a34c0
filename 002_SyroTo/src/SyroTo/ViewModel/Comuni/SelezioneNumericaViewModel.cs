using System.Globalization;
using System.Text.RegularExpressions;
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

    /// <summary>
    /// Testo digitato; finché è vuoto resta il valore proposto dal chiamante.
    /// </summary>
    private string digitato = "";

    /// <summary>
    /// Forma ammessa del testo: segno solo se consentito, virgola e decimali solo se previsti.
    /// </summary>
    private readonly string formato;

    private static readonly NumberFormatInfo virgola = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." };

    #endregion

    #region Costruttore

    public SelezioneNumericaViewModel(string titolo, decimal valore, int decimali, bool consentiNegativi)
    {
        Titolo = titolo;
        Valore = valore;
        this.decimali = decimali;
        this.consentiNegativi = consentiNegativi;
        ValoreTesto = valore.ToString(virgola);
        formato = $"^{(consentiNegativi ? "-?" : "")}\\d*{(decimali > 0 ? $"(,\\d{{0,{decimali}}})?" : "")}$";
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private decimal valore;

    /// <summary>
    /// Il valore come lo mostra la pagina (anche la virgola appena digitata).
    /// </summary>
    [ObservableProperty]
    private string valoreTesto;

    /// <summary>
    /// Metodo del chiamante che riceve il valore confermato.
    /// </summary>
    public Action<decimal> Riporta { get; set; }

    #endregion

    #region Metodi

    /// <summary>
    /// Cifra premuta sul tastierino o sul terminale; "," aggiunge i decimali e "-" cambia il segno,
    /// se il costruttore li ammette, altrimenti il tasto è rifiutato.
    /// </summary>
    [RelayCommand]
    public void CercaLettoreCodice(string cifra)
    {
        string testo = cifra == "-" ? (digitato.StartsWith('-') ? digitato[1..] : "-" + digitato) : digitato + cifra;
        if (!Regex.IsMatch(testo, formato))
        {
            ServiceClient.NotifyFailure();
            return;
        }
        Imposta(testo);
    }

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
    /// Cancella l'ultima cifra digitata; prima di digitare cancella il valore proposto.
    /// </summary>
    [RelayCommand]
    public void BtnCancella_Click()
    {
        Imposta(digitato.Length > 0 ? digitato[..^1] : "");
    }

    private void Imposta(string testo)
    {
        digitato = testo;
        ValoreTesto = testo;
        Valore = decimal.TryParse(testo, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, virgola, out decimal numero) ? numero : 0;
    }

    #endregion
}
