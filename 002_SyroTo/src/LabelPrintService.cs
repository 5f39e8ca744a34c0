/// <summary>
/// Asks a remote service to print on a named printer, using a report number and a code along with
/// the company from Globale. PrintLabel serializes the request into a ProxyRequest with the proxy
/// token and awaits ServiceClient.PostAsync. A success returns no data. A failure leaves a message
/// in RispostaWs, built from either the envelope's Errore or the service's description and command.
/// </summary>
class LabelPrintService {
    /// <summary>
    /// Service name for PostAsync, resolved from StringTable once per instance.
    /// </summary>
    private string serviceName = StringTable.Lookup(36604);
    /// <summary>
    /// Written only when a call fails and never cleared, so it can show an error from an earlier
    /// call.
    /// </summary>
    private string rispostaWs = "";
    /// <summary>
    /// The property names Societa, Stampante, Report and Codice become the JSON keys the service
    /// receives.
    /// </summary>
    private struct LabelPrintRequest {
        private short societa;
        private string stampante;
        private int report;
        private int codice;
        public short Societa {
            readonly get {
                return societa;
            }
            set {
                societa = value;
            }
        }

        public string Stampante {
            readonly get {
                return stampante;
            }
            set {
                stampante = value;
            }
        }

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
    }

    private struct LabelPrintResponse {
        private bool errore;
        private string erroreDescrizione;
        private string erroreComando;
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
    /// The arguments are passed through unchecked. The report and code values match in type what
    /// GoodsEntryService exposes as Report and Codice after a successful entry.
    /// </summary>
    internal async System.Threading.Tasks.Task<bool> PrintLabel(string stampante, int report, int code) {
        LabelPrintService.LabelPrintRequest request;
        ProxyRequest proxyRequest;
        SyroTo.Model.ResponseBody<LabelPrintService.LabelPrintResponse> response;
        request = new LabelPrintService.LabelPrintRequest() {
            Societa = SyroTo.Classi.Globale.Societa, 
            Stampante = stampante, 
            Report = report, 
            Codice = code
        };
        proxyRequest = new ProxyRequest();
        proxyRequest.Token = SyroTo.Classi.Globale.ProxyKey;
        proxyRequest.Request = Newtonsoft.Json.JsonConvert.SerializeObject(request);
        response = await ServiceClient.PostAsync<LabelPrintService.LabelPrintResponse>(serviceName, proxyRequest);
        // Envelope-level failure: its own error text is stored, and the nested response is not
        // read.
        if (!response.Esito) {
            rispostaWs = response.Errore;
            return StateCodes.ToIndex(0) != 0;
        }
        else if (response.Response.Errore) {
            // Service-level failure: the description and the failing command are joined with a
            // separator from StringTable.
            rispostaWs = response.Response.ErroreDescrizione + StringTable.Lookup(35948) + response.Response.ErroreComando;
            return StateCodes.ToIndex(0) != 0;
        }
        else {
            // The success branch reads nothing from the reply and leaves rispostaWs as it was.
            return StateCodes.ToIndex(1) != 0;
        }
    }

    public string RispostaWs {
        get {
            return rispostaWs;
        }
    }
}
