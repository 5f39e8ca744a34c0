using CyreNia.Magazzino.Mobile.Library.Base.Structs;
using Ubicazione = SyroTo.Classi.Structs.Ubicazione;

namespace SyroTo.Classi;

/// <summary>
/// Stato globale dell'applicazione: impostazioni lette all'avvio, dati dell'operatore dopo il
/// login, magazzino e attrezzatura scelti, dati di riferimento caricati dal web service.
/// </summary>
public static class Globale
{
    #region "Collegamento al web service"

    /// <summary>
    /// Indirizzo base del web service (proxy); ogni chiamata di ServiceClient vi aggiunge il proprio percorso.
    /// </summary>
    public static string Url { get; set; } = "";
    public static string ProxyKey { get; set; } = "";
    public static HttpClient HttpClient { get; set; } = new HttpClient();

    #endregion

    #region "Operatore e sessione"

    public static short Societa { get; set; }
    public static string Utente { get; set; } = "";
    public static string Operatore { get; set; } = "";
    public static string OperatoreTipo { get; set; } = "";
    public static string OperatoreStampante { get; set; } = "";
    public static string OperatoreSpFiliale { get; set; } = "";
    public static string OperatoreCrDkMagazzino { get; set; } = "";
    public static string OperatoreCrDkSettore { get; set; } = "";
    public static string OperatoreCrDkUbicazione { get; set; } = "";
    public static bool MagazzinoAbilitato { get; set; }
    public static string UtenteServerComandi { get; set; } = "";
    public static string IdSessioneServerComandi { get; set; } = "";

    #endregion

    #region "Magazzino e attrezzatura"

    public static string MagazzinoCodice { get; set; } = "";
    public static string MagazzinoDescrizione { get; set; } = "";
    public static string MagazzinoFiliale { get; set; } = "";
    public static string AttrezzaturaCodice { get; set; } = "";
    public static string AttrezzaturaTipo { get; set; } = "";

    #endregion

    #region "Dati di riferimento"

    public static List<Report> Reports { get; set; } = new List<Report>();
    public static List<Settore> Settori { get; set; } = new List<Settore>();
    public static List<Ubicazione> Ubicazioni { get; set; } = new List<Ubicazione>();
    public static List<TipoCodiceDescrizione> Codifiche { get; set; } = new List<TipoCodiceDescrizione>();
    public static CyreNia.Magazzino.Mobile.Library.Spedizioni.Structs.Parametri ParametriSpedizioni { get; set; }

    #endregion

    #region "Dispositivo"

    public static string MarcaDispositivo { get; set; } = "";
    public static string HashCode { get; set; } = "";

    #endregion
}
