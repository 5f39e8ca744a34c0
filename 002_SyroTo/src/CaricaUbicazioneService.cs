/*
 * Fetches from a remote service the storage location of one work-order line and exposes it through
 * read-only properties. CaricaUbicazioneMerce builds a request from Globale.Societa and the line's
 * year, branch, number and row. It serializes the request to JSON inside a ProxyRequest with the
 * proxy token and posts it through ServiceClient. On success the five location values are copied
 * into the instance. On failure RispostaWs gets the error text and false is returned, so callers
 * must check the result before reading the other properties, which still hold the last successful
 * values or "".
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;

internal class CaricaUbicazioneService
{
    /// <summary>
    /// The endpoint is resolved from the string table once per instance, when the field is
    /// initialized.
    /// </summary>
    private string urlServizio = StringTable.Lookup(57606);
    private string rispostaWs = "";
    private string ubicazione = "";
    private string settore = "";
    private string primaMerceCodice = "";
    private string primaMerceImballoCodice = "";
    private string primaMercePaletteCodice = "";
    public string RispostaWs
    {
        get { return rispostaWs; }
    }
    public string Ubicazione
    {
        get { return ubicazione; }
    }
    public string Settore
    {
        get { return settore; }
    }
    public string PrimaMerceCodice
    {
        get { return primaMerceCodice; }
    }
    public string PrimaMerceImballoCodice
    {
        get { return primaMerceImballoCodice; }
    }
    public string PrimaMercePaletteCodice
    {
        get { return primaMercePaletteCodice; }
    }

    // Metodi
    // ------
    internal async Task<bool> CaricaUbicazioneMerce(short OdlAnno, string OdlFiliale, int OdlNumero, short OdlNumeroRiga)
    {

        // Dati per connessione
        var aPayload = new CaricaUbicazioneRichiesta
        {
            Societa = Globale.Societa,                  // Codice societa
            OdlAnno = OdlAnno,                          // Anno del numero di ODL
            OdlFiliale = OdlFiliale,                        // Magazzino filiale del numero ODL
            OdlNumero = OdlNumero,                       // Numero di ODL
            OdlNumeroRiga = OdlNumeroRiga,                  // Numero di riga dell'ODL
        };

        // Dati per chiamata planet
        var aRequest = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(aPayload)
        };

        //Invoco il WebService
        ResponseBody<CaricaUbicazioneRisposta> aRisposta = await ServiceClient.PostAsync<CaricaUbicazioneRisposta>(urlServizio, aRequest);

        // Analizzo l'esito del servizio
        if (aRisposta.Esito == false)
        {
            // The call failed before a service reply could be used, so Response is not read and
            // the wrapper's own error text is kept.
            rispostaWs = aRisposta.Errore;
            return false;
        }
        if (aRisposta.Response.Errore)
        {
            // The service answered but reported an error, so its description and the failing
            // command are joined with a separator from the string table.
            rispostaWs = aRisposta.Response.ErroreDescrizione + StringTable.Lookup(39286) + aRisposta.Response.ErroreComando;
            return false;
        }
        // These fields are set only here, after both error checks pass, so a failed call never
        // overwrites earlier values.
        ubicazione = aRisposta.Response.Dati.Ubicazione;
        settore = aRisposta.Response.Dati.Settore;
        primaMerceCodice = aRisposta.Response.Dati.PrimaMerceCodice;
        primaMerceImballoCodice = aRisposta.Response.Dati.PrimaMerceImballoCodice;
        primaMercePaletteCodice = aRisposta.Response.Dati.PrimaMercePaletteCodice;

        // Restituisco l'esito
        return true;
    }

    // Strutture
    // ---------
    private struct CaricaUbicazioneRichiesta
    {
        public short Societa { get; set; }
        public short OdlAnno { get; set; }
        public string OdlFiliale { get; set; }
        public int OdlNumero { get; set; }
        public short OdlNumeroRiga { get; set; }
    }
    /// <summary>
    /// This is the reply shape: Dati carries the result only when Errore is false, and the two text
    /// fields explain an error.
    /// </summary>
    private struct CaricaUbicazioneRisposta
    {
        public UbicazioneMerce Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
    /// <summary>
    /// The service returns this location record, and its fields are copied one by one into the
    /// service's private fields.
    /// </summary>
    public struct UbicazioneMerce
    {
        public string Ubicazione { get; set; }
        public string Settore { get; set; }
        public string PrimaMerceCodice { get; set; }
        public string PrimaMerceImballoCodice { get; set; }
        public string PrimaMercePaletteCodice { get; set; }
    }
}
