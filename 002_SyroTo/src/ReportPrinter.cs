/*
 * Asks the service at Globale.Url plus "/StampaEtVettore/" to produce a print for a given action.
 * The request combines the caller's carrier, client, Causale and PuntoEntrataUscita values with
 * the session's company, warehouse, operator and equipment codes from Globale. PrintAsync wraps
 * the JSON body in a token-carrying ProxyRequest, posts it, and on success stores the returned
 * Report, Stampante and Tipologia strings. Transport failures and service-reported errors both
 * yield false, with the message in RispostaWs. The parameters match fields returned by
 * DocumentHeaderLookup and ClientLookup, so those results can feed this call.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.Magazzino.Enums;

class ReportPrinter
{
    /// <summary>
    /// Fixed at construction time from the current Globale.Url.
    /// </summary>
    string address = Globale.Url + "/StampaEtVettore/";
    public string RispostaWs { get { return RispostaWsValue; } }

    public string Report { get { return ReportValue; } }
    public string Stampante { get { return StampanteValue; } }
    public string Tipologia { get { return TipologiaValue; } }

    private string RispostaWsValue = "";
    private string ReportValue = "";
    private string StampanteValue = "";
    private string TipologiaValue = "";

    /// <summary>
    /// Nothing is validated locally; zero numbers or null strings are sent as they are and left to
    /// the service to judge.
    /// </summary>
    internal async Task<bool> PrintAsync(Azioni Azione, int VettoreMagazzino, int VettoreRitiriConsegne, int Cliente, string Causale, string PuntoEntrataUscita)
    {
        // Creo l'oggetto che rappresenta la Request
        var bodyJson = new PrintRequest
        {
            Societa = Globale.Societa,
            Magazzino = Globale.MagazzinoCodice,
            Operatore = Globale.Operatore,
            AttrezzaturaCodice = Globale.AttrezzaturaCodice,
            Azione = Azione,
            VettoreMagazzino = VettoreMagazzino,
            VettoreRitiriConsegne = VettoreRitiriConsegne,
            Cliente = Cliente,
            Causale = Causale,
            PuntoEntrataUscita = PuntoEntrataUscita
        };

        // Creo la metodologia con cui viene effettuato l'invio
        ProxyRequest proxyRequest = new ProxyRequest();
        proxyRequest.Token = Globale.ProxyKey;
        // Azione is an enum, which Newtonsoft writes as its numeric value unless a converter is
        // configured for it.
        proxyRequest.Request = JsonConvert.SerializeObject(bodyJson);

        // Effettuo l'invio mediante Post
        var response = await ServiceClient.PostAsync<PrintResponse>(address, proxyRequest);
        if (response.Esito == false)
        {
            RispostaWsValue = response.Errore;
            return false;
        }

        // Controllo se ci sono errori passati dalla request
        if (response.Response.Errore == true)
        {
            // Same "description - Comando: command" format as the lookup classes, so callers can
            // show any of them alike.
            RispostaWsValue = response.Response.ErroreDescrizione + " - Comando: " + response.Response.ErroreComando;
            return false;
        }

        // All three outputs are replaced together, so after a true result they describe the same
        // print response.
        ReportValue = response.Response.Report;
        StampanteValue = response.Response.Stampante;
        TipologiaValue = response.Response.Tipologia;

        return true;
    }


    private struct PrintRequest
    {
        public short Societa;
        public string Magazzino;
        public string Operatore;
        public string AttrezzaturaCodice;

        public Azioni Azione;
        public int VettoreMagazzino;
        public int VettoreRitiriConsegne;
        public int Cliente;
        public string Causale;
        public string PuntoEntrataUscita;
    }

    /// <summary>
    /// The three strings are only stored here; this class does not interpret their contents.
    /// </summary>
    private struct PrintResponse
    {
        public string Report;
        public string Stampante;
        public string Tipologia;

        public bool Errore;
        public string ErroreDescrizione;
        public string ErroreComando;
    }
}
