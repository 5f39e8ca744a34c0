namespace SyroTo.Classi;

/// <summary>
/// Costanti dell'applicazione.
/// </summary>
public static class Costanti
{
    #region "Sequenze dei tasti (ShortcutDetector)"

    /// <summary>Elemento successivo (freccia destra).</summary>
    public const string DOWN = "NEXT";
    /// <summary>Elemento precedente (freccia sinistra).</summary>
    public const string UP = "BACK";
    /// <summary>Fine (Esc).</summary>
    public const string SCANS = "{TE}";
    /// <summary>Conferma e riporta (R).</summary>
    public const string ENTERS = "{S6}";

    #endregion

    #region "Schermo"

    public const string SchermoOrizzontale = "Orizzontale";
    public const string Orizzontale = SchermoOrizzontale;
    public const double AltezzaMinimaDataGrid = 120;
    public const double SpaceRequest = 10;
    public const double SizeRettangoloBarcode = 20;
    public const double SpessoreRettangoloBarcode = 0;

    #endregion
}
