namespace SyroTo.Model;

/// <summary>
/// Esito di una chiamata al web service: Esito false indica un errore di trasporto (testo in
/// Errore), altrimenti Response contiene la risposta del servizio.
/// </summary>
public class ResponseBody<T>
{
    public bool Esito { get; set; }
    public string? Errore { get; set; }
    public T Response { get; set; }
}
