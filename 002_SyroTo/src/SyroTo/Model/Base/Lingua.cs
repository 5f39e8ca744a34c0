namespace SyroTo.Model.Base;

/// <summary>
/// Lingua dell'interfaccia: codice richiesto al web service, descrizione e icona.
/// </summary>
public class Lingua
{
    public string Codice { get; set; }
    public string Descrizione { get; set; }
    public string Icona { get; set; }
}
