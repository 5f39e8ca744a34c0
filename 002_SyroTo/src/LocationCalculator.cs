/*
 * Asks the remote service for storage locations, computed from one element, a cause code, the
 * consignee's address and the order totals, and keeps the list it returns. CalculateLocationsAsync
 * fills a LocationRequest, adding the company, warehouse and branch from Globale. It serializes
 * the request to JSON inside a ProxyRequest that carries Globale.ProxyKey, and posts it. The reply
 * is checked at two levels: first the transport outcome, then the service's own error flag. Only a
 * fully successful reply replaces UbicazioniCalcolate; any failure leaves a message in RispostaWs
 * instead.
 */
using SyroTo.Classi;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

internal class LocationCalculator
{
    /// <summary>
    /// Written only on failure and never cleared, so it is meaningful only after
    /// CalculateLocationsAsync returns false.
    /// </summary>
    public string RispostaWs { get; private set; } = string.Empty;
    /// <summary>
    /// Starts empty and is replaced only on success, so after a failed call it still holds the
    /// previous result.
    /// </summary>
    public List<Location> UbicazioniCalcolate { get; private set; } = [];

    /// <summary>
    /// Built once per instance from Globale.Url, so a later change to the server address
    /// is not seen by an existing calculator.
    /// </summary>
    private string Url = $"{Globale.Url}DettagliosPickingUbicazioneCreaDinamica";

    internal async Task<bool> CalculateLocationsAsync(Elemento element, string causeCode, int consigneeCode, string consigneePostcode, string consigneeCity, string consigneeProvince, string consigneeRegion,
                                                      string consigneeCountry, decimal totalWeight, decimal totalVolume, int totalPackages, decimal totalPallets)
    {
        //-----
        LocationRequest Parametro = new()
        {
            //---- Testata
            Societa = Globale.Societa,
            Magazzino = Globale.MagazzinoCodice,
            Elemento = element,
            OdlCausaleCodice = causeCode,
            MagazzinoFiliale = Globale.MagazzinoFiliale,
            DestinatarioCodice = consigneeCode,
            DestinatarioCap = consigneePostcode,
            DestinatarioLocalita = consigneeCity,
            DestinatarioProvincia = consigneeProvince,
            DestinatarioRegione = consigneeRegion,
            DestinatarioNazione = consigneeCountry,
            OdlTotalePeso = totalWeight,
            OdlTotaleVolume = totalVolume,
            OdlTotaleImballi = totalPackages,
            OdlTotalePalette = totalPallets
        };
        //-----
        ProxyRequest DicParametri = new()
        {
            Token = Globale.ProxyKey,
            Request = Newtonsoft.Json.JsonConvert.SerializeObject(Parametro)
        };
        //-----
        ResponseBody<LocationResponse> rb = await ServiceClient.PostAsync<LocationResponse>(Url, DicParametri);
        //-----
        if (!rb.Esito)
        {
            // Transport-level failure: the reply body is not read at all.
            RispostaWs = rb.Errore;
            return false;
        }
        //-----
        if (rb.Response.Errore)
        {
            // The service answered but flagged an error. Description and command are joined with "
            // | ", and a null part concatenates as empty text.
            RispostaWs = rb.Response.ErroreDescrizione + @" | " + rb.Response.ErroreComando;
            return false;
        }
        //-----
        UbicazioniCalcolate = rb.Response.Dati;
        //-----
        return true;
    }

    /// <summary>
    /// Serialized as is, so its property names become the JSON keys the service receives, and
    /// renaming one changes the request.
    /// </summary>
    private struct LocationRequest
    {
        //---- Testata
        public short Societa { get; set; }
        public string Magazzino { get; set; }
        public Elemento Elemento { get; set; }
        public string OdlCausaleCodice { get; set; }
        public string MagazzinoFiliale { get; set; }
        public int DestinatarioCodice { get; set; }
        public string DestinatarioCap { get; set; }
        public string DestinatarioLocalita { get; set; }
        public string DestinatarioProvincia { get; set; }
        public string DestinatarioRegione { get; set; }
        public string DestinatarioNazione { get; set; }
        public decimal OdlTotalePeso { get; set; }
        public decimal OdlTotaleVolume { get; set; }
        public int OdlTotaleImballi { get; set; }
        public decimal OdlTotalePalette { get; set; }
    }

    private struct LocationResponse
    {
        public List<Location> Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    public struct Location
    {
        public string Settore { get; set; }
        public string Ubicazione { get; set; }
        public int RegolaCodice { get; set; }
        public string RegolaDescrizione { get; set; }
    }
}
