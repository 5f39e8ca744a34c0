/*
 * Opens a session on the v1/LoginSessione service for the current company, user and command-server
 * session, and keeps what the service returns. LoginAsync posts the serialized request with
 * Globale.ProxyKey. On success the returned token and TerminaApp flag are exposed through Token
 * and TerminaApp; otherwise RispostaWs carries the error text. Nothing is written back to Globale.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using System.Net;

class SessionLogin
{
    #region "Variabili di classe"

    private string _ProcedureName = "v1/LoginSessione";
    private string _MessaggioDiErrore = "";
    private string _FirebaseToken = "";
    private bool _TerminaApp = false;

    #endregion

    #region "Strutture di supporto"

    private struct LoginRequest
    {
        public short Societa { get; set; }
        public string Utente { get; set; }
        public string IdSessione { get; set; }
        public string Ip { get; set; }
    }

    private struct LoginResponse
    {
        public bool TerminaApp { get; set; }
        public string Token { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    #endregion

    /// <summary>
    /// Returns true only when the post succeeded and the service set no Errore. The Ip field is the
    /// first address the host lookup lists for this machine's own name, resolved synchronously
    /// before the post.
    /// </summary>
    internal async Task<bool> LoginAsync()
    {

        bool result = false;
        //
        // Creao il Request
        LoginRequest objReq = new LoginRequest
        {
            Societa = Globale.Societa,
            Utente = Globale.Utente,
            IdSessione = Globale.IdSessioneServerComandi,
            Ip = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0].ToString()
        };
        //
        // Chiamata Ws
        var objRes = await ServiceClient.PostAsync<LoginResponse>(_ProcedureName, new ProxyRequest { Token = Globale.ProxyKey, Request = JsonConvert.SerializeObject(objReq) });
        //
        // Lettura dei risultati restituiti dal ws
        if (objRes.Esito)
        {
            // A service-level refusal is reported as "X (Y)", from ErroreDescrizione X and
            // ErroreComando Y.
            if (objRes.Response.Errore)
            {
                _MessaggioDiErrore = objRes.Response.ErroreDescrizione + " (" + objRes.Response.ErroreComando + ")";
            }
            else
            {
                // Both values are stored only on success, so a failed call leaves Token and
                // TerminaApp as the last successful call set them.
                _TerminaApp = objRes.Response.TerminaApp;
                _FirebaseToken = objRes.Response.Token;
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
    public string Token { get { return _FirebaseToken; } }
    public bool TerminaApp { get { return _TerminaApp; } }
}
