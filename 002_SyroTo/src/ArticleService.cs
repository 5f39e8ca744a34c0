/// <summary>
/// Fetches the article list for the current company and warehouse from a web service.
/// LoadArticlesAsync puts the global company and warehouse codes into a WarehouseRequest,
/// serializes it to JSON inside a ProxyRequest that carries the proxy token, and posts it through
/// ServiceClient.PostAsync. A failed call or a service-reported error stores a message in
/// RispostaWs and returns false. On success ArticoliBarcode is replaced by the returned Dati and
/// the method returns true. RispostaWs is never reset, so it keeps the last failure message even
/// after a later success.
/// </summary>
internal class ArticleService
{
    /// <summary>
    /// Endpoint path passed to ServiceClient.PostAsync; it is looked up once, when the instance is
    /// created.
    /// </summary>
    private string WsPath = StringTable.Lookup(37235);
    private string rispostaWs = "";
    /// <summary>
    /// Starts as an empty list so ArticoliBarcode is not null before the first successful load.
    /// </summary>
    private System.Collections.Generic.List<Article> articoliBarcode = new System.Collections.Generic.List<Article>();

    public string RispostaWs {
        get { return rispostaWs; }
    }

    public System.Collections.Generic.List<Article> ArticoliBarcode {
        get { return articoliBarcode; }
    }

    /// <summary>
    /// Checks two failure levels in order: first the call itself, then the service's own error
    /// flag. The article list changes only when both checks pass.
    /// </summary>
    internal async System.Threading.Tasks.Task<bool> LoadArticlesAsync() {
        WarehouseRequest request = new WarehouseRequest() {
            Societa = SyroTo.Classi.Globale.Societa,
            Magazzino = SyroTo.Classi.Globale.MagazzinoCodice
        };

        // The warehouse request travels as a JSON string inside the proxy envelope, so it is
        // serialized here, separately from the envelope.
        var reqItem = new ProxyRequest()
        {
            Token = SyroTo.Classi.Globale.ProxyKey,
            Request = Newtonsoft.Json.JsonConvert.SerializeObject(request)
        };

        SyroTo.Model.ResponseBody<ArticlesResponse> responseBody =
            await ServiceClient.PostAsync<ArticlesResponse>(WsPath, reqItem);

        // Esito false means the call itself failed, so Response is not read at all.
        if (!responseBody.Esito) {
            rispostaWs = responseBody.Errore;
            return false;
        }

        // The message joins ErroreDescrizione, the StringTable text and ErroreComando; for
        // example, "A" and "B" give "A", then that text, then "B".
        if (responseBody.Response.Errore) {
            rispostaWs = responseBody.Response.ErroreDescrizione + StringTable.Lookup(36994) +
                         responseBody.Response.ErroreComando;
            return false;
        }

        // The list from the response replaces the old one by reference and is not merged into it.
        articoliBarcode = responseBody.Response.Dati;
        return true;
    }

    /// <summary>
    /// Its public properties become the JSON keys Societa and Magazzino in the serialized request.
    /// </summary>
    private struct WarehouseRequest
    {
        private short societa;
        private string magazzino;

        public short Societa {
            readonly get { return societa; }
            set { societa = value; }
        }

        public string Magazzino {
            readonly get { return magazzino; }
            set { magazzino = value; }
        }
    }

    /// <summary>
    /// Errore can report a service-side failure even when the call itself succeeded, and Dati is
    /// read only when Errore is false.
    /// </summary>
    private struct ArticlesResponse
    {
        private System.Collections.Generic.List<Article> dati;
        private bool errore;
        private string erroreDescrizione;
        private string erroreComando;

        public System.Collections.Generic.List<Article> Dati {
            readonly get { return dati; }
            set { dati = value; }
        }

        public bool Errore {
            readonly get { return errore; }
            set { errore = value; }
        }

        public string ErroreDescrizione {
            readonly get { return erroreDescrizione; }
            set { erroreDescrizione = value; }
        }

        public string ErroreComando {
            readonly get { return erroreComando; }
            set { erroreComando = value; }
        }
    }

    /// <summary>
    /// Article is a struct, so an item read from ArticoliBarcode is a copy, and setting a property
    /// on that copy leaves the list unchanged.
    /// </summary>
    public struct Article
    {
        private string barcode;
        private string eanCodice;
        private string unitaMisura;
        private int cliente;
        private string codice;
        private string descrizione;
        private string gruppo;
        private string codiceGruppo;

        public string Barcode {
            readonly get { return barcode; }
            set { barcode = value; }
        }

        public string EanCodice {
            readonly get { return eanCodice; }
            set { eanCodice = value; }
        }

        public string UnitaMisura {
            readonly get { return unitaMisura; }
            set { unitaMisura = value; }
        }

        public int Cliente {
            readonly get { return cliente; }
            set { cliente = value; }
        }

        public string Codice {
            readonly get { return codice; }
            set { codice = value; }
        }

        public string Descrizione {
            readonly get { return descrizione; }
            set { descrizione = value; }
        }

        public string Gruppo {
            readonly get { return gruppo; }
            set { gruppo = value; }
        }

        public string CodiceGruppo {
            readonly get { return codiceGruppo; }
            set { codiceGruppo = value; }
        }
    }
}
