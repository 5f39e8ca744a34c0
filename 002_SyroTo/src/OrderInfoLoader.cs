/*
 * Loads order data for the current company and warehouse and keeps it for callers. LoadInfoAsync
 * posts an InfoRequest, JSON-encoded inside a ProxyRequest with the proxy token, to a fixed
 * endpoint name. It checks the transport result and then the service's error flag. Only on full
 * success does it copy the returned OrderInfo into the field exposed by Info, so callers should
 * check its result before reading Info.
 */
using System.Net.Http.Json;
using System.Text.Json;
using SyroTo.Classi;
using SyroTo.Model;

internal class OrderInfoLoader
{
    public OrderInfoLoader()
    {
    }

    /// <summary>
    /// Endpoint given as a literal name and passed unchanged to ServiceClient.PostAsync.
    /// </summary>
    private string WsUrl = @"CD_GetDatiMagOrdini";
    private string rispostaWs = "";

    public string RispostaWs
    {
        get { return rispostaWs; }
    }

    /// <summary>
    /// Before any successful load this is the default struct with all three lists null; a failed
    /// call leaves the previous value in place.
    /// </summary>
    private OrderInfo dati;
    public OrderInfo Info
    {
        get { return dati; }
    }

    internal async Task<bool> LoadInfoAsync()
    {
        // Only company and warehouse are sent, both read from Globale when the call runs.
        InfoRequest rqWs = new InfoRequest
        {
            Societa = Globale.Societa,
            Magazzino = Globale.MagazzinoCodice
        };
        ProxyRequest proxyRequest = new();
        proxyRequest.Token = Globale.ProxyKey;
        proxyRequest.Request = Newtonsoft.Json.JsonConvert.SerializeObject(rqWs);

        ResponseBody<InfoResponse> rspWs = await ServiceClient.PostAsync<InfoResponse>(WsUrl, proxyRequest);
        if (!rspWs.Esito)
        {
            rispostaWs = rspWs.Errore;
            return false;
        }
        if (rspWs.Response.Errore)
        {
            // Description and command are joined around a string-table entry, the same way as in
            // the other service calls.
            rispostaWs = rspWs.Response.ErroreDescrizione + StringTable.Lookup(40848) + rspWs.Response.ErroreComando;
            return false;
        }

        // Reached only after both checks pass, so Info never reflects a failed reply.
        dati = rspWs.Response.Dati;

        return true;
    }

    private struct InfoRequest
    {
        private short societa;
        public short Societa
        {
            get { return societa; }
            set { societa = value; }
        }

        private string magazzino;
        public string Magazzino
        {
            get { return magazzino; }
            set { magazzino = value; }
        }
    }

    /// <summary>
    /// Unlike the other replies, this one carries a Dati payload next to the error fields; Dati is
    /// read only when Errore is false.
    /// </summary>
    private struct InfoResponse
    {
        private OrderInfo dati;
        public OrderInfo Dati
        {
            get { return dati; }
            set { dati = value; }
        }

        private bool errore;
        public bool Errore
        {
            get { return errore; }
            set { errore = value; }
        }

        private string erroreDescrizione;
        public string ErroreDescrizione
        {
            get { return erroreDescrizione; }
            set { erroreDescrizione = value; }
        }

        private string erroreComando;
        public string ErroreComando
        {
            get { return erroreComando; }
            set { erroreComando = value; }
        }
    }

    /// <summary>
    /// Public because callers receive it through Info; it groups the Testata, TestataNote and
    /// Trasporto lists as deserialized from the reply, and any of them may be null if the service
    /// omitted it.
    /// </summary>
    public struct OrderInfo
    {
        private List<CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.UscitaMerceTestata> testata;
        public List<CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.UscitaMerceTestata> Testata
        {
            get { return testata; }
            set { testata = value; }
        }


        private List<CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.UscitaMerceTestataNote> testataNote;
        public List<CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.UscitaMerceTestataNote> TestataNote
        {
            get { return testataNote; }
            set { testataNote = value; }
        }

        private List<CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.UscitaMerceTrasporto> trasporto;
        public List<CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.UscitaMerceTrasporto> Trasporto
        {
            get { return trasporto; }
            set { trasporto = value; }
        }


    }
}
