/*
 * Fetches the shipping parameters for the current company and publishes them app-wide in
 * Globale.ParametriSpedizioni. LoadParametriAsync sends only the company code, wrapped in a
 * ProxyRequest with the proxy key, and posts it through ServiceClient.PostAsync. It returns true
 * only when both the call and the service report success. Otherwise it writes a message to
 * RispostaWs and leaves the global parameters unchanged.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library;
using CyreNia.Magazzino.Mobile.Library.Spedizioni.Structs;
using CyreNia.Magazzino.Mobile.Library.Magazzino.Structs;
using System.Net.Http.Json;
using System.Text.Json;


internal class ParametriLoader
{
    /// <summary>
    /// Fixed at construction from the base URL.
    /// </summary>
    private string UrlMetodo = Globale.Url + "TabelleSpedizioni/ParametriSpedizioni";
    private string _RispostaWs = "";
    public string RispostaWs
    {
        get { return _RispostaWs; }
    }

    internal async Task<bool> LoadParametriAsync()
    {
        bool iRetorno = false;

        // The company code is the only filter; the service returns one parameter set, not a list.
        var itm_PL = new SocietaRequest
        {
            Societa = Globale.Societa
        };

        ProxyRequest uniClient = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(itm_PL)
        };
        var itm_Risp = await ServiceClient.PostAsync<ParametriResponse>(UrlMetodo, uniClient);
        // A transport failure takes the message from the call result, while a service error
        // combines its description and command.
        if (itm_Risp.Esito)
        {
            if (itm_Risp.Response.Errore)
            {
                _RispostaWs = $"{itm_Risp.Response.ErroreDescrizione} = {itm_Risp.Response.ErroreComando}";
            }
            else
            {
                // Overwrites the shared global, so every reader of Globale.ParametriSpedizioni
                // sees the new values from here on.
                Globale.ParametriSpedizioni = itm_Risp.Response.Dati;
                iRetorno = true;
            }
        }
        else _RispostaWs = itm_Risp.Errore;
        return iRetorno;
    }


    private struct SocietaRequest
    {
        private short _Societa;
        public short Societa { readonly get => _Societa; set => _Societa = value; }
    }
    /// <summary>
    /// Same error fields as the other loaders' replies, but Dati holds a single Parametri value.
    /// </summary>
    private struct ParametriResponse
    {
        private Parametri _Dati;
        private bool _Errore;
        private string _ErroreDescrizione;
        private string _ErroreComando;
        public Parametri Dati { readonly get => _Dati; set => _Dati = value; }
        public bool Errore { readonly get => _Errore; set => _Errore = value; }
        public string ErroreDescrizione { readonly get => _ErroreDescrizione; set => _ErroreDescrizione = value; }
        public string ErroreComando { readonly get => _ErroreComando; set => _ErroreComando = value; }
    }
}
