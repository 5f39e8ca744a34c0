/*
 * Asks a remote service, through a token-carrying ProxyRequest envelope, for the Cliente, Causale
 * and PuntoEntrataUscita values tied to an activity number. LoadClientAsync serializes the request
 * to JSON and posts it. It fills the read-only output properties only when both the transport and
 * the service report success. Otherwise it puts the message in RispostaWs and returns false.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;

class ClientLookup
{
    /// <summary>
    /// Built once when the instance is created, so a later change to Globale.Url does not affect an
    /// existing instance.
    /// </summary>
    string address = Globale.Url + "/ClienteScheda/";
    public string RispostaWs { get { return RispostaWsValue; } }

    // Valori di uscita
    public int Cliente { get { return ClienteValue; } }
    public string Causale { get { return CausaleValue; } }
    public string PuntoEntrataUscita { get { return PuntoEntrataUscitaValue; } }

    /// <summary>
    /// Written only on failure; a successful call leaves any earlier message in place.
    /// </summary>
    private string RispostaWsValue = "";

    /// <summary>
    /// The outputs keep these defaults, or the results of an earlier successful call, whenever
    /// LoadClientAsync returns false.
    /// </summary>
    private int ClienteValue = 0;
    private string CausaleValue = "";
    private string PuntoEntrataUscitaValue = "";

    internal async Task<bool> LoadClientAsync(int Attivita)
    {
        // Creo l'oggetto che rappresenta la Request
        var bodyJson = new LookupRequest
        {
            Societa = Globale.Societa,
            Attivita = Attivita
        };

        // Creo la metodologia con cui viene effettuato l'invio
        ProxyRequest proxyRequest = new ProxyRequest();
        proxyRequest.Token = Globale.ProxyKey;
        // The body travels as a JSON string inside the envelope, so the struct's field names
        // become the JSON property names.
        proxyRequest.Request = JsonConvert.SerializeObject(bodyJson);

        // Effettuo l'invio mediante Post
        var response = await ServiceClient.PostAsync<LookupResponse>(address, proxyRequest);
        // Esito false means the call itself failed, before any service payload could be checked.
        if (response.Esito == false)
        {
            RispostaWsValue = response.Errore;
            return false;
        }

        // Controllo se ci sono errori passati dalla request
        if (response.Response.Errore == true)
        {
            // Service-side errors are joined, e.g. description "X" with command "Y" becomes "X -
            // Comando: Y".
            RispostaWsValue = response.Response.ErroreDescrizione + " - Comando: " + response.Response.ErroreComando;
            return false;
        }

        ClienteValue = response.Response.Cliente;
        CausaleValue = response.Response.Causale;
        PuntoEntrataUscitaValue = response.Response.PuntoEntrataUscita;
        return true;
    }


    private struct LookupRequest
    {
        public short Societa;
        public int Attivita;
    }

    private struct LookupResponse
    {
        public int Cliente;
        public string Causale;
        public string PuntoEntrataUscita;
        public bool Errore;
        public string ErroreDescrizione;
        public string ErroreComando;
    }
}
