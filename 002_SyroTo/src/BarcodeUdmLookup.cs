/*
 * Looks up a scanned barcode on a web service and keeps the handling unit it returns. LookupAsync
 * builds a request from the global company, warehouse and operator settings plus the barcode,
 * wraps it as JSON in a ProxyRequest carrying the global proxy token, and posts it through
 * ServiceClient. The result is a bool: error text goes to RispostaWs and the unit goes to Udm.
 */
using System.Net.Http.Json;
using SyroTo.Model;
using Newtonsoft.Json;
using System.Threading.Tasks;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using System;
using Classi = SyroTo.Classi;

internal class BarcodeUdmLookup()
{
    /// <summary>
    /// The endpoint is resolved from the string table once, when the instance is created.
    /// </summary>
    private string _url = StringTable.Lookup(59155);
    private string _rispostaWs = "";

    /// <summary>
    /// This is set only on failure and never cleared, so after a later success it still holds an
    /// old message. Read it only when LookupAsync returned false.
    /// </summary>
    public string RispostaWs => _rispostaWs;

    /// <summary>
    /// This keeps its default value until a lookup succeeds, and a failed lookup leaves the
    /// previous unit in place.
    /// </summary>
    private Udm _udm;
    public Udm Udm => _udm;

    /// <summary>
    /// JsonConvert.SerializeObject turns these property names into the JSON keys, so renaming them
    /// changes what the service receives.
    /// </summary>
    private struct BarcodeRequest
    {
        public short Societa { get; set; }
        public string Magazzino { get; set; }
        public string OperatoreSpFiliale { get; set; }
        public char[] Barcode { get; set; }
    }

    private struct BarcodeResponse
    {
        public Udm Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    internal async Task<bool> LookupAsync(char[] barcode)
    {

        var body = new BarcodeRequest
        {
            Societa = Classi.Globale.Societa,
            Magazzino = Classi.Globale.MagazzinoCodice,
            OperatoreSpFiliale = Classi.Globale.OperatoreSpFiliale,
            Barcode = barcode
        };

        ProxyRequest request = new();
        request.Token = Classi.Globale.ProxyKey;
        request.Request = JsonConvert.SerializeObject(body);

        var result = await ServiceClient.PostAsync<BarcodeResponse>(_url, request);
        if (!result.Esito)
        {
            _rispostaWs = result.Errore!;
            return false;
        }
        else
        {
            // The transport worked but the service reported its own error. The message joins the
            // description and the command around a string-table separator.
            if (result.Response!.Errore)
            {
                _rispostaWs = result.Response!.ErroreDescrizione + StringTable.Lookup(59068) + result.Response!.ErroreComando;
                return false;
            }
            else
            {
                _udm = result.Response!.Dati;
            }
        }

        return true;

    }
}
