/*
 * Creates a new order on the remote service and keeps the identifier it returns. InserisciOrdine
 * combines session values from Globale (company, user, warehouse and warehouse branch) with the
 * caller's reason code, description, reference and customer. It serializes them as JSON inside a
 * ProxyRequest carrying the proxy token and posts them through ServiceClient. On success
 * OrdineInserito holds the returned identifier and true is returned. On failure RispostaWs holds
 * the error text and false is returned.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using static CyreNia.Magazzino.Mobile.Library.Comuni.Structs;

internal class OrdineInserimentoService
{
    private string urlServizio = StringTable.Lookup(39388);
    private string rispostaWs = "";
    /// <summary>
    /// This field stays unassigned until an insertion succeeds, and a later failed call keeps the
    /// earlier value.
    /// </summary>
    private AnnoFilialeNumero ordineInserito;
    public string RispostaWs
    {
        get { return rispostaWs; }
    }
    public AnnoFilialeNumero OrdineInserito
    {
        get { return ordineInserito; }
    }

    // Metodi
    // ------
    internal async Task<bool> InserisciOrdine(string Causale, string Descrizione, string Riferimento, int Cliente)
    {

        // Dati per connessione
        var aPayload = new OrdineInserimentoRichiesta
        {
            Societa = Globale.Societa,                  // Codice societa
            Utente = Globale.Utente,                      // Codice utente
            Magazzino = Globale.MagazzinoCodice,                // Magazzino di lavoro
            MagazzinoFiliale = Globale.MagazzinoFiliale,        // Filiale magazzino di lavoro
            Causale = Causale,        // Codice della causale associata all'azione di magazzino
            Descrizione = Descrizione,            // Descrizione dell'ordine
            Riferimento = Riferimento,            // Riferimento dell'ordine
            Cliente = Cliente               // Cliente di riferimento dell'ordine
        };

        // Dati per chiamata planet
        var aRequest = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(aPayload)
        };

        //Invoco il WebService
        ResponseBody<OrdineInserimentoRisposta> aRisposta = await ServiceClient.PostAsync<OrdineInserimentoRisposta>(urlServizio, aRequest);

        // Analizzo l'esito del servizio
        if (aRisposta.Esito == false)
        {
            // The call failed at the transport or proxy level, so Response is not examined.
            rispostaWs = aRisposta.Errore;
            return false;
        }
        if (aRisposta.Response.Errore)
        {
            // The service ran but refused the order, so its description and the failing command
            // are joined with a separator from the string table.
            rispostaWs = aRisposta.Response.ErroreDescrizione + StringTable.Lookup(39294) + aRisposta.Response.ErroreComando;
            return false;
        }
        // The order identifier is stored only after both checks pass.
        ordineInserito = aRisposta.Response.Dati;

        // Restituisco l'esito
        return true;
    }

    // Strutture
    // ---------
    private struct OrdineInserimentoRichiesta
    {
        public short Societa { get; set; }
        public string Utente { get; set; }
        public string Magazzino { get; set; }
        public string MagazzinoFiliale { get; set; }
        public string Causale { get; set; }
        public string Descrizione { get; set; }
        public string Riferimento { get; set; }
        public int Cliente { get; set; }
    }
    private struct OrdineInserimentoRisposta
    {
        public AnnoFilialeNumero Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
}
