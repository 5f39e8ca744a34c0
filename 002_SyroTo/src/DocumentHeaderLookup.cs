/*
 * Retrieves a document header by year, branch and number from Globale.Url plus "/Vettore/",
 * following the same envelope-and-post sequence as ClientLookup. FindHeaderAsync replaces Testata
 * and returns true only when the transport result and the service's own Errore flag both indicate
 * success. Otherwise RispostaWs holds the message.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;

class DocumentHeaderLookup
{
    string address = Globale.Url + "/Vettore/";
    public string RispostaWs { get { return RispostaWsValue; } }

    // Valori di uscita
    public DocumentHeader Testata { get { return TestataValue; } }

    private string RispostaWsValue = "";
    /// <summary>
    /// Starts as a default struct, so before a successful call the three numbers are 0 and the two
    /// strings are null.
    /// </summary>
    private DocumentHeader TestataValue = new DocumentHeader();
    internal async Task<bool> FindHeaderAsync(short Anno, string Filiale, int Numero)
    {
        // Creo l'oggetto che rappresenta la Request
        var bodyJson = new DocumentRequest
        {
            Societa = Globale.Societa,
            Anno = Anno,
            Filiale = Filiale,
            Numero = Numero
        };

        // Creo la metodologia con cui viene effettuato l'invio
        ProxyRequest proxyRequest = new ProxyRequest();
        proxyRequest.Token = Globale.ProxyKey;
        proxyRequest.Request = JsonConvert.SerializeObject(bodyJson);

        // Effettuo l'invio mediante Post
        var response = await ServiceClient.PostAsync<DocumentResponse>(address, proxyRequest);
        // Transport-level failure; Response is not inspected in this case.
        if (response.Esito == false)
        {
            RispostaWsValue = response.Errore;
            return false;
        }

        // Controllo se ci sono errori passati dalla request
        if (response.Response.Errore == true)
        {
            RispostaWsValue = response.Response.ErroreDescrizione + " - Comando: " + response.Response.ErroreComando;
            return false;
        }

        // Imposto le variabili con i valori restituiti
        TestataValue = response.Response.Dati;
        return true;
    }


    private struct DocumentRequest
    {
        public short Societa;
        public short Anno;
        public string Filiale;
        public int Numero;
    }

    private struct DocumentResponse
    {
        /// <summary>
        /// Nested object in the response JSON that deserializes straight into the public header
        /// type.
        /// </summary>
        public DocumentHeader Dati;
        public bool Errore;
        public string ErroreDescrizione;
        public string ErroreComando;
    }


    /// <summary>
    /// Public so callers can read Testata; Newtonsoft fills its fields by name from the service's
    /// JSON.
    /// </summary>
    public struct DocumentHeader
    {
        public int Cliente;
        public string Causale;
        public string Magazzino;
        public int VettoreMagazzino;
        public int VettoreRitiriConsegne;
    }
}
