/*
 * Loads the list of work-order documents for the current company and warehouse. CaricaDocumenti
 * sends only Globale.Societa and Globale.MagazzinoCodice, wrapped as JSON in a ProxyRequest with
 * the proxy token, and posts it through ServiceClient. On success it stores the returned list in
 * Documenti and returns true. On failure it fills RispostaWs and returns false.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

internal class DocumentiOrdineLavoroService
{
    private string urlServizio = StringTable.Lookup(38937);
    private string rispostaWs = "";
    /// <summary>
    /// No initializer, so Documenti is null until the first successful CaricaDocumenti.
    /// </summary>
    private List<OrdineDiLavoroDocumento> documenti;
    public string RispostaWs
    {
        get { return rispostaWs; }
    }
    public List<OrdineDiLavoroDocumento> Documenti
    {
        get { return documenti; }
    }

    // Metodi
    // ------
    internal async Task<bool> CaricaDocumenti()
    {

        // Dati per connessione
        var aPayload = new DocumentiOrdineRichiesta
        {
            Societa = Globale.Societa,                  // Codice societa
            Magazzino = Globale.MagazzinoCodice,                // Magazzino di lavoro
        };

        // Dati per chiamata planet
        var aRequest = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(aPayload)
        };

        //Invoco il WebService
        ResponseBody<DocumentiOrdineRisposta> aRisposta = await ServiceClient.PostAsync<DocumentiOrdineRisposta>(urlServizio, aRequest);

        // Analizzo l'esito del servizio
        if (aRisposta.Esito == false)
        {
            rispostaWs = aRisposta.Errore;
            return false;
        }
        if (aRisposta.Response.Errore)
        {
            rispostaWs = aRisposta.Response.ErroreDescrizione + StringTable.Lookup(40213) + aRisposta.Response.ErroreComando;
            return false;
        }
        // The list object from the reply is stored directly and replaces any earlier list, which a
        // failed call leaves untouched.
        documenti = aRisposta.Response.Dati;

        // Restituisco l'esito
        return true;
    }

    // Strutture
    // ---------
    private struct DocumentiOrdineRichiesta
    {
        public short Societa { get; set; }
        public string Magazzino { get; set; }
    }
    private struct DocumentiOrdineRisposta
    {
        public List<OrdineDiLavoroDocumento> Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
}
