namespace SyroTo.Classi.Helpers;

/// <summary>
/// Impostazioni dell'applicazione salvate nelle preferenze del terminale: indirizzo del server,
/// chiave del proxy e società.
/// </summary>
public static class Tools
{
    private const string ChiaveUrl = "Url";
    private const string ChiaveProxyKey = "ProxyKey";
    private const string ChiaveSocieta = "Societa";

    /// <summary>
    /// True quando le impostazioni in Globale sono diverse da quelle salvate.
    /// </summary>
    public static bool IsImpostazioniChanged =>
        Preferences.Default.Get(ChiaveUrl, "") != Globale.Url
        || Preferences.Default.Get(ChiaveProxyKey, "") != Globale.ProxyKey
        || Preferences.Default.Get(ChiaveSocieta, 0) != Globale.Societa;

    /// <summary>
    /// Legge le impostazioni salvate in Globale.
    /// </summary>
    public static void CaricaPreferenze()
    {
        Globale.Url = Preferences.Default.Get(ChiaveUrl, "");
        Globale.ProxyKey = Preferences.Default.Get(ChiaveProxyKey, "");
        Globale.Societa = (short)Preferences.Default.Get(ChiaveSocieta, 0);
    }

    /// <summary>
    /// Salva le impostazioni di Globale.
    /// </summary>
    public static Task SalvaPreferenze()
    {
        Preferences.Default.Set(ChiaveUrl, Globale.Url);
        Preferences.Default.Set(ChiaveProxyKey, Globale.ProxyKey);
        Preferences.Default.Set(ChiaveSocieta, (int)Globale.Societa);
        return Task.CompletedTask;
    }
}
