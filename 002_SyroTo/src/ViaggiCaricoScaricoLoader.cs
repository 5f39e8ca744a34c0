using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using SyroTo.Model.Spedizioni.ListeCaricoScarico;

/// <summary>
/// Viaggi da caricare o scaricare della filiale di spedizione dell'operatore e spedizioni di un
/// viaggio; in caso di errore RispostaWs tiene il messaggio e gli elenchi restano come erano.
/// </summary>
internal class ViaggiCaricoScaricoLoader
{
    private string UrlViaggi = "v1/ViaggiCaricoScarico";
    private string UrlSpedizioni = "v1/SpedizioniViaggio";
    private string _RispostaWs = "";
    public string RispostaWs
    {
        get { return _RispostaWs; }
    }
    private List<Viaggio> _LstViaggi = new List<Viaggio>();
    public List<Viaggio> LstViaggi
    {
        get { return _LstViaggi; }
    }
    private List<Spedizione> _LstSpedizioni = new List<Spedizione>();
    public List<Spedizione> LstSpedizioni
    {
        get { return _LstSpedizioni; }
    }

    /// <summary>
    /// Viaggi da caricare (carico true) o da scaricare; true solo se la chiamata riesce e il servizio
    /// non segnala errori.
    /// </summary>
    internal async Task<bool> LoadViaggiAsync(bool carico)
    {
        var itm_PL = new ViaggiFilter
        {
            Societa = Globale.Societa,
            Filiale = Globale.OperatoreSpFiliale,
            Carico = carico
        };
        ProxyRequest uniClient = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(itm_PL)
        };
        var itm_Risp = await ServiceClient.a<ElencoResponse<Viaggio>>(UrlViaggi, uniClient);
        if (!itm_Risp.Esito)
            _RispostaWs = itm_Risp.Errore;
        else if (itm_Risp.Response.Errore)
            _RispostaWs = $"{itm_Risp.Response.ErroreDescrizione} = {itm_Risp.Response.ErroreComando}";
        else
        {
            _LstViaggi = itm_Risp.Response.Dati ?? new List<Viaggio>();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Spedizioni del viaggio anno/filiale/numero; true solo se la chiamata riesce e il servizio non
    /// segnala errori.
    /// </summary>
    internal async Task<bool> LoadSpedizioniAsync(short anno, string filiale, int numero)
    {
        var itm_PL = new ViaggioKey
        {
            Societa = Globale.Societa,
            Anno = anno,
            Filiale = filiale,
            Numero = numero
        };
        ProxyRequest uniClient = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(itm_PL)
        };
        var itm_Risp = await ServiceClient.a<ElencoResponse<Spedizione>>(UrlSpedizioni, uniClient);
        if (!itm_Risp.Esito)
            _RispostaWs = itm_Risp.Errore;
        else if (itm_Risp.Response.Errore)
            _RispostaWs = $"{itm_Risp.Response.ErroreDescrizione} = {itm_Risp.Response.ErroreComando}";
        else
        {
            _LstSpedizioni = itm_Risp.Response.Dati ?? new List<Spedizione>();
            return true;
        }
        return false;
    }

    private struct ViaggiFilter
    {
        public short Societa { get; set; }
        public string Filiale { get; set; }
        public bool Carico { get; set; }
    }
    private struct ViaggioKey
    {
        public short Societa { get; set; }
        public short Anno { get; set; }
        public string Filiale { get; set; }
        public int Numero { get; set; }
    }
    private struct ElencoResponse<T>
    {
        public List<T> Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
}
