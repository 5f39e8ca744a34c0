namespace SyroTo.Model.Comune;

/// <summary>
/// Riga delle tabelle informative (CustomDataGrid): descrizione e valore, con colore o evidenza.
/// </summary>
public class RigaInfo
{
    public string Descrizione { get; set; }
    public string Valore { get; set; }
    public Color Colore { get; set; } = Colors.Black;
    public bool Evidenziato { get; set; }

    public RigaInfo(string descrizione, object valore)
    {
        Descrizione = descrizione;
        Valore = valore?.ToString();
    }

    public RigaInfo(string descrizione, string valore, Color colore) : this(descrizione, valore)
    {
        Colore = colore;
    }

    public RigaInfo(string descrizione, string valore, bool evidenziato) : this(descrizione, valore)
    {
        Evidenziato = evidenziato;
    }
}
