/// <summary>
/// Posts a goods entry to a remote service and keeps the outcome for the caller. SubmitEntry fills
/// an eighteen-field request from its twelve arguments plus six session values read from Globale,
/// then serializes it to JSON inside a ProxyRequest with the proxy token. It awaits
/// ServiceClient.PostAsync and checks two levels of error: the envelope's Esito flag and the
/// service's own Errore flag. On success it stores Report, Codice and Termina. On either failure it
/// stores only RispostaWs. Report and Codice have the same types and names as the report and code
/// arguments of LabelPrintService.PrintLabel in this document.
/// </summary>
class GoodsEntryService {
    /// <summary>
    /// Service name for PostAsync, looked up in StringTable once per instance.
    /// </summary>
    private string serviceName = StringTable.Lookup(35523);
    /// <summary>
    /// Last error message. It is written only by the two failure branches and is never reset on
    /// success.
    /// </summary>
    private string rispostaWs = "";
    /// <summary>
    /// Report, codice and termina are copied from a successful response and otherwise keep their
    /// previous values, which are zero and false on a new instance.
    /// </summary>
    private int report;
    private int codice;
    private bool termina;
    /// <summary>
    /// Request payload. Newtonsoft writes each public property under its own name, so the property
    /// names form the contract with the service.
    /// </summary>
    private struct GoodsEntryRequest {
        private short societa;
        private string magazzino;
        private string utente;
        private string operatore;
        private string operatoreStampante;
        private string attrezzaturaCodice;
        private string causale;
        private int cliente;
        private string articolo;
        private string lotto;
        private string lottoProduttore;
        /// <summary>
        /// Newtonsoft writes this with its default date settings, so the Kind of the passed value
        /// decides whether a zone marker is emitted.
        /// </summary>
        private System.DateTime dataScadenza;
        private CyreNia.Magazzino.Mobile.Library.Comuni.Structs.AnnoFilialeNumero ordineDiLavoroEntrata;
        private string tipologiaContenitore;
        private string codiceEsterno;
        private string codiceGenerico;
        private string settore;
        private string puntoEntrataUscita;
        public short Societa {
            readonly get {
                return societa;
            }
            set {
                societa = value;
            }
        }

        public string Magazzino {
            readonly get {
                return magazzino;
            }
            set {
                magazzino = value;
            }
        }

        public string Utente {
            readonly get {
                return utente;
            }
            set {
                utente = value;
            }
        }

        public string Operatore {
            readonly get {
                return operatore;
            }
            set {
                operatore = value;
            }
        }

        public string OperatoreStampante {
            readonly get {
                return operatoreStampante;
            }
            set {
                operatoreStampante = value;
            }
        }

        public string AttrezzaturaCodice {
            readonly get {
                return attrezzaturaCodice;
            }
            set {
                attrezzaturaCodice = value;
            }
        }

        public string Causale {
            readonly get {
                return causale;
            }
            set {
                causale = value;
            }
        }

        public int Cliente {
            readonly get {
                return cliente;
            }
            set {
                cliente = value;
            }
        }

        public string Articolo {
            readonly get {
                return articolo;
            }
            set {
                articolo = value;
            }
        }

        public string Lotto {
            readonly get {
                return lotto;
            }
            set {
                lotto = value;
            }
        }

        public string LottoProduttore {
            readonly get {
                return lottoProduttore;
            }
            set {
                lottoProduttore = value;
            }
        }

        public System.DateTime DataScadenza {
            readonly get {
                return dataScadenza;
            }
            set {
                dataScadenza = value;
            }
        }

        public CyreNia.Magazzino.Mobile.Library.Comuni.Structs.AnnoFilialeNumero OrdineDiLavoroEntrata {
            readonly get {
                return ordineDiLavoroEntrata;
            }
            set {
                ordineDiLavoroEntrata = value;
            }
        }

        public string TipologiaContenitore {
            readonly get {
                return tipologiaContenitore;
            }
            set {
                tipologiaContenitore = value;
            }
        }

        public string CodiceEsterno {
            readonly get {
                return codiceEsterno;
            }
            set {
                codiceEsterno = value;
            }
        }

        public string CodiceGenerico {
            readonly get {
                return codiceGenerico;
            }
            set {
                codiceGenerico = value;
            }
        }

        public string Settore {
            readonly get {
                return settore;
            }
            set {
                settore = value;
            }
        }

        public string PuntoEntrataUscita {
            readonly get {
                return puntoEntrataUscita;
            }
            set {
                puntoEntrataUscita = value;
            }
        }
    }

    /// <summary>
    /// Reply shape that PostAsync deserializes into. Members the service omits keep their default
    /// values, for example false for Termina and Errore.
    /// </summary>
    private struct GoodsEntryResponse {
        private int report;
        private int codice;
        private bool termina;
        private bool errore;
        private string erroreDescrizione;
        private string erroreComando;
        public int Report {
            readonly get {
                return report;
            }
            set {
                report = value;
            }
        }

