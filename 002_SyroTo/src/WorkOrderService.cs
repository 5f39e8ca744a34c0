using Newtonsoft.Json;
using SyroTo.Model;
using SyroTo.Model.Comune;

/// <summary>
/// Wraps four proxy calls for work-order receiving. Each call returns false on failure and leaves
/// the reason in RispostaWs; on success only the fields that call fills are overwritten, so values
/// from earlier calls stay until replaced.
/// </summary>
internal class WorkOrderService
{
    #region Parametri ws - HomeReceivingView

    /// <summary>
    /// Parameters serialized to JSON and sent as the Request text of a ProxyRequest, so the
    /// property names are the wire field names.
    /// </summary>
    private struct LineKeyRequest
    {
        public short Societa { get; set; }

        public int Codice { get; set; }

        public short NumeroRiga { get; set; }
    }

    /// <summary>
    /// Reply with two error layers: Errore is the backend's own failure flag, separate from the
    /// transport outcome in ResponseBody.Esito.
    /// </summary>
    private struct LineKeyResponse
    {
        public LineKey Dati { get; set; }

        public bool Errore { get; set; }

        public string ErroreDescrizione { get; set; }

        public string ErroreComando { get; set; }
    }

    public struct LineKey
    {
        public int Codice { get; set; }

        public short NumeroRiga { get; set; }
    }

    #endregion

    #region Parametri ws - ReceivingView

    private struct OrderPropertyRequest
    {
        public short Societa { get; set; }

        public int OdlDatiCodice { get; set; }

        public short NumeroRiga { get; set; }

        public string Operatore { get; set; }

        public short OdlAnno { get; set; }

        public string OdlFiliale { get; set; }

        public int OdlNumero { get; set; }

        public short OdlNumeroRiga { get; set; }

        public string Proprieta { get; set; }

        public string Valore { get; set; }
    }

    /// <summary>
    /// Same error fields as StatusResult; kept as a separate type per view.
    /// </summary>
    private struct ErrorResult
    {
        public bool Errore { get; set; }

        public string ErroreDescrizione { get; set; }

        public string ErroreComando { get; set; }
    }

    #endregion

    #region Parametri ws - HeadReceivingView

    private struct OrderRequest
    {
        public short Societa { get; set; }

        public short OdlAnno { get; set; }

        public string OdlFiliale { get; set; }

        public int OdlNumero { get; set; }

        public short OdlNumeroRiga { get; set; }

        public string Operatore { get; set; }
    }

    private struct OrderResponse
    {
        public OrderData Dati { get; set; }

        public bool Errore { get; set; }

        public string ErroreDescrizione { get; set; }

        public string ErroreComando { get; set; }
    }

    public struct OrderData
    {
        public int Codice { get; set; }

        public List<OdlDato> OdlDati { get; set; }
    }

    #endregion

    #region Parametri ws - CeckReceivingView

    private struct OrderDataRequest
    {
        public short Societa { get; set; }

        public int OdlDatiCodice { get; set; }
    }

    private struct StatusResult
    {
        public bool Errore { get; set; }

        public string ErroreDescrizione { get; set; }

        public string ErroreComando { get; set; }
    }

    #endregion

    #region Chiamate web service

    /// <summary>
    /// Endpoint addresses resolved once per instance from StringTable.
    /// </summary>
    private string fetchAutoIncrementUrl = StringTable.Lookup(58809);

    private string updatePropertyUrl = StringTable.Lookup(58864);

    private string fetchOrderItemsUrl = StringTable.Lookup(58632);

    private string checkOrderDataUrl = StringTable.Lookup(59077);

    /// <summary>
    /// Recupera codice e numero riga autoincrement
    /// </summary>
    public async Task<bool> FetchAutoIncrement(
        int CodiceSerie,
        short NumeroSerie)
    {
        // Societa comes from the global session, not from the caller, so every request targets the
        // current company.
        LineKeyRequest Parametri = new()
        {
            Societa = SyroTo.Classi.Globale.Societa,
            Codice = CodiceSerie,
            NumeroRiga = NumeroSerie
        };

        // The proxy token travels outside the JSON payload, which only carries the parameters.
        ProxyRequest Dati = new()
        {
            Token = SyroTo.Classi.Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(Parametri)
        };

        ResponseBody<LineKeyResponse> Risposta = await ServiceClient.PostAsync<LineKeyResponse>(fetchAutoIncrementUrl, Dati);
        // Transport failure is checked first; Response is only read after Esito is true.
        if (!Risposta.Esito)
        {
            rispostaWs = Risposta.Errore;
            return false;
        }

        // Backend error text is the description and the failing command joined by a separator from
        // StringTable.
        if (Risposta.Response.Errore)
        {
            rispostaWs = Risposta.Response.ErroreDescrizione + StringTable.Lookup(58037) + Risposta.Response.ErroreComando;
            return false;
        }

        // Both values are written only on success, so after a failed call they still hold the
        // previous result or 0.
        autoIncrementCodice = Risposta.Response.Dati.Codice;
        autoIncrementNumeroRiga = Risposta.Response.Dati.NumeroRiga;

        return true;
    }

