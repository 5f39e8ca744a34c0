/*
 * Retrieves the details of an outbound order, identified by year, branch, number and cause code,
 * together with a document progressive number and a list of images. FetchMovementsAsync puts the
 * company, warehouse and user from Globale together with these keys in a MovementRequest. It sends
 * the request as JSON inside a ProxyRequest and copies the three result fields into its properties
 * only when both the transport and the service report success. Otherwise RispostaWs carries the
 * error text.
 */
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using SyroTo.Classi;
using SyroTo.Model;

internal class MovementsFetcher
{
    public string RispostaWs { get; private set; } = string.Empty;

    public List<UscitaMerceDettaglioTestata> LstMovimenti { get; private set; } = new();
    /// <summary>
    /// Stays 0 until a call succeeds.
    /// </summary>
    public int ArcDocProgressivo { get; private set; }
    public List<byte[]> LstImmagini { get; private set; } = new();

    private string Url = $"{Globale.Url}ListareOrdiniDiUscitaPerIdentificativo";

    internal async Task<bool> FetchMovementsAsync(short yearCode, string branchCode, int documentNumber, string causeCode)
    {
        //-----
        MovementRequest Parametro = new()
        {
            Societa = Globale.Societa,
            Magazzino = Globale.MagazzinoCodice,
            Utente = Globale.Utente,
            OdlAnno = yearCode,
            OdlFiliale = branchCode,
            OdlNumero = documentNumber,
            OdlCausale = causeCode
        };
        //-----
        ProxyRequest DicParametri = new()
        {
            Token = Globale.ProxyKey,
            Request = Newtonsoft.Json.JsonConvert.SerializeObject(Parametro)
        };
        //-----
        ResponseBody<MovementResponse> rb = await ServiceClient.PostAsync<MovementResponse>(Url, DicParametri);
        //-----
        if (!rb.Esito)
        {
            // Transport failure: none of the result properties are touched.
            RispostaWs = rb.Errore;
            return false;
        }
        //-----
        if (rb.Response.Errore)
        {
            RispostaWs = rb.Response.ErroreDescrizione + @" | " + rb.Response.ErroreComando;
            return false;
        }
        //-----
        LstMovimenti = rb.Response.Dati;
        // The three results come from the same reply, so after a success they always belong
        // together.
        ArcDocProgressivo = rb.Response.ArcDocProgressivo;
        LstImmagini = rb.Response.LstImmagini;
        //-----
        return true;
    }

    /// <summary>
    /// Serialized as is, so its property names become the JSON keys the service sees.
    /// </summary>
    private struct MovementRequest
    {
        public short Societa { get; set; }
        public string Magazzino { get; set; }
        public string Utente { get; set; }
        public short OdlAnno { get; set; }
        public string OdlFiliale { get; set; }
        public int OdlNumero { get; set; }
        public string OdlCausale { get; set; }
    }

    /// <summary>
    /// Returntype Struct per il metodo FetchMovementsAsync
    /// </summary>
    private struct MovementResponse
    {
        public List<UscitaMerceDettaglioTestata> Dati { get; set; }
        public int ArcDocProgressivo { get; set; }
        public List<byte[]> LstImmagini { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
}
