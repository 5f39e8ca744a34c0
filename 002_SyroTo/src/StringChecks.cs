/// <summary>
/// Controlli sulle stringhe.
/// </summary>
public static class StringChecks
{
    /// <summary>
    /// True quando il testo è valorizzato (non null e non vuoto).
    /// </summary>
    public static bool HasValue(string valore) => !string.IsNullOrEmpty(valore);
}
