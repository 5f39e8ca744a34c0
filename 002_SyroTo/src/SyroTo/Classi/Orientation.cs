namespace SyroTo.Classi;

/// <summary>
/// Orientamento dello schermo confrontato con Globale.SchermoOrientamento.
/// </summary>
public enum Orientation
{
    Horizontal
}

/// <summary>
/// Visibilità di un contenitore della pagina.
/// </summary>
public enum Visibile
{
    Si,
    No
}

public static class OrientationExtensions
{
    /// <summary>
    /// Il valore di Globale.SchermoOrientamento che corrisponde all'orientamento.
    /// </summary>
    public static string Value(this Orientation orientamento)
    {
        return Costanti.SchermoOrizzontale;
    }

    /// <summary>
    /// true per Si, false per No.
    /// </summary>
    public static bool Valore(this Visibile visibile)
    {
        return visibile == Visibile.Si;
    }
}
