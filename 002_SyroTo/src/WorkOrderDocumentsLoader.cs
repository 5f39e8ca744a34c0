/*
 * Loads the list of work-order documents for the current company and warehouse from a web service.
 * LoadAsync takes no arguments: it builds the request from Classi.Globale and posts it with the
 * global proxy token through ServiceClient. On success it replaces Info with the list in the
 * reply. On failure it leaves Info as it was and puts the error text in RispostaWs.
 */
using System.Net.Http.Json;
using SyroTo.Model;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Collections.Generic;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using System;
using Classi = SyroTo.Classi;

internal class WorkOrderDocumentsLoader()
{
    private string _url = StringTable.Lookup(40455);
    private string _rispostaWs = "";
    public string RispostaWs => _rispostaWs;

    /// <summary>
    /// This starts as an empty list so Info can be read before the first load. Each successful load
    /// replaces the reference instead of adding to it, so a caller holding the old list keeps the
    /// old contents.
    /// </summary>
    private List<OrdineDiLavoroDocumento> _info = new List<OrdineDiLavoroDocumento>();
    public List<OrdineDiLavoroDocumento> Info => _info;

    private struct WorkOrderRequest
    {
        public short Societa { get; set; }
        public string Magazzino { get; set; }
    }

    private struct WorkOrderResponse
    {
        public List<OrdineDiLavoroDocumento> Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    internal async Task<bool> LoadAsync()
    {
        var body = new WorkOrderRequest
        {
            Societa = Classi.Globale.Societa,
            Magazzino = Classi.Globale.MagazzinoCodice
        };

        ProxyRequest request = new();
        request.Token = Classi.Globale.ProxyKey;
        request.Request = JsonConvert.SerializeObject(body);

        var result = await ServiceClient.PostAsync<WorkOrderResponse>(_url, request);
        if (!result.Esito)
        {
            _rispostaWs = result.Errore!;
            return false;
        }
        else
        {
            if (result.Response!.Errore)
            {
                // The service answered but flagged an error. Its description and command are
                // joined by a string-table separator.
                _rispostaWs = result.Response!.ErroreDescrizione + StringTable.Lookup(40758) + result.Response!.ErroreComando;
                return false;
            }
            else
            {
                _info = result.Response!.Dati;
            }
        }

        return true;

    }
}
