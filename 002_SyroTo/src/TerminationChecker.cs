/*
 * Asks a web service for a flag about the current command-server session and keeps it in
 * TerminaApp. CheckTermination sends the company, the command-server user, the session id and this
 * machine's address as JSON inside a ProxyRequest, then stores the reply's Dati flag. The return
 * value only says whether the check itself worked; the answer is in TerminaApp.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using System;
using System.Net;
using System.Threading.Tasks;

internal class TerminationChecker
{
    private string endpoint = StringTable.Lookup(57916);
    private string risposta = "";
    /// <summary>
    /// False until a successful check. A failed check leaves the previous value in place, so read
    /// it only after a true result.
    /// </summary>
    private bool terminaApp;
    public string RispostaWs => this.risposta;
    public bool TerminaApp => this.terminaApp;
    public async Task<bool> CheckTermination()
    {
        var body = new SessionRequest
        {
            Societa = Globale.Societa,
            Utente = Globale.UtenteServerComandi,
            IdSessione = Globale.IdSessioneServerComandi,
            Ip = Dns.GetHostEntry(ServiceClient.GetHostName()).AddressList[0].ToString()
        };
        ResponseBody<TerminationResult> responseBody = await ServiceClient.PostAsync<TerminationResult>(endpoint, new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(body)
        });
        // On an envelope failure, keep its Errore text and leave TerminaApp untouched.
        if (!responseBody.Esito)
        {
            risposta = responseBody.Errore;
            return false;
        }
        TerminationResult response = responseBody.Response;
        if (!response.Errore)
        {
            // Dati is copied as is. A false Dati still returns true, because the call itself
            // succeeded.
            terminaApp = response.Dati;
            return true;
        }
        // The failure text is the description, then a StringTable string, then the failing
        // command.
        risposta = response.ErroreDescrizione + StringTable.Lookup(59018) + response.ErroreComando;
        return false;
    }
    private struct SessionRequest
    {
        private short societa;
        private string utente;
        private string idSessione;
        private string ip;
        public short Societa
        {
            readonly get
            {
                return this.societa;
            }
            set
            {
                this.societa = value;
            }
        }
        public string Utente
        {
            readonly get
            {
                return this.utente;
            }
            set
            {
                this.utente = value;
            }
        }
        public string IdSessione
        {
            readonly get
            {
                return this.idSessione;
            }
            set
            {
                this.idSessione = value;
            }
        }
        public string Ip
        {
            readonly get
            {
                return this.ip;
            }
            set
            {
                this.ip = value;
            }
        }
    }
    private struct TerminationResult
    {
        private bool dati;
        private bool errore;
        private string erroreDescrizione;
        private string erroreComando;
        public bool Dati
        {
            readonly get
            {
                return this.dati;
            }
            set
            {
                this.dati = value;
            }
        }
        public bool Errore
        {
            readonly get
            {
                return this.errore;
            }
            set
            {
                this.errore = value;
            }
        }
        public string ErroreDescrizione
        {
            readonly get
            {
                return this.erroreDescrizione;
            }
            set
            {
                this.erroreDescrizione = value;
            }
        }
        public string ErroreComando
        {
            readonly get
            {
                return this.erroreComando;
            }
            set
            {
                this.erroreComando = value;
            }
        }
    }
}
