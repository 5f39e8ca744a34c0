using SyroTo.Model;

/// <summary>
/// Fetches a reply text for a method id and keeps it, or the error, in RispostaWs.
/// </summary>
internal class MethodReplyService
{
    #region Parametri ws - GetPath

    private struct MethodReply
    {
        public string IdMetodo { get; set; }

        public string Risposta { get; set; }
    }

    #endregion

    #region Chiamate web service

    /// <summary>
    /// Richiede la risposta del metodo al web service
    /// </summary>
    internal async Task<bool> RequestMethodReply(
        string IdMetodo)
    {
        // The method id is sent as the JSON text of the request, so the reply is that method's.
        ProxyRequest Dati = new()
        {
            Token = SyroTo.Classi.Globale.ProxyKey,
            Request = Newtonsoft.Json.JsonConvert.SerializeObject(new MethodReply { IdMetodo = IdMetodo })
        };

        ResponseBody<MethodReply> Risposta = await ServiceClient.PostAsync<MethodReply>(methodUrl, Dati);
        if (!Risposta.Esito)
        {
            rispostaWs = Risposta.Errore;
            return false;
        }

        // On success RispostaWs holds the reply itself, not an error.
        rispostaWs = Risposta.Response.Risposta;

        return true;
    }

    #endregion

    #region Propietà

    string methodUrl = StringTable.Lookup(60209);

    string rispostaWs = StringTable.Lookup(59558);

    public string RispostaWs
    {
        get
        {
            return rispostaWs;
        }
    }

    #endregion
}