    /// <summary>
    /// Aggiorna una proprietà della riga dell'odl
    /// </summary>
    public async Task<bool> UpdateProperty(
          int OdlDatiCodice,
          short NumeroRiga,
          short Anno,
          string Filiale,
          int Numero,
          short OdlNumeroRiga,
          string Proprieta, string Valore)
    {
        // Operatore is taken from the global session along with Societa.
        OrderPropertyRequest Parametri = new()
        {
            Societa = SyroTo.Classi.Globale.Societa,
            OdlDatiCodice = OdlDatiCodice,
            NumeroRiga = NumeroRiga,
            Operatore = SyroTo.Classi.Globale.Operatore,
            OdlAnno = Anno,
            OdlFiliale = Filiale,
            OdlNumero = Numero,
            OdlNumeroRiga = OdlNumeroRiga,
            Proprieta = Proprieta,
            Valore = Valore
        };

        ProxyRequest Dati = new()
        {
            Token = SyroTo.Classi.Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(Parametri)
        };

        ResponseBody<ErrorResult> Risposta = await ServiceClient.PostAsync<ErrorResult>(updatePropertyUrl, Dati);
        if (!Risposta.Esito)
        {
            rispostaWs = Risposta.Errore;
            return false;
        }

        // A successful update stores nothing except leaving RispostaWs unchanged from its last
        // value.
        if (Risposta.Response.Errore)
        {
            rispostaWs = Risposta.Response.ErroreDescrizione + StringTable.Lookup(59783) + Risposta.Response.ErroreComando;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Legge i dati dell'odl
    /// </summary>
    public async Task<bool> FetchOrderItems(
          short Anno,
          string Filiale,
          int Numero,
          short NumeroRiga)
    {
        OrderRequest Parametri = new()
        {
            Societa = SyroTo.Classi.Globale.Societa,
            OdlAnno = Anno,
            OdlFiliale = Filiale,
            OdlNumero = Numero,
            OdlNumeroRiga = NumeroRiga,
            Operatore = SyroTo.Classi.Globale.Operatore
        };

        ProxyRequest Dati = new()
        {
            Token = SyroTo.Classi.Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(Parametri)
        };

        ResponseBody<OrderResponse> Risposta = await ServiceClient.PostAsync<OrderResponse>(fetchOrderItemsUrl, Dati);
        if (!Risposta.Esito)
        {
            rispostaWs = Risposta.Errore;
            return false;
        }

        if (Risposta.Response.Errore)
        {
            rispostaWs = Risposta.Response.ErroreDescrizione + StringTable.Lookup(59448) + Risposta.Response.ErroreComando;
            return false;
        }

        // The item list reference from the reply is stored as is; if the reply carries no list it
        // can be null here despite the empty initial value.
        letturaCodice = Risposta.Response.Dati.Codice;
        letturaItems = Risposta.Response.Dati.OdlDati;

        return true;
    }

    /// <summary>
    /// Controlla i dati dell'odl
    /// </summary>
    public async Task<bool> CheckOrderData(
       int AutoIncrementCodice)
    {
        // Takes the code returned by FetchAutoIncrement as OdlDatiCodice.
        OrderDataRequest Parametri = new()
        {
            Societa = SyroTo.Classi.Globale.Societa,
            OdlDatiCodice = AutoIncrementCodice
        };

        ProxyRequest Dati = new()
        {
            Token = SyroTo.Classi.Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(Parametri)
        };

        ResponseBody<StatusResult> Risposta = await ServiceClient.PostAsync<StatusResult>(checkOrderDataUrl, Dati);
        if (!Risposta.Esito)
        {
            rispostaWs = Risposta.Errore;
            return false;
        }

        if (Risposta.Response.Errore)
        {
            rispostaWs = Risposta.Response.ErroreDescrizione + StringTable.Lookup(59303) + Risposta.Response.ErroreComando;
            return false;
        }

        return true;
    }

    #endregion

    #region Proprietà

    /// <summary>
    /// Holds either the transport error or the backend description plus command; not cleared on
    /// success.
    /// </summary>
    private string rispostaWs = StringTable.Lookup(58190);

    public string RispostaWs
    {
        get
        {
            return rispostaWs;
        }
    }


    /// <summary>
    /// Codice dei dati dell'odl
    /// </summary>
    int letturaCodice = 0;

    /// <summary>
    /// Codice dei dati dell'odl
    /// </summary>
    public int LetturaCodice
    {
        get
        {
            return letturaCodice;
        }
    }


    /// <summary>
    /// Lista degli items dati dell'odl inseriti
    /// </summary>
    List<OdlDato> letturaItems = [];

    /// <summary>
    /// Lista degli items dati dell'odl inseriti
    /// </summary>
    public List<OdlDato> LetturaItems
    {
        get
        {
            return letturaItems;
        }
    }


    /// <summary>
    /// Codice AutoIncrement
    /// </summary>
    int autoIncrementCodice = 0;

    /// <summary>
    /// Codice AutoIncrement
    /// </summary>
    public int AutoIncrementCodice
    {
        get
        {
            return autoIncrementCodice;
        }
    }


    /// <summary>
    /// Numero riga del documento
    /// </summary>
    short autoIncrementNumeroRiga = 0;

    /// <summary>
    /// Numero riga del documento
    /// </summary>
    public short AutoIncrementNumeroRiga
    {
        get
        {
            return autoIncrementNumeroRiga;
        }
    }
    #endregion
}
