/*
 * Sends a label-print request for a UDM to the udm/StampaEtichettaUnitaLogistica endpoint and
 * keeps the container data that comes back. PrintLabelAsync builds a PrintRequest from the session
 * company and warehouse plus the printer, the UDM and the selection flag. It wraps that request's
 * JSON in a ProxyRequest with the proxy token and posts it through ServiceClient. On success the
 * reply's Dati is stored and exposed through Dati; on failure the message goes to RispostaWs and
 * the method returns false.
 */
using System;
using System.Collections.Generic;
using SyroTo.Classi;
using SyroTo.Classi.Structs;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

/// <summary>
/// Ritorna un boolean di esito.
/// </summary>
internal class UdmLabelPrintService
{
    private struct PrintRequest
    {
        public short Societa { get; set; }
        public string Magazzino { get; set; }
        public string Stampante { get; set; }
        /// <summary>
        /// Serialized under the JSON key "Udm" instead of the property name UdmItem.
        /// </summary>
        [JsonProperty("Udm")]
        public CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.Udm UdmItem { get; set; }
        public bool Selezionamento { get; set; }
    }

    private struct PrintResult
    {
        public ContainerData Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    /// <summary>
    /// Public because the Dati property exposes it; Elemento and Caratteristiche are filled
    /// straight from the reply.
    /// </summary>
    public struct ContainerData
    {
        public Contenitore Elemento { get; set; }
        public List<OrdineDiLavoroDocumento> Caratteristiche { get; set; }
    }

    string _URL = SyroTo.Classi.Globale.Url + "/udm/StampaEtichettaUnitaLogistica";
    private string _RispostaWs = "";
    private ContainerData _Dati;

    internal async Task<bool> PrintLabelAsync(string pStampante, 
                                              CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.Udm pUdm,
                                              bool pSelezionamento)
    {
        var Param = new PrintRequest
        {
            Societa = Globale.Societa,
            Magazzino = Globale.MagazzinoCodice,
            Stampante = pStampante,
            UdmItem = pUdm,
            Selezionamento = pSelezionamento
        };

        var Req = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(Param)
        };

        var RetVal = await ServiceClient.PostAsync<PrintResult>(_URL, Req).ConfigureAwait(true);

        if (!RetVal.Esito)
        {
            this._RispostaWs = RetVal.Errore;
            return false;
        }

        if (RetVal.Response.Errore)
        {
            this._RispostaWs = RetVal.Response.ErroreDescrizione + " - " + RetVal.Response.ErroreComando;
            return false;
        }

        // Dati is assigned only here, so it holds its default value until a call succeeds, and
        // after a failed call it still holds the data from the last success.
        this._Dati = RetVal.Response.Dati;

        return true;
    }

    public string RispostaWs
    {
        get => this._RispostaWs;
    }

    public ContainerData Dati
    {
        get => this._Dati;
    }
}
