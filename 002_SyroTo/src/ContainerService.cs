/*
 * Posts packing figures and a list of Contenitore for the record keyed by anno, filiale and numero
 * to an endpoint, and reports whether the service accepted them. SaveContainersAsync adds the
 * current company code, serializes everything to JSON inside a ProxyRequest that carries the proxy
 * token, and sends it through ServiceClient. A failure at either check returns false and leaves a
 * message in RispostaWs, which callers read after a false result.
 */
using Newtonsoft.Json;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.Magazzino.Structs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

internal class ContainerService
{
    #region Variabili
    /// <summary>
    /// The endpoint comes from the string table.
    /// </summary>
    private string? _url = StringTable.Lookup(38270);
    private string? _responseWs = "";
    #endregion
    public ContainerService() { }
    /// <summary>
    /// Returns true only when the call result reports Esito and the service's own Errore flag is
    /// false; each of the two failure paths stores its own message before returning false.
    /// </summary>
    internal async Task<System.Boolean> SaveContainersAsync(System.Int16 anno, System.String filiale, System.Int32 numero, System.Int32 colli,
        System.Decimal peso, System.Decimal volume, System.Int32 postiPallet, List<Contenitore> contenitori)
    {
        var struttura = new ContainerRequest
        {
            Societa = SyroTo.Classi.Globale.Societa,
            Anno = anno,
            Filiale = filiale,
            Numero = numero,
            Colli = colli,
            Peso = peso,
            Volume = volume,
            PostiPallet = postiPallet,
            Contenitori = contenitori
        };

        // Chiamata al ws
        ProxyRequest request = new ProxyRequest();
        request.Token = SyroTo.Classi.Globale.ProxyKey;
        // The request struct becomes a JSON string here and travels in the Request property of the
        // proxy envelope, next to the token.
        request.Request = JsonConvert.SerializeObject(struttura);
        ResponseBody<ContainerResponse> ret = await ServiceClient.PostAsync<ContainerResponse>(_url, request);
        // Esito is checked first, and when it is false the service fields in Response are never
        // read; only ret.Errore is kept.
        if (!ret.Esito)
        {
            // Si è verificato un errore
            _responseWs = ret.Errore;
            return false;
        }
        if (ret.Response.Errore)
        {
            // C# string concatenation treats a null part as empty, so with ErroreDescrizione null
            // and ErroreComando "X" the message is just the string-table text followed by "X".
            _responseWs = ret.Response.ErroreDescrizione + StringTable.Lookup(39362) + ret.Response.ErroreComando;
            return false;
        }
        return true;
    }
    #region Proprietà
    /// <summary>
    /// Only the failure paths write the backing field, so after a failed call followed by a
    /// successful one this still returns the earlier message.
    /// </summary>
    public string? RispostaWs { get => _responseWs; }
    #endregion
    #region Struct

    private struct ContainerRequest
    {
        private System.Int16 _societa;
        private System.Int16 _anno;
        private System.String? _filiale;
        private System.Int32 _numero;
        private System.Int32 _colli;
        private System.Decimal _peso;
        private System.Decimal _volume;
        private System.Int32 _postiPallet;
        private List<Contenitore> _contenitori;
        public System.Int16 Societa
        {
            readonly get => _societa;
            set => _societa = value;
        }
        public System.Int16 Anno
        {
            readonly get => _anno;
            set => _anno = value;
        }
        public System.String? Filiale
        {
            readonly get => _filiale;
            set => _filiale = value;
        }
        public System.Int32 Numero
        {
            readonly get => _numero;
            set => _numero = value;
        }
        public System.Int32 Colli
        {
            readonly get => _colli;
            set => _colli = value;
        }
        public System.Decimal Peso
        {
            readonly get => _peso;
            set => _peso = value;
        }
        public System.Decimal Volume
        {
            readonly get => _volume;
            set => _volume = value;
        }
        public System.Int32 PostiPallet
        {
            readonly get => _postiPallet;
            set => _postiPallet = value;
        }
        public List<Contenitore> Contenitori
        {
            readonly get => _contenitori;
            set => _contenitori = value;
        }
    }

    private struct ContainerResponse
    {
        private System.Boolean _errore;
        private System.String? _erroreDescrizione;
        private System.String? _erroreComando;
        public System.Boolean Errore
        {
            readonly get => _errore;
            set => _errore = value;
        }
        public System.String? ErroreDescrizione
        {
            readonly get => _erroreDescrizione;
            set => _erroreDescrizione = value;
        }
        public System.String? ErroreComando
        {
            readonly get => _erroreComando;
            set => _erroreComando = value;
        }
    }
    #endregion
}
