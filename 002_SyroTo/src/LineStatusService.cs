/*
 * Posts a company, code and row number to its own fixed service path and reports success or
 * failure, following the same steps as LineService. LoadLineStatus serializes a LineStatusRequest
 * with Newtonsoft into a ProxyRequest that carries the global proxy key. It sends that through
 * ServiceClient.PostAsync, then checks the call outcome before the service's own error flag. No
 * returned data is stored, so callers see only the bool and RispostaWs.
 */
using System;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;

internal class LineStatusService
{
    #region Struct Locali
    private struct LineStatusRequest
    {
        /// <summary>
        /// Societa dell'utente
        /// </summary>
        private short codsocieta;
        public short Societa
        {
            readonly get { return this.codsocieta; }
            set { this.codsocieta = value; }
        }

        private int codice;
        public int Codice
        {
            readonly get { return this.codice; }
            set { this.codice = value; }
        }

        private short nriga;
        public short NumeroRiga
        {
            readonly get { return this.nriga; }
            set { this.nriga = value; }
        }
    }

    private struct LineStatusResponse
    {
        /// <summary>
        /// in risposta ritorna true se c'è un errore
        /// </summary>
        private bool errore;
        public bool Errore
        {
            readonly get { return this.errore; }
            set { this.errore = value; }
        }

        private string errdescrizione;
        public string ErroreDescrizione
        {
            readonly get { return this.errdescrizione; }
            set { this.errdescrizione = value; }
        }

        private string errcomando;
        public string ErroreComando
        {
            readonly get { return this.errcomando; }
            set { this.errcomando = value; }
        }
    }
    #endregion

    private string urlGetGiacenza = "APIFunzioni/Composizione/GetGiacenza";

    /// <summary>
    /// Holds the last failure text. A later success does not clear it.
    /// </summary>
    public string RispostaWs { get; private set; } = "";

    internal async Task<bool> LoadLineStatus(int codice, short numeroRiga)
    {
        // Codice and NumeroRiga pass through unchanged and Societa comes from Globale.Societa.
        // Newtonsoft writes these three public properties, not the private backing fields.
        LineStatusService.LineStatusRequest arg = new()
        {
            Societa = Globale.Societa,
            Codice = codice,
            NumeroRiga = numeroRiga
        };

        ProxyRequest dto = new ProxyRequest()
        {
            Token = Globale.ProxyKey,
            Request = Newtonsoft.Json.JsonConvert.SerializeObject(arg)
        };

        var ris = await ServiceClient.PostAsync<LineStatusService.LineStatusResponse>(urlGetGiacenza, dto);
        // Call-level failure: the envelope's Errore text is used and Response is not read.
        if (!ris.Esito)
        {
            RispostaWs = ris.Errore;
            return false;
        }

        if (ris.Response.Errore)
        {
            RispostaWs = ris.Response.ErroreDescrizione + " - " + ris.Response.ErroreComando;
            return false;
        }

        return true;
    }
}
