using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace SyroTo.ViewModel.Comuni;

/// <summary>
/// Inserimento di una data con il tastierino numerico; la data confermata torna al chiamante
/// attraverso Riporta.
/// </summary>
public partial class SelezioneDataNumericaViewModel : BaseViewModel
{
    #region Attributi

    /// <summary>
    /// Forme ammesse: giorno/mese/anno con le barre oppure le sole cifre.
    /// </summary>
    private static readonly string[] formati = { "d/M/yyyy", "d/M/yy", "ddMMyyyy", "ddMMyy" };

    /// <summary>
    /// Testo digitato; finché è vuoto resta la data proposta dal chiamante.
    /// </summary>
    private string digitato = "";

    #endregion

    #region Costruttore

    public SelezioneDataNumericaViewModel(string titolo, DateTime valore)
    {
        Titolo = titolo;
        Valore = valore;
        ValoreTesto = valore.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private DateTime valore;

    /// <summary>
    /// La data come la mostra la pagina, anche mentre è digitata.
    /// </summary>
    [ObservableProperty]
    private string valoreTesto;

    /// <summary>
    /// Metodo del chiamante che riceve la data confermata.
    /// </summary>
    public Action<DateTime> Riporta { get; set; }

    #endregion

    #region Metodi

    /// <summary>
    /// Cifra (o barra) premuta sul tastierino o sul terminale; oltre i 10 caratteri di gg/mm/aaaa
    /// il tasto è rifiutato.
    /// </summary>
    [RelayCommand]
    public void CercaLettoreCodice(string cifra)
    {
        if (digitato.Length >= 10)
        {
            ServiceClient.NotifyFailure();
            return;
        }
        Imposta(digitato + cifra);
    }

    /// <summary>
    /// Riporta la data mostrata e chiude la pagina; un testo che non è una data è rifiutato.
    /// </summary>
    [RelayCommand]
    public async Task BtnRiporta_Click()
    {
        if (!DateTime.TryParseExact(ValoreTesto, formati, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime data))
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Titolo}: {ValoreTesto} ?");
            return;
        }
        Valore = data;
        await Shell.Current.Navigation.PopAsync();
        Riporta?.Invoke(Valore);
    }

    [RelayCommand]
    public async Task BtnFine_Click()
    {
        await Shell.Current.Navigation.PopAsync();
    }

    /// <summary>
    /// Cancella l'ultimo carattere digitato; prima di digitare cancella la data proposta.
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
    }

    #endregion
}
