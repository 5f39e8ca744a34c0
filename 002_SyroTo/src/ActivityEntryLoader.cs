/*
 * Fetches one inbound activity from the warehouse web service by its code. LoadActivityEntryAsync
 * builds a request from the code and the session values in Globale, serializes it to JSON inside a
 * token-carrying proxy envelope, and posts it. On success it stores the returned activity for the
 * AttivitaEntrata property. On failure it keeps the previous activity and puts a message in
 * RispostaWs, so callers should check the returned flag before reading either property.
 */
using CyreNia.Magazzino.Mobile.Library.Magazzino.Enums;
using CyreNia.Magazzino.Mobile.Library.Magazzino.Structs;
using SyroTo.Classi;
using Newtonsoft.Json;
using SyroTo.Model;

internal class ActivityEntryLoader
{
    String url = "v1/AttivitaEntrata";
    /// <summary>
    /// Holds the last error text. It is only written on failure, so after a later success it still
    /// shows the earlier message.
    /// </summary>
    String rispostaWs = "";

    private struct ActivityEntryRequest
    {
        public short Societa { get; set; }
        public string Magazzino { get; set; }
        public string Operatore { get; set; }
        public string OperatoreTipo { get; set; }
        public string AttrezzaturaCodice { get; set; }
        public string AttrezzaturaTipo { get; set; }
        public int Codice { get; set; }
    }

    private struct ActivityEntryResponse
    {
        public AttivitaEntrata AttivitaEntrata { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    /// <summary>
    /// Chiamata al Web Service Magazzino ottiene l'attività di entrata tramite il codice.
    /// </summary>
    /// <returns>Vero se tutto ok</returns>
    internal async Task<Boolean> LoadActivityEntryAsync(int codice)
    {
        // Apart from the code, every field comes from Globale, so those session values must be set
        // before calling.
        ActivityEntryRequest body = new ActivityEntryRequest()
        {
            Societa = Globale.Societa,
            Magazzino = Globale.MagazzinoCodice,
            Operatore = Globale.Operatore,
            OperatoreTipo = Globale.OperatoreTipo,
            AttrezzaturaCodice = Globale.AttrezzaturaCodice,
            AttrezzaturaTipo = Globale.AttrezzaturaTipo,
            Codice = codice,
        };

        ProxyRequest request = new ProxyRequest()
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(body)
        };

        ResponseBody<ActivityEntryResponse> rispostaWs = await ServiceClient.PostAsync<ActivityEntryResponse>(url, request);

        // Esito false means the call itself failed. Response is read only after this check, which
        // is why the service's own error flag is tested second.
        if (!rispostaWs.Esito)
        {
            this.rispostaWs = rispostaWs.Errore;
            return false;
        }

        if (rispostaWs.Response.Errore)
        {
            // Joins description and command, e.g. "Not found" and "GET" become "Not found En:
            // GET".
            this.rispostaWs = rispostaWs.Response.ErroreDescrizione + " En: " + rispostaWs.Response.ErroreComando;
            return false;
        }

        attivitaEntrata = rispostaWs.Response.AttivitaEntrata;

        return true;
    }

    public string RispostaWs
    {
        get { return rispostaWs; }
    }

    public AttivitaEntrata AttivitaEntrata
    {
        get { return attivitaEntrata; }
    }

    /// <summary>
    /// Starts as an empty instance so the property is not null before the first successful load.
    /// </summary>
    private AttivitaEntrata attivitaEntrata = new AttivitaEntrata();
}
