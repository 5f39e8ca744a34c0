/*
 * Fetches the cross-docking parameter set for the current company from a remote service and keeps
 * it on the instance. LoadParametersAsync sends only Globale.Societa in a JSON body, wraps it with
 * the proxy token in a ProxyRequest and awaits the post. Only when both the transport outcome and
 * the service's own error flag are clean does it copy the returned Dati into Parametri and return
 * true. Until such a call succeeds, Parametri is the default struct, with null strings and the
 * enum at its zero value. After a failure, RispostaWs explains the cause and Parametri keeps
 * whatever it held before.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Classi.CrossDocking.Enums;
using SyroTo.Model;

internal class ParametersLoader
{
    /// <summary>
    /// Public so callers can read it through Parametri; on deserialization the JSON keys match the
    /// property names, such as CausaleEntrata, not the differently ordered field names like
    /// _EntrataCausale.
    /// </summary>
    public struct CrossDockingParameters
    {
        private string _TipoBarcodeUdm;
        private string _EntrataCausale;
        private string _TrasferimentoCausale;
        private string _ComposizioneCausale;
        private string _UscitaCausale;
        private string _DepositoTipo;
        private string _DaEsternoTipoUdm;
        private string _HandlingContainerTipoUdm;
        private string _HandlingUldTipoUdm;
        /// <summary>
        /// Enum value carried alongside the string settings.
        /// </summary>
        private CalcoloResiduo _CalcoloResiduoElemento;

        public string TipoBarcodeUdm { get => _TipoBarcodeUdm; set => _TipoBarcodeUdm = value; }
        public string CausaleEntrata { get => _EntrataCausale; set => _EntrataCausale = value; }
        public string CausaleTrasferimento { get => _TrasferimentoCausale; set => _TrasferimentoCausale = value; }
        public string CausaleComposizione { get => _ComposizioneCausale; set => _ComposizioneCausale = value; }
        public string CausaleUscita { get => _UscitaCausale; set => _UscitaCausale = value; }
        public string TipoDeposito { get => _DepositoTipo; set => _DepositoTipo = value; }
        public string DaEsternoTipoUdm { get => _DaEsternoTipoUdm; set => _DaEsternoTipoUdm = value; }
        public string HandlingContainerTipoUdm { get => _HandlingContainerTipoUdm; set => _HandlingContainerTipoUdm = value; }
        public string HandlingUldTipoUdm { get => _HandlingUldTipoUdm; set => _HandlingUldTipoUdm = value; }
        public CalcoloResiduo CalcoloResiduoElemento { get => _CalcoloResiduoElemento; set => _CalcoloResiduoElemento = value; }
    }

    /// <summary>
    /// The request body carries nothing but the company code.
    /// </summary>
    private struct CompanyRequest
    {
        private short _Societa;
        public short Societa { get => _Societa; set => _Societa = value; }
    }

    /// <summary>
    /// Reply payload: the parameters arrive nested under Dati next to the service error fields.
    /// </summary>
    private struct ParametersResult
    {
        private CrossDockingParameters _Dati;
        private bool _Errore;
        private string _ErroreDescrizione;
        private string _ErroreComando;

        public CrossDockingParameters Dati { get => _Dati; set => _Dati = value; }
        public bool Errore { get => _Errore; set => _Errore = value; }
        public string ErroreDescrizione { get => _ErroreDescrizione; set => _ErroreDescrizione = value; }
        public string ErroreComando { get => _ErroreComando; set => _ErroreComando = value; }
    }

    internal async Task<bool> LoadParametersAsync()
    {
        CompanyRequest _ParametriBody = new CompanyRequest
        {
            Societa = Globale.Societa,
        };

        //In Request andrà il JSON agli endpoint di chiamata
        ProxyRequest request = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(_ParametriBody)
        };

        // The transport outcome (Esito) is tested first, and only then the payload's own Errore
        // flag.
        ResponseBody<ParametersResult> response = await ServiceClient.PostAsync<ParametersResult>(_CrossDockingParametriEndpoint, request);

        //La chiamata non è andata a buon fine
        if (response.Esito == false)
        {
            _CrossDockingParametriRispostaWs = response.Errore;
            return false;
        }

        //Errore WS
        if (response.Response.Errore == true)
        {
            // Same message layout as the other services: description, a separator from the string
            // table, then the command.
            _CrossDockingParametriRispostaWs = $"{response.Response.ErroreDescrizione}{StringTable.Lookup(40297)}{response.Response.ErroreComando}";
            return false;
        }

        // Assigning a struct copies the whole parameter set, so later changes to the response do
        // not reach Parametri.
        _Parametri = response.Response.Dati;
        return true;
    }

    private string _CrossDockingParametriEndpoint = StringTable.Lookup(38994);
    private string _CrossDockingParametriRispostaWs = "";

    public string RispostaWs => _CrossDockingParametriRispostaWs;
    /// <summary>
    /// Returns a copy of the stored struct, so changing the copy does not change the cached
    /// parameters.
    /// </summary>
    public CrossDockingParameters Parametri => _Parametri;

    private CrossDockingParameters _Parametri;
}
