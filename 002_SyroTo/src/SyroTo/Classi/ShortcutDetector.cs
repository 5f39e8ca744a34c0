namespace SyroTo.Classi;

/// <summary>
/// Riceve i tasti del terminale (cifre e tasti speciali, che MainActivity passa come lettere greche)
/// e segnala alla pagina attiva la sequenza corrispondente.
/// </summary>
public class ShortcutDetector
{
    /// <summary>
    /// Sequenza riconosciuta: la cifra premuta oppure il nome del tasto speciale.
    /// </summary>
    public event EventHandler<string> SequenceDetected;

    /// <summary>
    /// Se true i tasti numerici servono solo da scorciatoie e non arrivano ai campi della pagina.
    /// </summary>
    public bool SoloShortcutAttivi { get; set; }

    public void PressDigit(string tasto)
    {
        string sequenza = tasto switch
        {
            "ζ" => Costanti.DOWN,
            "ε" => Costanti.UP,
            "Λ" => Costanti.SCANS,
            "Ρ" => Costanti.ENTERS,
            "Δ" => "{TASTO_CANCELLA}",
            "Β" => "OPENBARCODEMANUALITEM",
            "Ω" => "OPENBARCODEDEBUGPOPUP",
            _ => tasto
        };
        SequenceDetected?.Invoke(this, sequenza);
    }
}
