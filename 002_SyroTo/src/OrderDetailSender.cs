/*
 * Posts the results recorded for one work order to a web service: lists of
 * UscitaMerceDettagliUdmCaricati and UscitaMerceDettagliSaldo rows, an ArcDocProgressivo value and
 * images. SendDetailsAsync copies company, warehouse code, user and operator from Globale at call
 * time, together with its arguments, into a DetailRequest. It serializes that request to a JSON
 * string inside a ProxyRequest carrying the proxy token and posts it via ServiceClient.PostAsync.
 * The result is true only when both the transport call and the service report success; otherwise
 * RispostaWs holds the message.
 */
using System.Net.Http.Json;
using System.Text.Json;
using SyroTo.Classi;
using SyroTo.Model;

internal class OrderDetailSender
{
    public OrderDetailSender()
    {
    }

    /// <summary>
    /// Endpoint taken from the string table once, when the instance is constructed.
    /// </summary>
    private string WsUrl = StringTable.Lookup(57681);
    /// <summary>
    /// Filled only on a false return and not reset on success, so a stale message can remain after
    /// a later successful call.
    /// </summary>
    private string rispostaWs = "";

    public string RispostaWs
    {
        get { return rispostaWs; }
    }

    internal async Task<bool> SendDetailsAsync(short odlAnno, string odlFiliale, int odlNumero, string odlCausale, bool option, List<CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.UscitaMerceDettagliUdmCaricati> lstMovimentiUdm, List<CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.UscitaMerceDettagliSaldo> lstSaldi, int arcDocProgressivo, List<byte[]> lstImmagini)
    {
        // Globale values are read on every call, so session changes between calls appear in the
        // next request; lists passed as null are not replaced and serialize as JSON null.
        DetailRequest rqWs = new DetailRequest
        {
            Societa = Globale.Societa,
            Magazzino = Globale.MagazzinoCodice,
            Utente = Globale.Utente,
            Operatore = Globale.Operatore,
            OdlAnno = odlAnno,
            OdlFiliale = odlFiliale,
            OdlNumero = odlNumero,
            OdlCausale = odlCausale,
            LstMovimentiUdm = lstMovimentiUdm,
            LstSaldi = lstSaldi,
            ArcDocProgressivo = arcDocProgressivo,
            LstImmagini = lstImmagini
        };
        ProxyRequest proxyRequest = new();
        proxyRequest.Token = Globale.ProxyKey;
        // The request is encoded twice: DetailRequest becomes a JSON string that is stored as a
        // plain string in ProxyRequest.Request, beside the token.
        proxyRequest.Request = Newtonsoft.Json.JsonConvert.SerializeObject(rqWs);

        ResponseBody<DetailResponse> rspWs = await ServiceClient.PostAsync<DetailResponse>(WsUrl, proxyRequest);
        // First failure level: the call did not produce a usable reply, and the message comes from
        // the response wrapper rather than from the service.
        if (!rspWs.Esito)
        {
            rispostaWs = rspWs.Errore;
            return false;
        }
        // Second failure level: the service answered but flagged an error itself.
        if (rspWs.Response.Errore)
        {
            // Description and command are joined around a string-table entry; with description D
            // and command C the message is D, then that entry, then C.
            rispostaWs = rspWs.Response.ErroreDescrizione + StringTable.Lookup(57551) + rspWs.Response.ErroreComando;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Private shape used only for serialization; Newtonsoft writes its public properties, with
    /// each byte array in LstImmagini sent as a base64 string.
    /// </summary>
    private struct DetailRequest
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

        private string utente;
        public string Utente
        {
            get { return utente; }
            set { utente = value; }
        }

        private string operatore;
        public string Operatore
        {
            get { return operatore; }
            set { operatore = value; }
        }

        private short odlAnno;
        public short OdlAnno
        {
            get { return odlAnno; }
            set { odlAnno = value; }
        }

        private string odlFiliale;
        public string OdlFiliale
        {
            get { return odlFiliale; }
            set { odlFiliale = value; }
        }

        private int odlNumero;
        public int OdlNumero
        {
            get { return odlNumero; }
            set { odlNumero = value; }
        }

        private string odlCausale;
        public string OdlCausale
        {
            get { return odlCausale; }
            set { odlCausale = value; }
        }

        private List<CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.UscitaMerceDettagliUdmCaricati> lstMovimentiUdm;
        public List<CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.UscitaMerceDettagliUdmCaricati> LstMovimentiUdm
        {
            get { return lstMovimentiUdm; }
            set { lstMovimentiUdm = value; }
        }

        private List<CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.UscitaMerceDettagliSaldo> lstSaldi;
        public List<CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.UscitaMerceDettagliSaldo> LstSaldi
        {
            get { return lstSaldi; }
            set { lstSaldi = value; }
        }

        private int arcDocProgressivo;
        public int ArcDocProgressivo
        {
            get { return arcDocProgressivo; }
            set { arcDocProgressivo = value; }
        }

        private List<byte[]> lstImmagini;
        public List<byte[]> LstImmagini
        {
            get { return lstImmagini; }
            set { lstImmagini = value; }
        }
    }

    /// <summary>
    /// Reply shape read from ResponseBody.Response; when Errore is true the other two fields supply
    /// the text placed in RispostaWs.
    /// </summary>
    private struct DetailResponse
    {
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
}
