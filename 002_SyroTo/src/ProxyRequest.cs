/// <summary>
/// Busta di ogni chiamata al proxy del web service: Token è la chiave del proxy (Globale.ProxyKey),
/// Request il corpo della richiesta già serializzato in JSON.
/// </summary>
public class ProxyRequest
{
    public string Token { get; set; }
    public string Request { get; set; }
}
