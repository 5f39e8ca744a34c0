/*
 * Asks a web service to confirm a numeric code for the current company and returns only whether it
 * succeeded. ConfirmCode posts a ConfirmRequest holding Globale.Societa and the code as JSON
 * inside a ProxyRequest. Nothing is kept from the reply beyond an error message in RispostaWs.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using System;
using System.Threading.Tasks;

internal class LocationConfirmer
{
    private string endpoint = StringTable.Lookup(57804);
    private string risposta = "";
    public string RispostaWs => this.risposta;

    /// <summary>
    /// Returns true only when the envelope reports Esito and the service leaves Errore false. Each
    /// false result sets RispostaWs first.
    /// </summary>
    internal async Task<bool> ConfirmCode(int code)
    {
        var body = new ConfirmRequest
        {
            Societa = Globale.Societa,
            Codice = code,
        };
        ResponseBody<ConfirmResult> responseBody = await ServiceClient.PostAsync<ConfirmResult>(endpoint, new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(body)
        });
        // On a transport failure, the envelope's Errore text becomes the message and the reply
        // body is ignored.
        if (!responseBody.Esito)
        {
            risposta = responseBody.Errore;
            return false;
        }
        ConfirmResult response = responseBody.Response;
        if (!response.Errore)
        {
            return true;
        }
        risposta = response.ErroreDescrizione + StringTable.Lookup(57689) + response.ErroreComando;
        return false;
    }
    /// <summary>
    /// Newtonsoft writes the public properties by name, so the JSON keys are Societa and Codice.
    /// </summary>
    private struct ConfirmRequest
    {
        private short societa;
        private int codice;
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
    }
    /// <summary>
    /// Holds only the error flag and its two texts, so a success carries no payload.
    /// </summary>
    private struct ConfirmResult
    {
        private bool errore;
        private string erroreDescrizione;
        private string erroreComando;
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
