/*
 * Asks a remote service to check one order and returns true only when both the call and the
 * service report no error. CheckOrderAsync fills a request from the global company and operator
 * plus the caller's order type, year, branch and number. It serializes that request to JSON, wraps
 * it with the proxy token in a ProxyRequest and awaits ServiceClient.PostAsync. Either kind of
 * failure stores a message in RispostaWs and returns false, so callers should read RispostaWs
 * after a false result.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Classi.CrossDocking.Enums;
using SyroTo.Model;

internal class OrderCheckService
{
    /// <summary>
    /// Body of the check request; Newtonsoft serializes the public properties, so these property
    /// names become the JSON keys the endpoint receives.
    /// </summary>
    private struct OrderRequest
    {
        private short _Societa;
        private TipoOrdine _TipoOrdine;
        private short _OdlAnno;
        private string _OdlFiliale;
        private int _OdlNumero;
        private string _Operatore;
        public short Societa { get => _Societa; set => _Societa = value; }
        public TipoOrdine TipoOrdine { get => _TipoOrdine; set => _TipoOrdine = value; }
        public short OdlAnno { get => _OdlAnno; set => _OdlAnno = value; }
        public string OdlFiliale { get => _OdlFiliale; set => _OdlFiliale = value; }
        public int OdlNumero { get => _OdlNumero; set => _OdlNumero = value; }
        public string Operatore { get => _Operatore; set => _Operatore = value; }
    }

    /// <summary>
    /// Service reply payload: Errore marks a failure detected by the service itself, with
    /// ErroreDescrizione and ErroreComando describing it.
    /// </summary>
    private struct OrderResult
    {
        private bool _Errore;
        private string _ErroreDescrizione;
        private string _ErroreComando;
        public bool Errore { get => _Errore; set => _Errore = value; }
        public string ErroreDescrizione { get => _ErroreDescrizione; set => _ErroreDescrizione = value; }
        public string ErroreComando { get => _ErroreComando; set => _ErroreComando = value; }
    }

    internal async Task<bool> CheckOrderAsync(TipoOrdine _TipoOrdine, short odlAnno, string odlFiliale, int odlNumero)
    {
        OrderRequest _UscitaBody = new OrderRequest
        {
            Societa = Globale.Societa,
            TipoOrdine = _TipoOrdine,
            OdlAnno = odlAnno,
            OdlFiliale = odlFiliale,
            OdlNumero = odlNumero,
            Operatore = Globale.Operatore
        };
        
        //In Request andrà il JSON agli endpoint di chiamata
        ProxyRequest request = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(_UscitaBody)
        };

        // Esito reports whether the post itself succeeded, while Response holds the deserialized
        // payload, so Esito is checked before Response is trusted.
        ResponseBody<OrderResult> response = await ServiceClient.PostAsync<OrderResult>(_CrossDockingScansioneCarriolaUscitaEndpoint, request);

        //La chiamata non è andata a buon fine
        if (response.Esito == false)
        {
            _CrossDockingScansioneCarriolaUscitaRispostaWs = response.Errore;
            return false;
        }

        //Errore WS
        if (response.Response.Errore == true)
        {
            // The message joins the service's description, a separator text taken from the string
            // table, and the failing command.
            _CrossDockingScansioneCarriolaUscitaRispostaWs = $"{response.Response.ErroreDescrizione}{StringTable.Lookup(37523)}{response.Response.ErroreComando}";
            return false;
        }

        return true;
    }

    /// <summary>
    /// The endpoint address is looked up once, when the instance is created.
    /// </summary>
    private string _CrossDockingScansioneCarriolaUscitaEndpoint = StringTable.Lookup(40102);
    private string _CrossDockingScansioneCarriolaUscitaRispostaWs = "";

    /// <summary>
    /// Holds the text of the most recent failure.
    /// </summary>
    public string RispostaWs => _CrossDockingScansioneCarriolaUscitaRispostaWs;
}
