using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Classi.Helpers;

namespace SyroTo.ViewModel.Base;

/// <summary>
/// Configurazione iniziale: indirizzo del server, chiave del proxy e società, salvati nelle
/// preferenze e letti a ogni avvio.
/// </summary>
public partial class ConfigurazioneInizialeViewModel : BaseViewModel
{
    [ObservableProperty]
    private string indirizzoServer = Globale.Url;

    [ObservableProperty]
    private string chiaveProxy = Globale.ProxyKey;

    [ObservableProperty]
    private string societa = Globale.Societa.ToString();

    public ConfigurazioneInizialeViewModel()
    {
        Title = "Configurazione";
    }

    /// <summary>
    /// Salva le impostazioni e passa all'accesso; l'indirizzo deve essere un indirizzo http e la
    /// società un numero.
    /// </summary>
    [RelayCommand]
    private async Task Conferma()
    {
        if (!Uri.TryCreate(IndirizzoServer, UriKind.Absolute, out Uri indirizzo) || !indirizzo.Scheme.StartsWith("http") || !short.TryParse(Societa, out short codiceSocieta))
        {
            await ServiceClient.messaggio("Indirizzo del server o società non validi");
            return;
        }
        Globale.Url = IndirizzoServer;
        Globale.ProxyKey = ChiaveProxy ?? "";
        Globale.Societa = codiceSocieta;
        if (Tools.IsImpostazioniChanged)
            await Tools.SalvaPreferenze();
        await Shell.Current.GoToAsync("//Login");
    }
}
