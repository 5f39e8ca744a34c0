namespace SyroTo.Classi.Enums;

/// <summary>
/// Anagrafiche lette dalle codifiche (Globale.Anagrafica).
/// </summary>
public enum TipiAnagrafica
{
    Anomalie,
    Depositi
}
