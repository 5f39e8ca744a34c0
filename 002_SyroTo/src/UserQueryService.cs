/*
 * Posts the current company and user, together with the anno, filiale and numero passed in, to a
 * fixed path under Globale.Url and reports only whether the service accepted the call. No data is
 * read from a successful reply; on failure the message is kept in RispostaWs for the caller to
 * show.
 */
using Newtonsoft.Json;
using SyroTo.Model;
using System;
using System.Threading.Tasks;

internal class UserQueryService
{
    #region Variabili
    /// <summary>
    /// The endpoint is fixed per instance and built once from Globale.Url when the object is created.
    /// </summary>
    private string? _url = $"{SyroTo.Classi.Globale.Url}Documenti/DocumentoTrasporto/StampaElencoDocumentiEvade";
    private string? _responseWs = "";
    #endregion
    public UserQueryService() { }
    /// <summary>
    /// The two checks run in order: a failed call stores ret.Errore, while a call that went through
    /// but carries Errore true stores the service's description and command; both return false.
    /// </summary>
    internal async Task<System.Boolean> QueryUserAsync(System.Int16 anno, System.String filiale, System.Int32 numero)
    {
        // Utente and Societa come from Globale when the method runs, so the request reflects
        // whichever user and company are set at that moment.
        var struttura = new UserRequest
        {
            Societa = SyroTo.Classi.Globale.Societa,
            Utente = SyroTo.Classi.Globale.Utente,
            Anno = anno,
            Filiale = filiale,
            Numero = numero
        };

        // Chiamata al ws
        ProxyRequest request = new ProxyRequest();
        request.Token = SyroTo.Classi.Globale.ProxyKey;
        request.Request = JsonConvert.SerializeObject(struttura);
        ResponseBody<UserResponse> ret = await ServiceClient.PostAsync<UserResponse>(_url, request);
        if (!ret.Esito)
        {
            _responseWs = ret.Errore;
            return false;
        }
        if (ret.Response.Errore)
        {
            // Null parts concatenate as empty, so only the non-null texts and the string-table
            // text between them appear.
            _responseWs = ret.Response.ErroreDescrizione + StringTable.Lookup(38246) + ret.Response.ErroreComando;
            return false;
        }
        return true;
    }
    #region Proprietà
    /// <summary>
    /// Not reset on success, so it may still show the message of an earlier failed call.
    /// </summary>
    public string? RispostaWs { get => _responseWs; }  // Propietà pubblica
    #endregion
    #region Struct

    private struct UserRequest
    {
        private System.Int16 _societa;
        private System.String? _utente;
        private System.Int16 _anno;
        private System.String? _filiale;
        private System.Int32 _numero;
        public System.Int16 Societa
        {
            readonly get => _societa;
            set => _societa = value;
        }
        public System.String? Utente
        {
            readonly get => _utente;
            set => _utente = value;
        }
        public System.Int16 Anno
        {
            readonly get => _anno;
            set => _anno = value;
        }
        public System.String? Filiale
        {
            readonly get => _filiale;
            set => _filiale = value;
        }
        public System.Int32 Numero
        {
            readonly get => _numero;
            set => _numero = value;
        }
    }

    private struct UserResponse
    {
        private System.Boolean _errore;
        private System.String? _erroreDescrizione;
        private System.String? _erroreComando;
        public System.Boolean Errore
        {
            readonly get => _errore;
            set => _errore = value;
        }
        public System.String? ErroreDescrizione
        {
            readonly get => _erroreDescrizione;
            set => _erroreDescrizione = value;
        }
        public System.String? ErroreComando
        {
            readonly get => _erroreComando;
            set => _erroreComando = value;
        }
    }
    #endregion
}
