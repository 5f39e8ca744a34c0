/*
 * Sends a list of complete handling units to a web service in one cross-docking post, along with
 * the sector, warehouse, location and reason chosen by the caller. SubmitAsync serializes the
 * request into a ProxyRequest carrying the global proxy token and reports only success or failure.
 * No data comes back, and any error text is kept in RispostaWs.
 */
using System.Net.Http.Json;
using SyroTo.Model;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Collections.Generic;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using System;
using Classi = SyroTo.Classi;

internal class CrossDockingSubmitter()
{
    private string _url = StringTable.Lookup(59382);
    private string _rispostaWs = "";
    public string RispostaWs => _rispostaWs;

    private struct SubmitRequest
    {
        public short Societa { get; set; }
        public string Magazzino { get; set; }
        public string Settore { get; set; }
        public string Causale { get; set; }
        public string Ubicazione { get; set; }
        public string Operatore { get; set; }
        public List<UdmCompleto> Udms { get; set; }
    }

    /// <summary>
    /// Only the error fields are read, because a successful reply carries nothing the caller uses.
    /// </summary>
    private struct SubmitResponse
    {
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    internal async Task<bool> SubmitAsync(String settore, string magazzino, String ubicazione, String causale, List<UdmCompleto> udms)
    {

        // Unlike the lookups, the warehouse comes from the argument rather than Classi.Globale,
        // and the operator is Globale.Operatore rather than OperatoreSpFiliale.
        var body = new SubmitRequest
        {
            Societa = Classi.Globale.Societa,
            Magazzino = magazzino,
            Operatore = Classi.Globale.Operatore,
            Settore = settore,
            Causale = causale,
            Ubicazione = ubicazione,
            Udms = udms
        };

        ProxyRequest request = new();
        request.Token = Classi.Globale.ProxyKey;
        request.Request = JsonConvert.SerializeObject(body);

        var result = await ServiceClient.PostAsync<SubmitResponse>(_url, request);
        if (!result.Esito)
        {
            _rispostaWs = result.Errore!;
            return false;
        }
        else
        {
            if (result.Response!.Errore)
            {
                // This is a service-level error, with description and command joined by a
                // string-table separator. With no error the method falls through to return true.
                _rispostaWs = result.Response!.ErroreDescrizione + StringTable.Lookup(59163) + result.Response!.ErroreComando;
                return false;
            }
        }

        return true;

    }
}
