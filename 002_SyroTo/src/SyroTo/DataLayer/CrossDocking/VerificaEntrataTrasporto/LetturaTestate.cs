/*
 * Loads ContentTestata records for the current company and warehouse from a web service into
 * Testate. The call follows the same pattern as the detail loader: it serializes the scope to
 * JSON, wraps it in a ProxyRequest with the global proxy token, and posts it through
 * ServiceClient. It then checks the result at two levels. Callers must await LoadHeadersAsync and
 * get true before Testate reflects the service. On false, RispostaWs explains the failure and
 * Testate keeps whatever it held before.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;

namespace SyroTo.DataLayer.CrossDocking.VerificaEntrataTrasporto
{
    public class LetturaTestate
    {
        /// <summary>
        /// Service identifier from the string table, fixed per instance and reused on every
        /// LoadHeadersAsync call.
        /// </summary>
        private string _servizio = StringTable.Lookup(38358);
        private string _rispostaWs = "";
        /// <summary>
        /// Initialized empty so Testate is non-null before the first load. Each successful load
        /// swaps in the reply's list wholesale.
        /// </summary>
        private System.Collections.Generic.List<LetturaTestate.ContentTestata> _testate = new System.Collections.Generic.List<LetturaTestate.ContentTestata>();

        public LetturaTestate() { }
        public string RispostaWs { get { return _rispostaWs; } }
        public System.Collections.Generic.List<LetturaTestate.ContentTestata> Testate { get { return _testate; } }

        /// <summary>
        /// Returns false either when the transport call fails or when the service reports an
        /// application error. True means Testate was replaced with the reply's list.
        /// </summary>
        internal async Task<bool> LoadHeadersAsync()
        {
            CompanyWarehouseScope scope = new CompanyWarehouseScope { Societa = Globale.Societa, Magazzino = Globale.MagazzinoCodice };
            ProxyRequest request = new ProxyRequest();
            request.Token = Globale.ProxyKey;
            request.Request = JsonConvert.SerializeObject(scope);

            ResponseBody<HeaderLoadResult> response = await ServiceClient.PostAsync<HeaderLoadResult>(_servizio, request);
            // Esito false means the call itself failed. The reply body is not inspected, and only
            // the transport error text is kept.
            if (!response.Esito)
            {
                _rispostaWs = response.Errore;
                return false;
            }
            // The call succeeded but the service flagged an error in its payload.
            if (response.Response.Errore)
            {
                // The message joins the error description, a separator from the string table, and
                // the command that failed.
                _rispostaWs = string.Concat(response.Response.ErroreDescrizione, StringTable.Lookup(38068), response.Response.ErroreComando);
                return false;
            }
            _testate = response.Response.Testate;
            return true;
        }

        /// <summary>
        /// Serialized into the request JSON, so the property names are the keys the service
        /// expects.
        /// </summary>
        private struct CompanyWarehouseScope
        {
            public short Societa { readonly get; set; }
            public string Magazzino { readonly get; set; }
        }

        /// <summary>
        /// Deserialized from the reply JSON; its properties must match the service's field names to
        /// be filled.
        /// </summary>
        private struct HeaderLoadResult
        {
            public System.Collections.Generic.List<LetturaTestate.ContentTestata> Testate { readonly get; set; }
            public bool Errore { readonly get; set; }
            public string ErroreDescrizione { readonly get; set; }
            public string ErroreComando { readonly get; set; }
        }

        /// <summary>
        /// One record per entry in the service reply, filled by JSON deserialization. Its property
        /// names must match the reply's fields, and fields missing from the reply keep their
        /// default values.
        /// </summary>
        public struct ContentTestata
        {
            public short Anno { readonly get; set; }
            public string Filiale { readonly get; set; }
            public int Numero { readonly get; set; }
            public string ProvenienzaTipo { readonly get; set; }
            public short ProvenienzaAnno { readonly get; set; }
            public string ProvenienzaFiliale { readonly get; set; }
            public int ProvenienzaNumero { readonly get; set; }
            public string CausaleCodice { readonly get; set; }
            public string CausaleDescrizione { readonly get; set; }
            public string Descrizione { readonly get; set; }
            public System.DateTime Data { readonly get; set; }
            public int CorrispondenteCodice { readonly get; set; }
            public string CorrispondenteRagioneSociale { readonly get; set; }
            public string AssegnatoOperatore1 { readonly get; set; }
            public string MotriceNumeroInterno { readonly get; set; }
            public string MotriceTarga { readonly get; set; }
            public string RimorchioNumeroInterno { readonly get; set; }
            public string RimorchioTarga { readonly get; set; }
            public int VettoreCodice { readonly get; set; }
            public string VettoreRagioneSociale { readonly get; set; }
            public string AutistaSede { readonly get; set; }
            public int AutistaCodice { readonly get; set; }
            public string Autista { readonly get; set; }
        }
    }
}
