/*
 * Sends a list of image byte arrays for one work order, identified by year, branch and number, to
 * a web service through ServiceClient.PostAsync. SendAsync adds the session's company and user
 * from Globale to these values in an UploadRequest. It serializes the request to JSON inside a
 * ProxyRequest that carries the proxy token. The two failure levels of the reply become a false
 * result, with a message readable through RispostaWs.
 */
using System.Net.Http.Json;
using System.Text.Json;
using SyroTo.Classi;
using SyroTo.Model;

internal class OdlImageUploader
{
    public OdlImageUploader()
    {
    }

    /// <summary>
    /// Endpoint read from the string table when the instance is constructed and passed unchanged to
    /// ServiceClient.PostAsync.
    /// </summary>
    private string WsUrl = StringTable.Lookup(40332);
    /// <summary>
    /// Set only on a false return and never cleared, so after a success it can still hold an
    /// earlier message; read it only after SendAsync returns false.
    /// </summary>
    private string rispostaWs = "";

    public string RispostaWs
    {
        get { return rispostaWs; }
    }

    internal async Task<bool> SendAsync(short odlAnno, string odlFiliale, int odlNumero, List<byte[]> lstImg)
    {
        UploadRequest rqWs = new UploadRequest
        {
            Societa = Globale.Societa,
            Utente = Globale.Utente,
            OdlAnno = odlAnno,
            OdlFiliale = odlFiliale,
            OdlNumero = odlNumero,
            LstImg = lstImg
        };
        ProxyRequest proxyRequest = new();
        proxyRequest.Token = Globale.ProxyKey;
        proxyRequest.Request = Newtonsoft.Json.JsonConvert.SerializeObject(rqWs);

        ResponseBody<UploadResponse> rspWs = await ServiceClient.PostAsync<UploadResponse>(WsUrl, proxyRequest);
        // Esito false means the call itself failed and Errore carries its text; only when it
        // succeeded is Response meaningful, and its own Errore flag is checked next.
        if (!rspWs.Esito)
        {
            rispostaWs = rspWs.Errore;
            return false;
        }
        if (rspWs.Response.Errore)
        {
            rispostaWs = rspWs.Response.ErroreDescrizione + StringTable.Lookup(39609) + rspWs.Response.ErroreComando;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Private shape used only for serialization: Newtonsoft writes its public properties, so each
    /// byte array in LstImg is sent as a base64 string.
    /// </summary>
    private struct UploadRequest
    {
        private short societa;
        public short Societa
        {
            get { return societa; }
            set { societa = value; }
        }

        private string utente;
        public string Utente
        {
            get { return utente; }
            set { utente = value; }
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

        private List<byte[]> lstImg;
        public List<byte[]> LstImg
        {
            get { return lstImg; }
            set { lstImg = value; }
        }
    }

    private struct UploadResponse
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
