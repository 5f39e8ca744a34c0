/*
 * Retrieves the rows of one order, identified by year, branch and number within the session's
 * company, along with two status strings the service reports for it. LoadOrderAsync wraps the
 * serialized request in a token-carrying proxy envelope and posts it. It reports failure both when
 * the call fails and when the service sets its error flag, leaving the message in RispostaWs. On
 * success the rows and both status strings are replaced together, so the three properties describe
 * the same order.
 */
using CyreNia.Magazzino.Mobile.Library.Magazzino.Enums;
using CyreNia.Magazzino.Mobile.Library.Magazzino.Structs;
using SyroTo.Classi;
using Newtonsoft.Json;
using SyroTo.Model;

internal class OrderLoader
{
    String url = "v1/EntrataModalitaEseguitoRigheOrdini";
    String rispostaWs = "";

    /// <summary>
    /// Unlike the activity requests, only the company comes from Globale; warehouse, operator and
    /// equipment are not sent.
    /// </summary>
    private struct OrderRequest
    {
        public short Societa { get; set; }
        public short Anno { get; set; }
        public string Filiale { get; set; }
        public int Numero { get; set; }
    }

    private struct OrderResponse
    {
        public string Eseguito { get; set; }
        public string EntrataModalitaEseguito { get; set; }
        public List<RigaOrdine> LstRigheOrdine { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    /// <summary>
    /// Chiamata al Web Service Magazzino ottiene le righe dell'ordine selezionato tramite anno, filiale e numero.
    /// </summary>
    /// <returns>Vero se tutto ok</returns>
    internal async Task<Boolean> LoadOrderAsync(short anno, string filiale, int numero)
    {
        OrderRequest body = new OrderRequest()
        {
            Societa = Globale.Societa,
            Anno = anno,
            Filiale = filiale,
            Numero = numero
        };

        ProxyRequest request = new ProxyRequest()
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(body)
        };

        // This local hides the rispostaWs field, so the error branches assign through
        // this.rispostaWs.
        ResponseBody<OrderResponse> rispostaWs = await ServiceClient.PostAsync<OrderResponse>(url, request);

        if (!rispostaWs.Esito)
        {
            this.rispostaWs = rispostaWs.Errore;
            return false;
        }

        // The error text is description plus " En: " plus command, e.g. "Missing" and "READ"
        // become "Missing En: READ".
        if (rispostaWs.Response.Errore)
        {
            this.rispostaWs = rispostaWs.Response.ErroreDescrizione + " En: " + rispostaWs.Response.ErroreComando;
            return false;
        }

        // These assignments run only after both checks pass. On failure the values from the last
        // successful load stay in place.
        eseguito = rispostaWs.Response.Eseguito;
        entrataModalitaEseguito = rispostaWs.Response.EntrataModalitaEseguito;
        lstRigheOrdine = rispostaWs.Response.LstRigheOrdine;

        return true;
    }

    public string RispostaWs
    {
        get { return rispostaWs; }
    }
    public string Eseguito
    {
        get { return eseguito; }
    }

    public string EntrataModalitaEseguito
    {
        get { return entrataModalitaEseguito; }
    }

    public List<RigaOrdine> LstRigheOrdine
    {
        get { return lstRigheOrdine; }
    }
    /// <summary>
    /// Empty defaults keep the properties non-null before any successful load.
    /// </summary>
    private string eseguito = "";
    private string entrataModalitaEseguito = "";
    private List<RigaOrdine> lstRigheOrdine = new List<RigaOrdine>();
}
