/*
 * Uploads a list of images for the row given by Codice and NumeroRiga, together with the global
 * company code. It builds the request, serialises it into a ProxyRequest with the proxy key, and
 * posts it. The reply is handled in the same three cases as the other clients, and on failure the
 * error text is stored in RispostaWs.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SyroTo.Model;
using SyroTo.Classi;
using SyroTo.Classi.Structs;
using System.Runtime.CompilerServices;
using static CyreNia.Magazzino.Mobile.Library.Comuni.Structs;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

internal class UploadImagesClient
{
    string url = StringTable.Lookup(40595);
    string rispostaWs = "";

    private struct UploadImagesRequest
    {
        public short Societa { readonly get; set; }
        public int Codice { readonly get; set; }
        public short NumeroRiga { readonly get; set; }
        /// <summary>
        /// Newtonsoft writes each byte array as a base64 string, so the JSON grows by about a third
        /// over the raw image size.
        /// </summary>
        public List<byte[]> Immagini { readonly get; set; }
    }

    private struct UploadImagesResult
    {
        public bool Errore { readonly get; set; }
        public string ErroreDescrizione { readonly get; set; }
        public string ErroreComando { readonly get; set; }
    }

    internal async Task<bool> UploadImagesAsync(int Codice, short NumeroRiga, List<byte[]> Immagini)
    {
        var Request = new UploadImagesRequest()
        {
            Societa = Globale.Societa,
            Codice = Codice,
            NumeroRiga = NumeroRiga,
            Immagini = Immagini,
        };
        // The whole list, images included, is serialised into one string in a single request.
        var requestBody = new ProxyRequest()
        {
            Token = Globale.ProxyKey,
            Request = Newtonsoft.Json.JsonConvert.SerializeObject(Request)
        };
        var risp = await ServiceClient.PostAsync<UploadImagesResult>(url, requestBody);
        if (risp.Esito == false)
        {
            rispostaWs = risp.Errore;
            return false;
        }
        else if (risp.Response.Errore == true)
        {
            // Description and command are joined by a separator string from the table.
            rispostaWs = risp.Response.ErroreDescrizione + StringTable.Lookup(57898) + risp.Response.ErroreComando;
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
