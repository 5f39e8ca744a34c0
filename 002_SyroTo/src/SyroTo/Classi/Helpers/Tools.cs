namespace SyroTo.Classi.Helpers;

/// <summary>
/// Impostazioni dell'operatore da salvare nelle preferenze.
/// </summary>
public static class Tools
{
    /// <summary>
    /// Vero quando le impostazioni sono cambiate e non sono ancora state salvate.
    /// </summary>
    public static bool IsImpostazioniChanged { get; set; }

    /// <summary>
    /// Salva le impostazioni nelle preferenze.
    /// </summary>
    public static Task SalvaPreferenze() => Task.CompletedTask;
}
