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
        bool iRetorno = false;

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
        var itm_Risp = await ServiceClient.PostAsync<ElencoResponse<Viaggio>>(UrlViaggi, uniClient);
        if (itm_Risp.Esito)
        {
            if (itm_Risp.Response.Errore)
            {
                _RispostaWs = $"{itm_Risp.Response.ErroreDescrizione} = {itm_Risp.Response.ErroreComando}";
            }
            else
            {
                _LstViaggi = itm_Risp.Response.Dati ?? new List<Viaggio>();
                iRetorno = true;
            }
        }
        else _RispostaWs = itm_Risp.Errore;
        return iRetorno;
    }

    /// <summary>
    /// Spedizioni del viaggio anno/filiale/numero; true solo se la chiamata riesce e il servizio non
    /// segnala errori.
    /// </summary>
    internal async Task<bool> LoadSpedizioniAsync(short anno, string filiale, int numero)
    {
        bool iRetorno = false;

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
        var itm_Risp = await ServiceClient.PostAsync<ElencoResponse<Spedizione>>(UrlSpedizioni, uniClient);
        if (itm_Risp.Esito)
        {
            if (itm_Risp.Response.Errore)
            {
                _RispostaWs = $"{itm_Risp.Response.ErroreDescrizione} = {itm_Risp.Response.ErroreComando}";
            }
            else
            {
                _LstSpedizioni = itm_Risp.Response.Dati ?? new List<Spedizione>();
                iRetorno = true;
            }
        }
        else _RispostaWs = itm_Risp.Errore;
        return iRetorno;
    }

    private struct ViaggiFilter
    {
        private short _Societa;
        private string _Filiale;
        private bool _Carico;
        public short Societa { readonly get => _Societa; set => _Societa = value; }
        public string Filiale { readonly get => _Filiale; set => _Filiale = value; }
        public bool Carico { readonly get => _Carico; set => _Carico = value; }
    }
    private struct ViaggioKey
    {
        private short _Societa;
        private short _Anno;
        private string _Filiale;
        private int _Numero;
        public short Societa { readonly get => _Societa; set => _Societa = value; }
        public short Anno { readonly get => _Anno; set => _Anno = value; }
        public string Filiale { readonly get => _Filiale; set => _Filiale = value; }
        public int Numero { readonly get => _Numero; set => _Numero = value; }
    }
    private struct ElencoResponse<T>
    {
        private List<T> _Dati;
        private bool _Errore;
        private string _ErroreDescrizione;
        private string _ErroreComando;
        public List<T> Dati { readonly get => _Dati; set => _Dati = value; }
        public bool Errore { readonly get => _Errore; set => _Errore = value; }
        public string ErroreDescrizione { readonly get => _ErroreDescrizione; set => _ErroreDescrizione = value; }
        public string ErroreComando { readonly get => _ErroreComando; set => _ErroreComando = value; }
    }
}
