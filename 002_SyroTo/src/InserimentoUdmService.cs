using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

/// <summary>
/// Inserts handling units for incoming goods and exposes the units created by the service.
/// </summary>
internal class InserimentoUdmService
{
    private string urlServizio = StringTable.Lookup(40301);
    private string rispostaWs = "";
    /// <summary>
    /// Starts as an empty list so UdmInserite is never null before the first successful call.
    /// </summary>
    private List<UdmCompleto> udmInserite = new List<UdmCompleto>();
    public string RispostaWs
    {
        get { return rispostaWs; }
    }
    public List<UdmCompleto> UdmInserite
    {
        get { return udmInserite; }
    }

    // Metodi
    // ------
    internal async Task<bool> InserisciUdm(bool CopiaRigaOdl, int OdlDatiCodice, GestioneEntrata Gestione)
    {

        // Dati per connessione
        var aPayload = new InserimentoUdmRichiesta
        {
            Societa = Globale.Societa,                  // Codice societa
            Magazzino = Globale.MagazzinoCodice,                // Magazzino di lavoro
            Operatore = Globale.Operatore,                     // Codice operatore
            CopiaRigaOdl = CopiaRigaOdl,                        // Indico se utilizzare oppure no la copia riga ODL
            OdlDatiCodice = OdlDatiCodice,                       // Codice progressivo univoco del record di ODL, setto 0 se non esiste
            Gestione = Gestione                             // Classe con i dati della gestione
        };

        // Dati per chiamata planet
        var aRequest = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(aPayload)
        };

        //Invoco il WebService
        ResponseBody<InserimentoUdmRisposta> aRisposta = await ServiceClient.PostAsync<InserimentoUdmRisposta>(urlServizio, aRequest);

        // Analizzo l'esito del servizio
        if (aRisposta.Esito == false)
        {
            // On failure the previous UdmInserite is left in place, so a false return does not
            // clear earlier results.
            rispostaWs = aRisposta.Errore;
            return false;
        }
        if (aRisposta.Response.Errore)
        {
            // Error text is the service description plus the failing command, joined by a fixed
            // separator.
            rispostaWs = aRisposta.Response.ErroreDescrizione + StringTable.Lookup(40589) + aRisposta.Response.ErroreComando;
            return false;
        }
        // Replaces the list reference; a null Dati from the service would make UdmInserite null.
        udmInserite = aRisposta.Response.Dati;

        // Restituisco l'esito
        return true;
    }

    // Strutture
    // ---------
    private struct InserimentoUdmRichiesta
    {
        public short Societa { get; set; }
        public string Magazzino { get; set; }
        public string Operatore { get; set; }
        public bool CopiaRigaOdl { get; set; }
        public int OdlDatiCodice { get; set; }
        /// <summary>
        /// Gestione is serialized whole into the JSON request.
        /// </summary>
        public GestioneEntrata Gestione { get; set; }
    }
    private struct InserimentoUdmRisposta
    {
        public List<UdmCompleto> Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
}
