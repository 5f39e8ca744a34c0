/*
 * Sends a request that ties a UDM number and an external code to the row given by Codice and
 * NumeroRiga, adding the global company code. It follows the same steps as the row insert: build
 * the request, serialise it into a ProxyRequest with the proxy key, post it, then classify the
 * reply as no usable response, service error or success. Only the error text is kept, in
 * RispostaWs.
 */
using System;
using System.Net.Http;
using System.Linq;
using System.Threading.Tasks;
using SyroTo.Model;
using SyroTo.Classi;
using SyroTo.Classi.Structs;
using System.Runtime.CompilerServices;
using static CyreNia.Magazzino.Mobile.Library.Comuni.Structs;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

internal class UdmLinkClient
{
    string url = StringTable.Lookup(57878);
    string rispostaWs = "";

    /// <summary>
    /// Property names are the JSON names sent to the service.
    /// </summary>
    private struct UdmLinkRequest
    {
        public short Societa { readonly get; set; }
        public int Codice { readonly get; set; }
        public short NumeroRiga { readonly get; set; }
        public int UdmNumero { readonly get; set; }
        public string CodiceEsterno { readonly get; set; }
    }

    private struct UdmLinkResult
    {
        public bool Errore { readonly get; set; }
        public string ErroreDescrizione { readonly get; set; }
        public string ErroreComando { readonly get; set; }
    }

    internal async Task<bool> LinkUdmAsync(int Codice, short NumeroRiga, int UdmNumero, string CodiceEsterno)
    {
        var Request = new UdmLinkRequest()
        {
            Societa = Globale.Societa,
            Codice = Codice,
            NumeroRiga = NumeroRiga,
            UdmNumero = UdmNumero,
            CodiceEsterno = CodiceEsterno,
        };
        var requestBody = new ProxyRequest()
        {
            Token = Globale.ProxyKey,
            Request = Newtonsoft.Json.JsonConvert.SerializeObject(Request)
        };
        var risp = await ServiceClient.PostAsync<UdmLinkResult>(url, requestBody);
        // When Esito is false, Response is not read and the transport error is stored.
        if (risp.Esito == false)
        {
            rispostaWs = risp.Errore;
            return false;
        }
        else if (risp.Response.Errore == true)
        {
            // Description and command are joined by a separator string from the table.
            rispostaWs = risp.Response.ErroreDescrizione + StringTable.Lookup(38510) + risp.Response.ErroreComando;
            return false;
        }
        else
            return true;
    }

    /// <summary>
    /// Holds the error of the last failed call and is not cleared by a later success.
    /// </summary>
    public string RispostaWs { get { return this.rispostaWs; } }
}
