/*
 * Fetches the warehouse and equipment lists for the current company and operator from
 * v1/MagazziniAttrezzature, along with a flag for whether equipment is enabled. LoadWarehouseAsync
 * posts the serialized request with Globale.ProxyKey. The results stay in this instance and are
 * read through ListaMagazzini, ListaAttrezzature and AttrezzaturaAbilitata after a true result. On
 * failure RispostaWs holds the error text.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using SyroTo.Model.Comune;

class WarehouseLoader
{
    #region "Variabili di classe"

    private string _ProcedureName = "v1/MagazziniAttrezzature";
    private string _MessaggioDiErrore = "";
    /// <summary>
    /// Never assigned, so OperatoreAttrezzatura always returns an empty string.
    /// </summary>
    private string _OperatoreAttrezzatura = "";
    private bool _AttrezzaturaAbilitata = false;
    /// <summary>
    /// Both lists start empty, so the getters return non-null lists before any successful load; a
    /// load replaces them with the service's lists.
    /// </summary>
    private List<CodiceDescrizione> _Magazzini = new List<CodiceDescrizione>();
    private List<CodiceDescrizione> _Attrezzature = new List<CodiceDescrizione>();

    #endregion

    #region "Strutture di supporto"

    /// <summary>
    /// Serialized with default Newtonsoft settings, so Societa and Operatore are the JSON keys
    /// sent.
    /// </summary>
    private struct WarehouseRequest
    {
        public short Societa { get; set; }
        public string Operatore { get; set; }
    }
    private struct WarehouseResponse
    {
        public WarehouseData Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
    private struct WarehouseData
    {
        public bool AttrezzaturaAbilitata { get; set; }
        public List<CodiceDescrizione> ListaMagazzini { get; set; }
        public List<CodiceDescrizione> ListaAttrezzature { get; set; }
    }

    #endregion

    internal async Task<bool> LoadWarehouseAsync()
    {
        bool result = false;
        //
        // Costruisco il Request
        WarehouseRequest objReq = new WarehouseRequest
        {
            Societa = Globale.Societa,
            Operatore = Globale.Operatore
        };
        //
        // Chiamo la WS
        var objRes = await ServiceClient.PostAsync<WarehouseResponse>(_ProcedureName, new ProxyRequest { Token = Globale.ProxyKey, Request = JsonConvert.SerializeObject(objReq) });
        //
        // Leggo i risultati
        if (objRes.Esito)
        {
            // A service-level refusal becomes "X (Y)", from ErroreDescrizione X and ErroreComando
            // Y.
            if (objRes.Response.Errore)
            {
                _MessaggioDiErrore = objRes.Response.ErroreDescrizione + " (" + objRes.Response.ErroreComando + ")";
            }
            else
            {
                // The three values are assigned together only on success. After a failed call they
                // keep their previous content: false and empty lists if no load has succeeded yet.
                _AttrezzaturaAbilitata = objRes.Response.Dati.AttrezzaturaAbilitata;
                _Magazzini = objRes.Response.Dati.ListaMagazzini;
                _Attrezzature = objRes.Response.Dati.ListaAttrezzature;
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
    public bool AttrezzaturaAbilitata { get { return _AttrezzaturaAbilitata; } }
    public string OperatoreAttrezzatura { get { return _OperatoreAttrezzatura; } }
    public List<CodiceDescrizione> ListaMagazzini { get { return _Magazzini; } }
    public List<CodiceDescrizione> ListaAttrezzature { get { return _Attrezzature; } }
}
