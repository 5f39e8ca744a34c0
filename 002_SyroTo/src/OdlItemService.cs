/*
 * Loads the element rows of one ODL from the web service so the caller can read them through
 * Items. LoadItems builds an ItemListRequest from the given year, branch and number, plus company,
 * warehouse and operator from SyroTo.Classi.Globale. It serializes that request into a
 * ProxyRequest with the proxy key and posts it to the GetAssociaImmagini controller via
 * ServiceClient. On success Items is replaced by the returned list; on failure RispostaWs holds
 * the error text and Items keeps its previous contents.
 */
using Newtonsoft;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

class OdlItemService
{
    #region "Strutture"

    private struct ItemListRequest
    {
        public short Societa;
        public string Magazzino;
        public string Operatore;
        public CyreNia.Magazzino.Mobile.Library.Comuni.Structs.AnnoFilialeNumero Odl;
    }

    private struct ItemListResponse
    {
        public List<ItemRecord>? Dati { get; set; }
        public bool Errore { get; set; }
        public string? ErroreDescrizione { get; set; }
        public string? ErroreComando { get; set; }
    }

    /// <summary>
    /// One element row as returned by the service; it holds the same fields that
    /// OdlElementUpdateService sends, plus the unit entries and the images as raw bytes.
    /// </summary>
    public struct ItemRecord
    {
        public int Codice { get; set; }
        public short NumeroRiga { get; set; }

        public string ElementoTipo { get; set; }
        public short ElementoAnno { get; set; }
        public string ElementoFiliale { get; set; }
        public int ElementoNumero { get; set; }
        public short ElementoNumeroRiga { get; set; }

        public string? MotriceNumeroInterno { get; set; }
        public string? MotriceTarga { get; set; }
        public string? RimorchioNumeroInterno { get; set; }
        public string? RimorchioTarga { get; set; }
        public int QuantitaTotaleUdm { get; set; }

        public string? AnomaliaCodice { get; set; }

        public bool Presente { get; set; }

        public List<UdmEntry> LstUdm { get; set; }

        public List<byte[]> LstImmagini { get; set; }
    }

    public struct UdmEntry
    {
        public int quantity;
        public string unitCode;
        public bool Estratto;
        public int Numero;
        public string CodiceEsterno;
    }

    #endregion
    #region "Variabili"

    private string WsControllerName = @"GetAssociaImmagini";

    private string m_RispostaWs = "";
    /// <summary>
    /// Starts as an empty list so Items is not null before the first successful load.
    /// </summary>
    private List<ItemRecord> m_Items = new List<ItemRecord>();

    #endregion
    #region "Proprietà"

    public string RispostaWs { get { return m_RispostaWs; } }
    public List<ItemRecord> Items { get { return m_Items; } }

    #endregion
    #region "Accesso WebService"

    internal async Task<bool> LoadItems(short year, string branch, int number)
    {
        var dataOut = new ItemListRequest()
        {
            Societa = SyroTo.Classi.Globale.Societa,
            Magazzino = SyroTo.Classi.Globale.MagazzinoCodice,
            Operatore = SyroTo.Classi.Globale.Operatore,
            Odl = new CyreNia.Magazzino.Mobile.Library.Comuni.Structs.AnnoFilialeNumero(year, branch, number)
        };


        var request = new ProxyRequest();

        request.Token = SyroTo.Classi.Globale.ProxyKey;
        request.Request = Newtonsoft.Json.JsonConvert.SerializeObject(dataOut);

        var responseBody = await ServiceClient.PostAsync<OdlItemService.ItemListResponse>(this.WsControllerName, request);

        // Esito false uses the wrapper's error text and skips Response; only when Esito holds is
        // the service's own Errore flag checked.
        if (responseBody.Esito == false)
        {
            m_RispostaWs = responseBody.Errore;
            return false;
        }

        else if (responseBody.Response.Errore == true)
        {
            // A null description or command adds nothing, leaving just the two newlines and the
            // other text.
            m_RispostaWs = responseBody.Response.ErroreDescrizione + "\n\n" + responseBody.Response.ErroreComando;
            return false;
        }

        else
        {
            // Dati is nullable and assigned without a check, so after a successful call Items can
            // be null if the reply carried no list.
            m_Items = responseBody.Response.Dati;
        }

        return true;
    }

    #endregion
}
