namespace SyroTo.Classi;

/// <summary>
/// Valori usati dalla pagina degli imballi per scegliere il layout secondo l'orientamento.
/// </summary>
public static class AppResources
{
    /// <summary>
    /// Orientamento che mostra il layout verticale.
    /// </summary>
    public const string OrientamentoVerticale = Globale.OrientamentoVerticale;
    public const bool Visibile = true;
    public const bool Invisibile = false;
    public const double AltezzaMinima = 0;

    /// <summary>
    /// Spazio lasciato sotto la griglia nel layout verticale.
    /// </summary>
    public const double SpazioSottoGriglia = 35;
}
