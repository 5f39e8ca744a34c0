using SyroTo.Classi;

namespace SignalRService;

/// <summary>
/// Tasti del terminale rimappati: le sequenze dello ShortcutDetector che scorrono gli elenchi.
/// </summary>
public static class SignalRAwMessaggio
{
    /// <summary>
    /// Sequenza che passa all'elemento successivo.
    /// </summary>
    public static string TastoSuccessivo { get; set; } = Costanti.DOWN;

    /// <summary>
    /// Sequenza che passa all'elemento precedente.
    /// </summary>
    public static string TastoPrecedente { get; set; } = Costanti.UP;
}
