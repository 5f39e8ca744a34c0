namespace SyroTo.Classi.Extensions;

/// <summary>
/// Date e ore: Blank è la data non immessa.
/// </summary>
public static class DataOra
{
    public static DateTime Blank => DateTime.MinValue;

    /// <summary>
    /// La data letta dal testo, oppure Blank se il testo non è una data.
    /// </summary>
    public static DateTime StringToDateTime(string testo) => DateTime.TryParse(testo, out DateTime valore) ? valore : Blank;

    /// <summary>
    /// True quando la data è stata immessa (diversa da Blank).
    /// </summary>
    public static bool Immessa(this DateTime valore) => valore != Blank;
}
