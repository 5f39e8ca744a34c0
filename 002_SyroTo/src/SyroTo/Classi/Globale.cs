using CyreNia.Magazzino.Mobile.Library.Base.Structs;
using SyroTo.Classi.Enums;
using SyroTo.Model.Comune;
using SyroTo.Platforms.Receiver;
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

    /// <summary>
    /// Dati dell'operatore ricevuti con l'accesso (moduli abilitati e attivati, suoni, sessione).
    /// </summary>
    public static SyroTo.DataLayer.Base.Login.Content Accesso { get; set; }
    public static string Lingua { get; set; } = "";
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
    public static bool SuonoEsatto { get; set; }
    public static bool SuonoErrato { get; set; }

    #endregion

    #region "Magazzino e attrezzatura"

    public static string MagazzinoCodice { get; set; } = "";
    public static string MagazzinoDescrizione { get; set; } = "";
    public static string MagazzinoFiliale { get; set; } = "";
    public static string AttrezzaturaCodice { get; set; } = "";
    public static string AttrezzaturaTipo { get; set; } = "";

    /// <summary>
    /// Impostazioni dell'operatore per il magazzino e l'attrezzatura scelti.
    /// </summary>
    internal static OperatorSettingsLoader.OperatorSettings ParametriOperatore { get; set; }

    #endregion

    #region "Dati di riferimento"

    public static List<Report> Reports { get; set; } = new List<Report>();
    public static List<Settore> Settori { get; set; } = new List<Settore>();
    public static List<Ubicazione> Ubicazioni { get; set; } = new List<Ubicazione>();
    public static List<TipoCodiceDescrizione> Codifiche { get; set; } = new List<TipoCodiceDescrizione>();
    public static CyreNia.Magazzino.Mobile.Library.Spedizioni.Structs.Parametri ParametriSpedizioni { get; set; }

    /// <summary>
    /// Le voci dell'anagrafica indicata, prese dalle codifiche caricate all'avvio; ogni chiamata
    /// restituisce una lista nuova.
    /// </summary>
    public static List<CodiceDescrizione> Anagrafica(TipiAnagrafica tipo)
    {
        return Codifiche.Where(c => c.Tipo == tipo.ToString()).Select(c => new CodiceDescrizione(c.Codice, c.Descrizione)).ToList();
    }

    #endregion

    #region "Dispositivo"

    public static string MarcaDispositivo { get; set; } = "";
    public static string HashCode { get; set; } = "";
    public static double SchermoPollici { get; set; }

    #endregion

    #region "Scanner e tastiera"

    public static ShortcutDetector ShortcutDetector { get; } = new ShortcutDetector();
    public static BarcodeReceiver BarcodeReceiver { get; } = new BarcodeReceiver();
    public static ConfigReceiver ConfigReceiver { get; } = new ConfigReceiver();

    /// <summary>
    /// Nomi degli extra dell'intent di lettura che contengono il barcode e il suo tipo; MainActivity
    /// li imposta secondo la marca del terminale.
    /// </summary>
    public static string BarcodeDataString { get; set; } = "barcode_string";
    public static string BarcodeTypeString { get; set; } = "barcode_type";

    #endregion

    #region "Orientamento dello schermo"

    public enum enumOrientamentoSchermo
    {
        Verticale,
        Orizzontale
    }

    public const string OrientamentoVerticale = nameof(enumOrientamentoSchermo.Verticale);

    /// <summary>
    /// Verticale o Orizzontale, secondo le dimensioni della finestra (impostato da App).
    /// </summary>
    public static string SchermoOrientamento { get; set; } = OrientamentoVerticale;

    /// <summary>
    /// Altezza della barra dei pulsanti in fondo alle pagine.
    /// </summary>
    public static double CostanteAltezzaBarraInferiore { get; set; } = 60;

    #endregion
}
