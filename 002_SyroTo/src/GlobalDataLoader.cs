/*
 * Fetches the company-wide reference data from the v1/DatiGlobali service and publishes it into
 * the shared Globale state. LoadGlobalDataAsync builds a request from Globale.Societa, serializes
 * it to a JSON string inside a ProxyRequest carrying Globale.ProxyKey, and posts it. On success
 * the four lists are copied into Globale; otherwise the error text is kept for RispostaWs, which
 * callers read after a false result.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.Base.Structs;
using SyroTo.Classi.Structs;

class GlobalDataLoader
{
    #region "Variabili di classe"

    private string _ProcedureName = "v1/DatiGlobali";
    private string _MessaggioDiErrore = "";

    #endregion

    #region "Strutture di supporto"

    /// <summary>
    /// Serialized with default Newtonsoft settings, so the property name Societa is the JSON key
    /// sent.
    /// </summary>
    private struct GlobalDataRequest
    {
        public short Societa { get; set; }
    }

    private struct GlobalDataResponse
    {
        public GlobalData Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    private struct GlobalData
    {
        public List<Report> Reports { get; set; }
        public List<Settore> Settori { get; set; }
        public List<Ubicazione> Ubicazioni { get; set; }
        public List<TipoCodiceDescrizione> Codici { get; set; }
    }

    #endregion

    internal async Task<bool> LoadGlobalDataAsync()
    {

        bool result = false;

        // Costruisco il Request
        GlobalDataRequest objReq = new GlobalDataRequest
        {
            Societa = Globale.Societa
        };
        //
        // Chiamo la Ws
        var objRes = await ServiceClient.PostAsync<GlobalDataResponse>(_ProcedureName, new ProxyRequest { Token = Globale.ProxyKey, Request = JsonConvert.SerializeObject(objReq) });
        //
        // Leggo i risultati
        if (objRes.Esito)
        {
            // The call got through, but the service can still refuse it; its description and
            // command are joined as "X (Y)" for ErroreDescrizione X and ErroreComando Y.
            if (objRes.Response.Errore)
            {
                _MessaggioDiErrore = objRes.Response.ErroreDescrizione + " (" + objRes.Response.ErroreComando + ")";
            }
            else
            {
                // Each global list is replaced by the service's list, not merged with what Globale
                // held before.
                Globale.Codifiche = objRes.Response.Dati.Codici;
                Globale.Settori = objRes.Response.Dati.Settori;
                Globale.Ubicazioni = objRes.Response.Dati.Ubicazioni;
                Globale.Reports = objRes.Response.Dati.Reports;
                result = true;
            }
        }
        else
        {
            _MessaggioDiErrore = objRes.Errore;
        }
        //
        return result;
    }

    public string RispostaWs { get { return _MessaggioDiErrore; } }
}