        public int Codice {
            readonly get {
                return codice;
            }
            set {
                codice = value;
            }
        }

        public bool Termina {
            readonly get {
                return termina;
            }
            set {
                termina = value;
            }
        }

        public bool Errore {
            readonly get {
                return errore;
            }
            set {
                errore = value;
            }
        }

        public string ErroreDescrizione {
            readonly get {
                return erroreDescrizione;
            }
            set {
                erroreDescrizione = value;
            }
        }

        public string ErroreComando {
            readonly get {
                return erroreComando;
            }
            set {
                erroreComando = value;
            }
        }
    }

    /// <summary>
    /// Arguments are copied into the request exactly as given. Null or empty strings are not
    /// checked here and are sent as they are. The Globale values are read at call time, so changes
    /// made to Globale between calls show up in the next request.
    /// </summary>
    internal async System.Threading.Tasks.Task<bool> SubmitEntry(string causale, int cliente, string articolo, string lotto, string lottoProduttore, System.DateTime dataScadenza, CyreNia.Magazzino.Mobile.Library.Comuni.Structs.AnnoFilialeNumero ordineDiLavoroEntrata, string tipologiaContenitore, string codiceEsterno, string codiceGenerico, string settore, string puntoEntrataUscita) {
        GoodsEntryService.GoodsEntryRequest request;
        ProxyRequest proxyRequest;
        SyroTo.Model.ResponseBody<GoodsEntryService.GoodsEntryResponse> response;
        // The first six properties come from Globale: company, warehouse code, user, operator,
        // printer operator and equipment code. The rest mirror the method's arguments one to one.
        request = new GoodsEntryService.GoodsEntryRequest() {
            Societa = SyroTo.Classi.Globale.Societa, 
            Magazzino = SyroTo.Classi.Globale.MagazzinoCodice, 
            Utente = SyroTo.Classi.Globale.Utente, 
            Operatore = SyroTo.Classi.Globale.Operatore, 
            OperatoreStampante = SyroTo.Classi.Globale.OperatoreStampante, 
            AttrezzaturaCodice = SyroTo.Classi.Globale.AttrezzaturaCodice, 
            Causale = causale, 
            Cliente = cliente, 
            Articolo = articolo, 
            Lotto = lotto, 
            LottoProduttore = lottoProduttore, 
            DataScadenza = dataScadenza, 
            OrdineDiLavoroEntrata = ordineDiLavoroEntrata, 
            TipologiaContenitore = tipologiaContenitore, 
            CodiceEsterno = codiceEsterno, 
            CodiceGenerico = codiceGenerico, 
            Settore = settore, 
            PuntoEntrataUscita = puntoEntrataUscita
        };
        proxyRequest = new ProxyRequest();
        // The token and the serialized request travel together in ProxyRequest. The
        // service-specific data is a JSON string, not a nested object.
        proxyRequest.Token = SyroTo.Classi.Globale.ProxyKey;
        proxyRequest.Request = Newtonsoft.Json.JsonConvert.SerializeObject(request);
        // The awaited response wraps the typed GoodsEntryResponse. Response is read only after
        // Esito has been checked.
        response = await ServiceClient.PostAsync<GoodsEntryService.GoodsEntryResponse>(serviceName, proxyRequest);
        // A failed envelope leaves report, codice and termina untouched, so readers may see values
        // from an earlier successful entry.
        if (!response.Esito) {
            rispostaWs = response.Errore;
            return StateCodes.ToIndex(0) != 0;
        }
        else if (response.Response.Errore) {
            // The description and the failing command are joined with a StringTable separator into
            // the single text exposed by RispostaWs.
            rispostaWs = response.Response.ErroreDescrizione + StringTable.Lookup(35342) + response.Response.ErroreComando;
            return StateCodes.ToIndex(0) != 0;
        }
        else {
            // All three result fields are set together here, so after a success they always
            // describe the same reply.
            report = response.Response.Report;
            this.codice = response.Response.Codice;
            this.termina = response.Response.Termina;
            return StateCodes.ToIndex(1) != 0;
        }
    }

    /// <summary>
    /// Read this only after SubmitEntry has returned. It reflects the last failure, not necessarily
    /// the last call.
    /// </summary>
    public string RispostaWs {
        get {
            return rispostaWs;
        }
    }

    /// <summary>
    /// Report number from the last successful entry.
    /// </summary>
    public int Report {
        get {
            return report;
        }
    }

    /// <summary>
    /// Code from the last successful entry. It is of the same type as the code argument of
    /// LabelPrintService.PrintLabel.
    /// </summary>
    public int Codice {
        get {
            return this.codice;
        }
    }

    /// <summary>
    /// Termina flag from the last successful entry, or false if no entry has succeeded on this
    /// instance.
    /// </summary>
    public bool Termina {
        get {
            return this.termina;
        }
    }
}
