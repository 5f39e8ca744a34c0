/*
 * Asks a remote service for a single text value, kept in Giacente, for a company, year, group and
 * number. It serializes the request, wraps it with the proxy key, posts it, and checks for a
 * transport error first and a service error second. Either error returns false with the message in
 * RispostaWs.
 */
using SyroTo.Classi;
using SyroTo.Model;
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

internal class PendingStatusLoader
{
    /// <summary>
    /// The service name is resolved from the string table by a numeric key.
    /// </summary>
    private string nomeWebService = StringTable.Lookup(39945);

    public string RispostaWs { get; private set; } = "";
    /// <summary>
    /// Starts as an empty string and is overwritten only by a successful call.
    /// </summary>
    public string Giacente { get; private set; } = "";

    internal async Task<bool> LoadPendingStatus(short year, string group, int number)
    {
        PendingRequest parametriWs = new PendingRequest
        {
            Societa = Globale.Societa,
            Anno = year,
            Gruppo = group,
            Numero = number
        };

        ProxyRequest loRichiestaWs = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(parametriWs)
        };

        ResponseBody<PendingResponse> loRispostaWs = await ServiceClient.PostAsync<PendingResponse>(nomeWebService, loRichiestaWs);
        if (!loRispostaWs.Esito)
        {
            RispostaWs = loRispostaWs.Errore;
            return false;
        }

        if (loRispostaWs.Response.Errore)
        {
            // The message combines the description, a separator from the string table, and the
            // failing command.
            RispostaWs = $"{loRispostaWs.Response.ErroreDescrizione}{StringTable.Lookup(40607)}{loRispostaWs.Response.ErroreComando}";
            return false;
        }

        // Giacente is not cleared on failure, so it keeps the last successful value.
        Giacente = loRispostaWs.Response.Dati;
        return true;
    }

    private struct PendingRequest
    {
        public short Societa { get; set; }
        public short Anno { get; set; }
        public string Gruppo { get; set; }
        public int Numero { get; set; }
    }

    private struct PendingResponse
    {
        public string Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
}
