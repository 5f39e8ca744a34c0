/*
 * Fetches one Ubicazione for a company, year, group and number from a remote service. It follows
 * the same sequence: serialize the request, wrap it with the proxy key, post it, and then check
 * transport and service errors in that order. The result lands in LocationInfo and is exposed
 * through the Ubicazione property.
 */
using SyroTo.Classi;
using SyroTo.Classi.Structs;
using SyroTo.Model;
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

internal class LocationLoader
{
    public Ubicazione LocationInfo;

    /// <summary>
    /// The service name is looked up once from the string table by a numeric key.
    /// </summary>
    private string nomeWebService = StringTable.Lookup(57984);

    public string RispostaWs { get; private set; } = "";
    public Ubicazione Ubicazione => LocationInfo;

    internal async Task<bool> LoadLocation(short year, string group, int number)
    {
        LocationRequest parametriWs = new LocationRequest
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

        ResponseBody<LocationResponse> loRispostaWs = await ServiceClient.PostAsync<LocationResponse>(nomeWebService, loRichiestaWs);
        // On a transport failure, only RispostaWs changes and LocationInfo keeps its previous
        // value.
        if (!loRispostaWs.Esito)
        {
            RispostaWs = loRispostaWs.Errore;
            return false;
        }

        if (loRispostaWs.Response.Errore)
        {
            // The message combines the service's description, a separator from the string table,
            // and the failing command.
            RispostaWs = $"{loRispostaWs.Response.ErroreDescrizione}{StringTable.Lookup(59390)}{loRispostaWs.Response.ErroreComando}";
            return false;
        }

        // LocationInfo is set only here, so after a failed call it still holds the last successful
        // result, or its default before the first one.
        LocationInfo = loRispostaWs.Response.Dati;
        return true;
    }

    private struct LocationRequest
    {
        public short Societa { get; set; }
        public short Anno { get; set; }
        public string Gruppo { get; set; }
        public int Numero { get; set; }
    }

    private struct LocationResponse
    {
        public Ubicazione Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
}
