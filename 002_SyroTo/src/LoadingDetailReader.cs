/*
 * Posts the current company and warehouse to a web service and keeps the list of
 * ContentCaricoScarico rows it returns. The scope is serialized to JSON inside a ProxyRequest
 * carrying the global proxy token. Call LoadDetailsAsync and check its result before reading
 * LstElementi. On false, RispostaWs holds the error text.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;

internal class LoadingDetailReader
{
    /// <summary>
    /// Resolved from the string table once per instance and passed as the service argument to every
    /// PostAsync call.
    /// </summary>
    private string _servizio = StringTable.Lookup(37501);
    private string _rispostaWs = "";
    /// <summary>
    /// Starts empty so LstElementi is never null before a load; a successful load replaces the list
    /// instead of appending to it.
    /// </summary>
    private System.Collections.Generic.List<SyroTo.DataLayer.CrossDocking.VerificaEntrataTrasporto.LetturaDettaglio.ContentCaricoScarico> _lstElementi = new System.Collections.Generic.List<SyroTo.DataLayer.CrossDocking.VerificaEntrataTrasporto.LetturaDettaglio.ContentCaricoScarico>();

    public LoadingDetailReader() { }
    public string RispostaWs { get { return _rispostaWs; } }
    public System.Collections.Generic.List<SyroTo.DataLayer.CrossDocking.VerificaEntrataTrasporto.LetturaDettaglio.ContentCaricoScarico> LstElementi { get { return _lstElementi; } }

    /// <summary>
    /// Checks two failure levels in order: the transport result (Esito), then the service's own
    /// Errore flag. A failure returns false and leaves the previous list in place.
    /// </summary>
    internal async Task<bool> LoadDetailsAsync()
    {
        CompanyScope scope = new CompanyScope { Societa = Globale.Societa, Magazzino = Globale.MagazzinoCodice };
        ProxyRequest request = new ProxyRequest();
        request.Token = Globale.ProxyKey;
        request.Request = JsonConvert.SerializeObject(scope);

        ResponseBody<DetailLoadResult> response = await ServiceClient.PostAsync<DetailLoadResult>(_servizio, request);
        if (!response.Esito)
        {
            _rispostaWs = response.Errore;
            return false;
        }
        if (response.Response.Errore)
        {
            // Builds the message as description, then a separator from the string table, then the
            // failing command.
            _rispostaWs = string.Concat(response.Response.ErroreDescrizione, StringTable.Lookup(38302), response.Response.ErroreComando);
            return false;
        }
        _lstElementi = response.Response.Dati;
        return true;
    }

    /// <summary>
    /// Serialized as the request body, so its property names become the JSON keys the service
    /// receives.
    /// </summary>
    private struct CompanyScope
    {
        public short Societa { readonly get; set; }
        public string Magazzino { readonly get; set; }
    }

    /// <summary>
    /// Deserialized from the service reply, so its property names must match the reply's fields.
    /// </summary>
    private struct DetailLoadResult
    {
        public System.Collections.Generic.List<SyroTo.DataLayer.CrossDocking.VerificaEntrataTrasporto.LetturaDettaglio.ContentCaricoScarico> Dati { readonly get; set; }
        public bool Errore { readonly get; set; }
        public string ErroreDescrizione { readonly get; set; }
        public string ErroreComando { readonly get; set; }
    }
}
