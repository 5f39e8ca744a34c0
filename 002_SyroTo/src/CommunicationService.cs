/// <summary>
/// Sends the company code and a caller-given code to a remote service and keeps either the returned
/// data string or an error message. FetchCommunications builds a small request, serializes it to
/// JSON inside a ProxyRequest with the proxy token, and awaits ServiceClient.PostAsync. It then
/// writes RispostaWs or Comunicazioni, depending on which of three outcomes occurs. Both properties
/// are filled only by that call, so callers should await it before reading them.
/// </summary>
class CommunicationService {
    /// <summary>
    /// Service name handed to ServiceClient.PostAsync. It is read from StringTable once, when the
    /// instance is created.
    /// </summary>
    private string serviceName = StringTable.Lookup(36709);
    /// <summary>
    /// Error text from the latest failed call. A successful call does not clear it, so it can still
    /// hold an older message.
    /// </summary>
    private string rispostaWs = "";
    private string comunicazioni = "";
    /// <summary>
    /// Newtonsoft serializes the public properties Societa and Codice as the JSON keys, so renaming
    /// them changes what the service receives.
    /// </summary>
    private struct CommunicationRequest {
        private short societa;
        private int codice;
        public short Societa {
            readonly get {
                return societa;
            }
            set {
                societa = value;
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

    private struct CommunicationResponse {
        private string dati;
        private bool errore;
        private string erroreDescrizione;
        private string erroreComando;
        public string Dati {
            readonly get {
                return dati;
            }
            set {
                dati = value;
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

    internal async System.Threading.Tasks.Task<bool> FetchCommunications(int code) {
        CommunicationService.CommunicationRequest request;
        ProxyRequest proxyRequest;
        SyroTo.Model.ResponseBody<CommunicationService.CommunicationResponse> response;
        request = new CommunicationService.CommunicationRequest() {
            Societa = SyroTo.Classi.Globale.Societa, 
            Codice = code
        };
        proxyRequest = new ProxyRequest();
        proxyRequest.Token = SyroTo.Classi.Globale.ProxyKey;
        // The request goes out as a JSON string in the Request field, beside the token read from
        // Globale.ProxyKey when the call is made.
        proxyRequest.Request = Newtonsoft.Json.JsonConvert.SerializeObject(request);
        response = await ServiceClient.PostAsync<CommunicationService.CommunicationResponse>(serviceName, proxyRequest);
        // Esito false means the envelope itself reports failure. Its Errore text is kept, and the
        // nested Response is never read.
        if (!response.Esito) {
            rispostaWs = response.Errore;
            return StateCodes.ToIndex(0) != 0;
        }
        else if (response.Response.Errore) {
            // The service answered but flagged an error. Its description and the failing command
            // are joined into one message with a separator string from StringTable.
            rispostaWs = response.Response.ErroreDescrizione + StringTable.Lookup(36794) + response.Response.ErroreComando;
            return StateCodes.ToIndex(0) != 0;
        }
        else {
            // Only this branch updates Comunicazioni. After a failure it still holds the data from
            // the last successful call.
            comunicazioni = response.Response.Dati;
            return StateCodes.ToIndex(1) != 0;
        }
    }

    public string RispostaWs {
        get {
            return rispostaWs;
        }
    }

    public string Comunicazioni {
        get {
            return comunicazioni;
        }
    }
}
