/*
 * Sends a company, code and row number to a fixed service path and reports only whether that
 * succeeded. LoadLine builds a LineRequest, wraps its Newtonsoft JSON in a ProxyRequest with the
 * global proxy key, and posts it through ServiceClient.PostAsync. The reply holds only error
 * fields, so a caller gets back just the bool result and, on failure, the RispostaWs message.
 */
using System;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;

internal class LineService
{
    #region Struct Locali
    private struct LineRequest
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

    /// <summary>
    /// Only error fields are read from the reply. Any other data the service returns has nowhere to
    /// go in this struct.
    /// </summary>
    private struct LineResponse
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

    private string urlGetAltri = "APIFunzioni/Composizione/GetAltri";

    /// <summary>
    /// Set only on failure and never reset, so a success after a failure leaves the old message in
    /// place.
    /// </summary>
    public string RispostaWs { get; private set; } = "";

    internal async Task<bool> LoadLine(int codice, short numeroRiga)
    {
        LineService.LineRequest arg = new()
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

        var ris = await ServiceClient.PostAsync<LineService.LineResponse>(urlGetAltri, dto);
        if (!ris.Esito)
        {
            RispostaWs = ris.Errore;
            return false;
        }

        // Service-side error: the description and command are joined with " - ". For example, "A"
        // and "B" give "A - B".
        if (ris.Response.Errore)
        {
            RispostaWs = ris.Response.ErroreDescrizione + " - " + ris.Response.ErroreComando;
            return false;
        }

        return true;
    }
}
