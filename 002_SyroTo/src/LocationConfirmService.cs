/// <summary>
/// Sends a warehouse, sector and location to a remote service for confirmation and keeps the
/// returned text or an error message. ConfirmLocation adds the company from Globale, wraps the JSON
/// request in a ProxyRequest with the proxy token, and awaits ServiceClient.PostAsync. A success
/// stores the reply's data in Conferma. Either kind of failure stores a message in RispostaWs. The
/// warehouse here comes from the caller, not from Globale.MagazzinoCodice as in GoodsEntryService.
/// </summary>
class LocationConfirmService {
    /// <summary>
    /// Service name for PostAsync, looked up in StringTable when the instance is created.
    /// </summary>
    private string serviceName = StringTable.Lookup(36422);
    /// <summary>
    /// Last failure message. It is not cleared when a later call succeeds.
    /// </summary>
    private string rispostaWs = "";
    /// <summary>
    /// Data string from the last successful confirmation. It starts empty and keeps its value
    /// across later failures.
    /// </summary>
    private string conferma = "";
    /// <summary>
    /// Newtonsoft writes the four public properties under their own names, and these names are what
    /// the service reads.
    /// </summary>
    private struct LocationConfirmRequest {
        private short societa;
        private string magazzino;
        private string settore;
        private string ubicazione;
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

        public string Settore {
            readonly get {
                return settore;
            }
            set {
                settore = value;
            }
        }

        public string Ubicazione {
            readonly get {
                return ubicazione;
            }
            set {
                ubicazione = value;
            }
        }
    }

    private struct LocationConfirmResponse {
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

    /// <summary>
    /// Every call sends the caller's warehouse, sector and location as given, with no checks for
    /// null or empty strings.
    /// </summary>
    internal async System.Threading.Tasks.Task<bool> ConfirmLocation(string magazzino, string settore, string ubicazione) {
        LocationConfirmService.LocationConfirmRequest request;
        ProxyRequest proxyRequest;
        SyroTo.Model.ResponseBody<LocationConfirmService.LocationConfirmResponse> response;
        request = new LocationConfirmService.LocationConfirmRequest() {
            Societa = SyroTo.Classi.Globale.Societa, 
            Magazzino = magazzino, 
            Settore = settore, 
            Ubicazione = ubicazione
        };
        proxyRequest = new ProxyRequest();
        proxyRequest.Token = SyroTo.Classi.Globale.ProxyKey;
        proxyRequest.Request = Newtonsoft.Json.JsonConvert.SerializeObject(request);
        response = await ServiceClient.PostAsync<LocationConfirmService.LocationConfirmResponse>(serviceName, proxyRequest);
        // When Esito is false, the envelope's error is kept and Conferma is left unchanged.
        if (!response.Esito) {
            rispostaWs = response.Errore;
            return StateCodes.ToIndex(0) != 0;
        }
        else if (response.Response.Errore) {
            // The description and the failing command are combined with a StringTable separator
            // into one line for RispostaWs.
            rispostaWs = response.Response.ErroreDescrizione + StringTable.Lookup(37279) + response.Response.ErroreComando;
            return StateCodes.ToIndex(0) != 0;
        }
        else {
            // Only a reply without errors reaches this point, so Conferma changes only on success.
            conferma = response.Response.Dati;
            return StateCodes.ToIndex(1) != 0;
        }
    }

    public string RispostaWs {
        get {
            return rispostaWs;
        }
    }

    /// <summary>
    /// Read this after ConfirmLocation has returned, and only when it took the success branch.
    /// Otherwise it may hold an earlier reply.
    /// </summary>
    public string Conferma {
        get {
            return conferma;
        }
    }
}
