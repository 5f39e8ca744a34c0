/*
 * Searches a remote service for correspondents of the current company whose company name contains
 * a given text. LoadCorrispondentiAsync builds a filter, serializes it to JSON inside a
 * ProxyRequest carrying the proxy key, and posts it through ServiceClient.PostAsync. A failed call
 * or a service-reported error writes a message to RispostaWs and returns false. A good reply
 * replaces LstCorrispondenti and returns true, so callers check the result before reading either
 * property.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;

internal class CorrispondentiLoader
{       
    /// <summary>
    /// Built once when the object is created, so a later change to Globale.Url does not affect an
    /// existing loader.
    /// </summary>
    private string UrlMetodo = Globale.Url + "Banche/ElencoBanche";        
    /// <summary>
    /// Never cleared, so after an earlier failure the old message remains even when a later call
    /// succeeds; read it only after a false result.
    /// </summary>
    private string _RispostaWs = "";
    public string RispostaWs
    {
        get { return _RispostaWs; }
    }
    /// <summary>
    /// Starts empty and is replaced only on success, so a failed call leaves the previous results
    /// in place.
    /// </summary>
    private List<Corrispondente> _LstCorrispondenti = new List<Corrispondente>();
    public List<Corrispondente> LstCorrispondenti
    {
        get { return _LstCorrispondenti; }
    }

    internal async Task<bool> LoadCorrispondentiAsync(string RagiSoci)
    {
        bool iRetorno = false;

        // Wrapping the text in percent signs asks for a match anywhere in the name, e.g. "Rossi"
        // becomes "%Rossi%"; a null argument yields "%%".
        var itm_PL = new SocietaFilter
        {
            Societa = Globale.Societa,
            RagioneSocialeLike = "%" + RagiSoci + "%"
        };

        ProxyRequest uniClient = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(itm_PL)
        };
        var itm_Risp = await ServiceClient.PostAsync<CorrispondentiResponse>(UrlMetodo, uniClient);
        // Esito reports whether the call itself worked, while Response.Errore reports an error
        // raised by the service.
        if (itm_Risp.Esito)
        {
            if (itm_Risp.Response.Errore)
            {
                // Message has the form "description = command".
                _RispostaWs = $"{itm_Risp.Response.ErroreDescrizione} = {itm_Risp.Response.ErroreComando}";
            }
            else
            {
                _LstCorrispondenti = itm_Risp.Response.Dati;
                iRetorno = true;
            }
        }
        else _RispostaWs = itm_Risp.Errore;
        return iRetorno;
    }


    /// <summary>
    /// Its property names become the JSON keys of the request.
    /// </summary>
    private struct SocietaFilter
    {
        private short _Societa;
        public short Societa { readonly get => _Societa; set => _Societa = value; }

        private string _RagioneSocialeLike;
        public string RagioneSocialeLike { readonly get => _RagioneSocialeLike; set => _RagioneSocialeLike = value; }
    }
    private struct CorrispondentiResponse
    {
        private List<Corrispondente> _Dati;
        private bool _Errore;
        private string _ErroreDescrizione;
        private string _ErroreComando;
        public List<Corrispondente> Dati { readonly get => _Dati; set => _Dati = value; }
        public bool Errore { readonly get => _Errore; set => _Errore = value; }
        public string ErroreDescrizione { readonly get => _ErroreDescrizione; set => _ErroreDescrizione = value; }
        public string ErroreComando { readonly get => _ErroreComando; set => _ErroreComando = value; }
    }

    /// <summary>
    /// Shape of each returned correspondent, exposed publicly through LstCorrispondenti.
    /// </summary>
    public struct Corrispondente
    {
        // Properties
        public int Codice { readonly get; set; }
        public string RagioneSociale { readonly get; set; }
        public string Indirizzo { readonly get; set; }
        public string Cap { readonly get; set; }
        public string Localita { readonly get; set; }
        public string Provincia { readonly get; set; }
        public string Nazione { readonly get; set; }
        public string Attivo { readonly get; set; }
        public string Bloccato { readonly get; set; }
        // Properties
        public string InsertUtente { readonly get; set; }
        public DateTime InsertDataOra { readonly get; set; }
        public string UpdateUtente { readonly get; set; }
        public DateTime UpdateDataOra { readonly get; set; }
    }
}
