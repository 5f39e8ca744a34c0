/*
 * Downloads the interface translations for a company and language from v1/Traduzioni and passes
 * them to Labels.Caricavocabolario. LoadTranslationsAsync takes the company and language as
 * arguments; only the proxy key comes from Globale. Failures leave the vocabulary untouched and
 * put the error text in RispostaWs.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.Base.Structs;

class TranslationLoader
{
    #region "Variabili di classe"

    private string _ProcedureName = "v1/Traduzioni";
    private string _MessaggioDiErrore = "";
    private List<string> _Items = new List<string>();

    #endregion

    #region "Strutture di supporto"

    private struct TranslationRequest
    {
        public short Societa { get; set; }
        public string Lingua { get; set; }
    }

    private struct TranslationResponse
    {
        public TraduzioniApp Traduzioni { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    #endregion

    /// <summary>
    /// pAzienda is sent as Societa. Returns true only when the post succeeded and the service set
    /// no Errore, in which case Labels has already received the vocabulary.
    /// </summary>
    internal async Task<bool> LoadTranslationsAsync(short pAzienda, string pLingua)
    {

        bool result = false;
        //
        // Creo il Request
        TranslationRequest objReq = new TranslationRequest
        {
            Societa = pAzienda,
            Lingua = pLingua
        };
        //
        // Chiamo la ws
        var objRes = await ServiceClient.PostAsync<TranslationResponse>(_ProcedureName, new ProxyRequest { Token = Globale.ProxyKey, Request = JsonConvert.SerializeObject(objReq) });
        //
        // Leggo i dati restituiti dalla ws
        if (objRes.Esito)
        {
            if (objRes.Response.Errore)
            {
                // A service-level refusal becomes "X (Y)", from ErroreDescrizione X and
                // ErroreComando Y.
                _MessaggioDiErrore = objRes.Response.ErroreDescrizione + " (" + objRes.Response.ErroreComando + ")";
            }
            else
            {
                // The whole TraduzioniApp object goes to Labels as returned; this class keeps no
                // copy of it.
                Labels.Caricavocabolario(objRes.Response.Traduzioni);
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
    public List<string> Items { get { return _Items; } }
}
