using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.Spedizioni.Structs;

/// <summary>
/// Ritiri da un corrispondente tra due date (aaaammgg), con il riferimento se indicato; in caso di
/// errore RispostaWs tiene il messaggio e LstRitiri resta com'era.
/// </summary>
internal class RitiriLoader
{
    private string UrlMetodo = "v1/RitiriCorrispondente";
    private string _RispostaWs = "";
    public string RispostaWs
    {
        get { return _RispostaWs; }
    }
    private List<ListeCaricoScaricoRitiro> _LstRitiri = new List<ListeCaricoScaricoRitiro>();
    public List<ListeCaricoScaricoRitiro> LstRitiri
    {
        get { return _LstRitiri; }
    }

    /// <summary>
    /// True solo se la chiamata riesce e il servizio non segnala errori.
    /// </summary>
    internal async Task<bool> LoadRitiriAsync(int corrispondente, int dataDa, int dataA, string? riferimento)
    {
        var itm_PL = new RitiriFilter
        {
            Societa = Globale.Societa,
            Corrispondente = corrispondente,
            DataDa = dataDa,
            DataA = dataA,
            Riferimento = riferimento
        };
        ProxyRequest uniClient = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(itm_PL)
        };
        var itm_Risp = await ServiceClient.a<RitiriResponse>(UrlMetodo, uniClient);
        if (!itm_Risp.Esito)
            _RispostaWs = itm_Risp.Errore;
        else if (itm_Risp.Response.Errore)
            _RispostaWs = $"{itm_Risp.Response.ErroreDescrizione} = {itm_Risp.Response.ErroreComando}";
        else
        {
            _LstRitiri = itm_Risp.Response.Dati ?? new List<ListeCaricoScaricoRitiro>();
            return true;
        }
        return false;
    }

    private struct RitiriFilter
    {
        public short Societa { get; set; }
        public int Corrispondente { get; set; }
        public int DataDa { get; set; }
        public int DataA { get; set; }
        public string? Riferimento { get; set; }
    }
    private struct RitiriResponse
    {
        public List<ListeCaricoScaricoRitiro> Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
}
