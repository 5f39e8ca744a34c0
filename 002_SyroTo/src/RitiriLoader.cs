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
        bool iRetorno = false;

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
        var itm_Risp = await ServiceClient.PostAsync<RitiriResponse>(UrlMetodo, uniClient);
        if (itm_Risp.Esito)
        {
            if (itm_Risp.Response.Errore)
            {
                _RispostaWs = $"{itm_Risp.Response.ErroreDescrizione} = {itm_Risp.Response.ErroreComando}";
            }
            else
            {
                _LstRitiri = itm_Risp.Response.Dati ?? new List<ListeCaricoScaricoRitiro>();
                iRetorno = true;
            }
        }
        else _RispostaWs = itm_Risp.Errore;
        return iRetorno;
    }

    private struct RitiriFilter
    {
        private short _Societa;
        private int _Corrispondente;
        private int _DataDa;
        private int _DataA;
        private string? _Riferimento;
        public short Societa { readonly get => _Societa; set => _Societa = value; }
        public int Corrispondente { readonly get => _Corrispondente; set => _Corrispondente = value; }
        public int DataDa { readonly get => _DataDa; set => _DataDa = value; }
        public int DataA { readonly get => _DataA; set => _DataA = value; }
        public string? Riferimento { readonly get => _Riferimento; set => _Riferimento = value; }
    }
    private struct RitiriResponse
    {
        private List<ListeCaricoScaricoRitiro> _Dati;
        private bool _Errore;
        private string _ErroreDescrizione;
        private string _ErroreComando;
        public List<ListeCaricoScaricoRitiro> Dati { readonly get => _Dati; set => _Dati = value; }
        public bool Errore { readonly get => _Errore; set => _Errore = value; }
        public string ErroreDescrizione { readonly get => _ErroreDescrizione; set => _ErroreDescrizione = value; }
        public string ErroreComando { readonly get => _ErroreComando; set => _ErroreComando = value; }
    }
}
