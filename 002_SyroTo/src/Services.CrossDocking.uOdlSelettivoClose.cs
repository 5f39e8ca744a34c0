/*
 * Posts a UDM of a selective work order to the selettivo/OdlSelettivoClose endpoint, returning
 * true only when both the call and the reply's Errore flag report no error. CloseUdmAsync combines
 * the session company with the order year, group, number, UDM number and the Udm object. It
 * serializes these into a ProxyRequest with the proxy token and sends it through ServiceClient. On
 * failure, RispostaWs holds the reason.
 */
using System;
using SyroTo.Classi;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.CrossDocking;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

internal class OdlSelettivoCloseService
{
    private struct UdmRequest
    {
        public short Societa { get; set; }
        public short Anno { get; set; }
        public string Gruppo { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// NumeroUdm is a byte, so the UDM number sent can only range from 0 to 255; the Udm object
        /// below it is sent under the JSON key "Udm".
        /// </summary>
        public byte NumeroUdm { get; set; }
        [JsonProperty("Udm")]
        public Udm UdmItem { get; set; }
    }

    private struct CheckResult
    {
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    string _URL = SyroTo.Classi.Globale.Url + "/selettivo/OdlSelettivoClose";
    private string _RispostaWs = "";

    internal async Task<bool> CloseUdmAsync(short pAnno,
                                               string pGruppo,
                                               int pNumero,
                                               byte pNumeroUdm,
                                               Udm pUdm)
    {
        var Param = new UdmRequest
        {
            Societa = Globale.Societa,
            Anno = pAnno,
            Gruppo = pGruppo,
            Numero = pNumero,
            NumeroUdm = pNumeroUdm,
            UdmItem = pUdm
        };

        var Req = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(Param)
        };

        // ConfigureAwait(true) resumes on the captured context, so the code after the await runs
        // where the caller started.
        var Risposta = await ServiceClient.PostAsync<CheckResult>(_URL, Req).ConfigureAwait(true);

        if (!Risposta.Esito)
        {
            this._RispostaWs = Risposta.Errore;
            return false;
        }

        if (Risposta.Response.Errore)
        {
            this._RispostaWs = Risposta.Response.ErroreDescrizione + " - " + Risposta.Response.ErroreComando;
            return false;
        }

        return true;
    }

    public string RispostaWs
    {
        get => this._RispostaWs;
    }
}
