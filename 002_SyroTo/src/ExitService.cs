/// <summary>
/// Sends a list of exit documents for the current company to a web service. SendExitRequestAsync
/// wraps the documents and the global company code in an ExitRequest, serializes it to JSON inside
/// a ProxyRequest that carries the proxy token, and posts it through ServiceClient.PostAsync.
/// Errors are handled at two levels, as for the article lookup: a failed call or a service-reported
/// error stores a message in RispostaWs and returns false. Success returns true and brings back no
/// data. RispostaWs is never reset, so it keeps the last failure message after later successes.
/// </summary>
internal class ExitService
{
    /// <summary>
    /// Endpoint path passed to ServiceClient.PostAsync; it is looked up once per instance.
    /// </summary>
    private string WsPath = StringTable.Lookup(37427);
    private string rispostaWs = "";

    public string RispostaWs {
        get { return rispostaWs; }
    }

    /// <summary>
    /// Sends every item in exitItems exactly as given. Nothing here filters on Selezionato, so
    /// unselected documents are sent as well.
    /// </summary>
    internal async System.Threading.Tasks.Task<bool> SendExitRequestAsync(
        System.Collections.Generic.List<ExitDocument> exitItems
    ) {
        ExitRequest request = new ExitRequest() {
            Societa = SyroTo.Classi.Globale.Societa,
            RichiestaDiUscita = exitItems
        };

        // The request is serialized before the await, so changes made to exitItems afterwards do
        // not affect what is sent.
        var reqItem = new ProxyRequest()
        {
            Token = SyroTo.Classi.Globale.ProxyKey,
            Request = Newtonsoft.Json.JsonConvert.SerializeObject(request)
        };

        SyroTo.Model.ResponseBody<ExitResponse> responseBody =
            await ServiceClient.PostAsync<ExitResponse>(WsPath, reqItem);

        // Esito false means the call itself failed, and Response is then left unread.
        if (!responseBody.Esito) {
            rispostaWs = responseBody.Errore;
            return false;
        }

        // The message joins ErroreDescrizione, the StringTable text and ErroreComando, in that
        // order.
        if (responseBody.Response.Errore) {
            rispostaWs = responseBody.Response.ErroreDescrizione + StringTable.Lookup(39041) +
                         responseBody.Response.ErroreComando;
            return false;
        }

        // A successful exit request returns nothing beyond the cleared error flag, so the caller
        // only learns that the call succeeded.
        return true;
    }

    /// <summary>
    /// Its public properties become the JSON keys Societa and RichiestaDiUscita, and the second
    /// carries the whole document list.
    /// </summary>
    private struct ExitRequest
    {
        private short societa;
        private System.Collections.Generic.List<ExitDocument> richiestaDiUscita;

        public short Societa {
            readonly get { return societa; }
            set { societa = value; }
        }

        public System.Collections.Generic.List<ExitDocument> RichiestaDiUscita {
            readonly get { return richiestaDiUscita; }
            set { richiestaDiUscita = value; }
        }
    }

    /// <summary>
    /// Holds only error fields, so a successful response has nothing to read apart from Errore
    /// being false.
    /// </summary>
    private struct ExitResponse
    {
        private bool errore;
        private string erroreDescrizione;
        private string erroreComando;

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
    /// ExitDocument is a struct, so an item taken from a list is a copy, and changing it does not
    /// update the list entry. Its public properties and the PrinterReports field all become part of
    /// the serialized request.
    /// </summary>
    public struct ExitDocument
    {
        private short anno;
        private string filiale;
        private int numero;
        private string causale;
        private int cliente;
        private string clienteRagioneSociale;
        private string documentoCliente;
        private string riferimento;
        private string riferimenti;
        private string destinatario;
        private string destinazione;
        private int numeroSegnacolli;
        private int vettoreMagazzino;
        private int vettoreRitiriConsegne;
        private bool selezionato;

        /// <summary>
        /// This public field is serialized under the key "p" instead of its own name. Each entry
        /// pairs a string with a ReportStampante.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("p")]
        public System.Collections.Generic.List<System.Tuple<string, CyreNia.Magazzino.Mobile.Library.Magazzino.Structs.ReportStampante>> PrinterReports;

        public short Anno {
            readonly get { return anno; }
            set { anno = value; }
        }

        public string Filiale {
            readonly get { return filiale; }
            set { filiale = value; }
        }

        public int Numero {
            readonly get { return numero; }
            set { numero = value; }
        }

        public string Causale {
            readonly get { return causale; }
            set { causale = value; }
        }

        public int Cliente {
            readonly get { return cliente; }
            set { cliente = value; }
        }

        public string ClienteRagioneSociale {
            readonly get { return clienteRagioneSociale; }
            set { clienteRagioneSociale = value; }
        }

        public string DocumentoCliente {
            readonly get { return documentoCliente; }
            set { documentoCliente = value; }
        }

        public string Riferimento {
            readonly get { return riferimento; }
            set { riferimento = value; }
        }

        public string Riferimenti {
            readonly get { return riferimenti; }
            set { riferimenti = value; }
        }

        public string Destinatario {
            readonly get { return destinatario; }
            set { destinatario = value; }
        }

        public string Destinazione {
            readonly get { return destinazione; }
            set { destinazione = value; }
        }

        public int NumeroSegnacolli {
            readonly get { return numeroSegnacolli; }
            set { numeroSegnacolli = value; }
        }

        public int VettoreMagazzino {
            readonly get { return vettoreMagazzino; }
            set { vettoreMagazzino = value; }
        }

        public int VettoreRitiriConsegne {
            readonly get { return vettoreRitiriConsegne; }
            set { vettoreRitiriConsegne = value; }
        }

        /// <summary>
        /// As a public property, Selezionato is serialized together with the document data.
        /// </summary>
        public bool Selezionato {
            readonly get { return selezionato; }
            set { selezionato = value; }
        }
    }
}
