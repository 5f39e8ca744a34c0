/*
 * Sends a session-identified request to a command endpoint and reports whether it succeeded.
 * SendCommandAsync builds a RequestHeader from values in Globale and serializes it to JSON inside
 * a ProxyRequest along with the proxy token. It posts this through ServiceClient and expects a
 * CommandResult back. Any failure stores a message that callers can read through RispostaWs after
 * the awaited call returns false.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyroTo.Classi;
using SyroTo.Model;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace SyroTo
{
    class CommandService
    {
        /// <summary>
        /// The endpoint address comes from the string table and is fixed when the instance is
        /// created.
        /// </summary>
        string ComandoUrl = StringTable.Lookup(57581);
        /// <summary>
        /// Holds the last error message. It starts empty and is not reset on success, so a later
        /// successful call still exposes an earlier error text.
        /// </summary>
        string RispostaMag = "";
        public string RispostaWs { 
            get {
                return RispostaMag;
            }
        } 

        /// <summary>
        /// Returns true only when the transport succeeds and the response has neither Errore nor
        /// Dati set. Every false return first writes a message into RispostaMag.
        /// </summary>
        public async Task<bool> SendCommandAsync()
        {
            RequestHeader oBody= new RequestHeader();

            oBody.Societa = Globale.Societa;
            oBody.Utente = Globale.UtenteServerComandi;
            oBody.IdSessione = Globale.IdSessioneServerComandi;


            ProxyRequest oPar = new ProxyRequest();
            oPar.Token = Globale.ProxyKey;
            // The header travels as a JSON string inside the ProxyRequest, not as a nested object.
            oPar.Request = JsonConvert.SerializeObject(oBody);

            ResponseBody<CommandResult> oRispostaMag = await ServiceClient.PostAsync<CommandResult>(ComandoUrl, oPar);
            // When Esito is false the call itself failed, so Response is not inspected and the
            // client's Errore text is kept.
            if (!oRispostaMag.Esito)
            {
                RispostaMag = oRispostaMag.Errore;
                return false;
            }
            if (oRispostaMag.Response.Errore) {
                // The message is the description, then a string-table separator, then the failing
                // command.
                RispostaMag = oRispostaMag.Response.ErroreDescrizione + StringTable.Lookup(57874) + oRispostaMag.Response.ErroreComando;
                return false;
            }
            // A true Dati takes the same failure path and builds the same message as Errore.
            if (oRispostaMag.Response.Dati) {
                RispostaMag = oRispostaMag.Response.ErroreDescrizione + StringTable.Lookup(57874) + oRispostaMag.Response.ErroreComando;
                return false;
            }

            //ok
            return true;
        }

        /// <summary>
        /// Private struct used only as the serialized request payload.
        /// </summary>
        private struct RequestHeader
        {
            private short _Societa;
            private string _Utente;
            private string _IdSessione;
            public short Societa

            {
                get { return this._Societa; }
                set { _Societa = value; }
            }
            public string Utente
            {
                get { return this._Utente; }
                set { _Utente = value; }
            }
            public string IdSessione
            {
                get { return this._IdSessione; }
                set { _IdSessione = value; }
            }
        }

        /// <summary>
        /// Response shape that ServiceClient.PostAsync is asked to return inside its ResponseBody.
        /// </summary>
        private struct CommandResult
        {
            private bool _Dati;
            private bool _Errore;
            private string _ErroreDescrizione;
            private string _ErroreComando;

            public bool Dati

            {
                get { return this._Dati; }
                set { _Dati = value; }
            }
            public bool Errore
            {
                get { return this._Errore; }
                set { _Errore = value; }
            }
            public string ErroreDescrizione
            {
                get { return this._ErroreDescrizione; }
                set { _ErroreDescrizione = value; }
            }
            public string ErroreComando
            {
                get { return this._ErroreComando; }
                set { _ErroreComando = value; }
            }
        }

    }
}
