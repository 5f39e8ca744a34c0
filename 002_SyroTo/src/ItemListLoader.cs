/*
 * Fetches a list of item strings for a given company code from a web service. LoadItems posts an
 * ItemsRequest as JSON inside a ProxyRequest carrying the proxy token. On success it replaces
 * Items with the service's list. On either kind of failure it leaves Items unchanged and puts the
 * reason in RispostaWs.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

internal class ItemListLoader
{
    private string endpoint = StringTable.Lookup(59115);
    private string risposta = "";
    /// <summary>
    /// Starts empty, so Items returns a list rather than null before any successful load.
    /// </summary>
    private List<string> items = new List<string>();
    public string RispostaWs => this.risposta;
    public List<string> Items => this.items;
    /// <summary>
    /// Uses the companyCode argument, not Globale.Societa, so the caller chooses which company's
    /// items to request.
    /// </summary>
    internal async Task<bool> LoadItems(short companyCode)
    {
        var body = new ItemsRequest
        {
            Societa = companyCode
        };
        ResponseBody<ItemsResult> responseBody = await ServiceClient.PostAsync<ItemsResult>(endpoint, new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(body)
        });
        if (!responseBody.Esito)
        {
            risposta = responseBody.Errore;
            return false;
        }
        ItemsResult response = responseBody.Response;
        // The list object from the reply is stored directly and replaces the previous one.
        if (!response.Errore)
        {
            items = response.Items;
            return true;
        }
        // The failure message is the description, then a StringTable string, then the failing
        // command.
        risposta = response.ErroreDescrizione + StringTable.Lookup(58907) + response.ErroreComando;
        return false;
    }
    private struct ItemsRequest
    {
        private short societa;
        public short Societa
        {
            readonly get
            {
                return this.societa;
            }
            set
            {
                this.societa = value;
            }
        }
    }
    private struct ItemsResult
    {
        private List<string> items;
        private bool errore;
        private string erroreDescrizione;
        private string erroreComando;
        public List<string> Items
        {
            readonly get
            {
                return this.items;
            }
            set
            {
                this.items = value;
            }
        }
        public bool Errore
        {
            readonly get
            {
                return this.errore;
            }
            set
            {
                this.errore = value;
            }
        }
        public string ErroreDescrizione
        {
            readonly get
            {
                return this.erroreDescrizione;
            }
            set
            {
                this.erroreDescrizione = value;
            }
        }
        public string ErroreComando
        {
            readonly get
            {
                return this.erroreComando;
            }
            set
            {
                this.erroreComando = value;
            }
        }
    }
}
