/*
 * Looks up the current operator with a web service and keeps the code and text it returns.
 * LoadOperator posts Globale.Societa and Globale.Operatore as JSON inside a ProxyRequest with the
 * proxy token. On success it copies Codice and Testo from the reply. On failure it sets RispostaWs
 * and leaves both values as they were.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using System;
using System.Threading.Tasks;

internal class OperatorInfoLoader
{
    private string endpoint = StringTable.Lookup(58899);
    private string risposta = "";
    /// <summary>
    /// Stays 0, and testo stays empty, until a successful load. A later failed load does not reset
    /// them, so they keep the last good values.
    /// </summary>
    private int codice;
    private string testo = "";
    public string RispostaWs => this.risposta;
    public int Codice => this.codice;
    public string Testo => this.testo;
    /// <summary>
    /// Takes no arguments; the company and operator are read from Globale when the body is built.
    /// </summary>
    internal async Task<bool> LoadOperator()
    {
        var body = new OperatorRequest
        {
            Societa = Globale.Societa,
            Operatore = Globale.Operatore
        };
        ResponseBody<OperatorResult> responseBody = await ServiceClient.PostAsync<OperatorResult>(endpoint, new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(body)
        });
        // On an envelope failure, keep its Errore text and skip the reply body.
        if (!responseBody.Esito)
        {
            risposta = responseBody.Errore;
            return false;
        }
        OperatorResult response = responseBody.Response;
        // Both values are assigned together only here, so a service error never leaves one updated
        // and the other stale.
        if (!response.Errore)
        {
            codice = response.Codice;
            testo = response.Testo;
            return true;
        }
        // The message is the description, then a StringTable string, then the failing command.
        risposta = response.ErroreDescrizione + StringTable.Lookup(57693) + response.ErroreComando;
        return false;
    }
    private struct OperatorRequest
    {
        private short societa;
        private string operatore;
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
        public string Operatore
        {
            readonly get
            {
                return this.operatore;
            }
            set
            {
                this.operatore = value;
            }
        }
    }
    /// <summary>
    /// This reply shape is the type argument to PostAsync; Errore true marks a service-side
    /// failure.
    /// </summary>
    private struct OperatorResult
    {
        private int codice;
        private string testo;
        private bool errore;
        private string erroreDescrizione;
        private string erroreComando;
        public int Codice
        {
            readonly get
            {
                return this.codice;
            }
            set
            {
                this.codice = value;
            }
        }
        public string Testo
        {
            readonly get
            {
                return this.testo;
            }
            set
            {
                this.testo = value;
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
