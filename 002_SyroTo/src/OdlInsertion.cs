/*
 * Asks a web service to create a record from global session values plus the caller's arguments,
 * and keeps the year/branch/number key it returns. InsertOdlAsync serializes an InsertRequest to
 * JSON and wraps it with the proxy token in a ProxyRequest. It posts that envelope and reads the
 * reply as an InsertResponse. A transport failure (Esito false) and a service-reported error
 * (Errore true) both store a message in RispostaWs and return false. OdlInserito is only
 * meaningful after a call that returned true.
 */
using static CyreNia.Magazzino.Mobile.Library.Comuni.Structs;
using SyroTo.Classi;

using Newtonsoft.Json;

internal class OdlInsertion
{
    /// <summary>
    /// Assigned only on success, so after a failed call it still holds the default or the key from
    /// an earlier successful insert.
    /// </summary>
    private AnnoFilialeNumero odlInserito;
    private string indirizzoWs = StringTable.Lookup(39885);
    /// <summary>
    /// Written only on the two failure paths; a successful call does not reset it, so an earlier
    /// message can remain.
    /// </summary>
    private string rispostaWs = "";

    public string RispostaWs => rispostaWs;
    public AnnoFilialeNumero OdlInserito => odlInserito;

    async internal Task<Boolean> InsertOdlAsync(string causale, string descrizione, string riferimento, int cliente, string provenienzaTipo, Int16 provenienzaAnno, string provenienzaFiliale, int provenienzaNumero)
    {
        var Richiesta = new InsertRequest {
            Societa = Globale.Societa,
            Magazzino = Globale.MagazzinoCodice,
            MagazzinoFiliale = Globale.MagazzinoFiliale,
            Utente = Globale.Utente,
            Causale = causale,
            Descrizione = descrizione,
            Riferimento = riferimento,
            Cliente = cliente,
            ProvenienzaTipo = provenienzaTipo,
            ProvenienzaAnno = provenienzaAnno,
            ProvenienzaFiliale = provenienzaFiliale,
            ProvenienzaNumero = provenienzaNumero,
        };

        var RichiestaProxy = new ProxyRequest()
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(Richiesta)
        };

        var Risposta = await ServiceClient.PostAsync<InsertResponse>(indirizzoWs, RichiestaProxy);

        if (Risposta.Esito) {
            if (Risposta.Response.Errore)
            {
                // Message layout is the service's description, then a separator text from the
                // string table, then the command that failed.
                rispostaWs = Risposta.Response.ErroreDescrizione + StringTable.Lookup(39702) + Risposta.Response.ErroreComando;
                return false;
            }
            else
            {
                // The call succeeded on both layers, so the key of the new record is kept and the
                // method falls through to return true.
                odlInserito = Risposta.Response.Dati;
            }
        }
        else
        {
            rispostaWs = Risposta.Errore;
            return false;
        }

        return true;
    }

    private struct InsertRequest
    {
        public short Societa { get; set; }
        public string Magazzino { get; set; }
        public string MagazzinoFiliale { get; set; }
        public string Utente { get; set; }
        public string Causale { get; set; }
        public string Descrizione { get; set; }
        public string Riferimento { get; set; }
        public int Cliente { get; set; }
        public string ProvenienzaTipo { get; set; }
        public short ProvenienzaAnno { get; set; }
        public string ProvenienzaFiliale { get; set; }
        public int ProvenienzaNumero { get; set; }
    }

    private struct InsertResponse
    {
        public AnnoFilialeNumero Dati { get; set; } //Odl aperto

        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
}
