/*
 * Sends one ODL element's state to the web service and reports whether it was accepted.
 * UpdateOdlElement packs its arguments into an OdlElementUpdateRequest, together with the company,
 * warehouse and operator held in SyroTo.Classi.Globale. It serializes that request with
 * Newtonsoft.Json into a ProxyRequest carrying the proxy key and posts it to the
 * SetAssociaImmagini controller through ServiceClient. A false result leaves the reason in
 * RispostaWs.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Threading.Tasks;

class OdlElementUpdateService
{
    #region "Strutture"

    /// <summary>
    /// Payload sent as JSON; Newtonsoft serializes these public fields under their own names.
    /// </summary>
    private struct OdlElementUpdateRequest
    {
        public int Codice;
        public short NumeroRiga;
        public short Societa;
        public string Magazzino;
        public string Operatore;
        public CyreNia.Magazzino.Mobile.Library.Comuni.Structs.AnnoFilialeNumero Odl;
        public SyroTo.Classi.Structs.TipoAnnoFilialeNumeroNumeroRiga OdlElemento;
        public string? MotriceNumeroInterno;
        public string? MotriceTarga;
        public string? RimorchioNumeroInterno;
        public string? RimorchioTarga;
        public int QuantitaTotaleUdm;
        public string? AnomaliaCodice;
        public bool Presente;
    }

    /// <summary>
    /// Shape of the Response part of the reply; only the error flag and its two texts are read.
    /// </summary>
    private struct OdlElementUpdateResponse
    {
        public bool Errore { get; set; }
        public string? ErroreDescrizione { get; set; }
        public string? ErroreComando { get; set; }
    }

    #endregion
    #region "Variabili"

    private string WsControllerName = @"SetAssociaImmagini";

    /// <summary>
    /// Written only when a call fails and never cleared, so it describes the latest failure, not
    /// the latest call.
    /// </summary>
    private string m_RispostaWs = "";

    #endregion
    #region "Proprietà"

    public string RispostaWs { get { return m_RispostaWs; } }

    #endregion
    #region "Accesso WebService"

    internal async Task<bool> UpdateOdlElement(int codice, short numeroRiga, 
        short anno, string filiale, int numero,
        string elementoTipo, short elementoAnno, string elementoFiliale, int elementoNumero, short elementoNumeroRiga, 
        string? motriceNumeroInterno, string? motriceTarga, string? rimorchioNumeroInterno, string? rimorchioTarga, 
        int quantitaTotaleUdm, string? anomaliaCodice, bool presente)
    {
        // Odl identifies the order by year, branch and number, while OdlElemento identifies the
        // element by type, year, branch, number and row.
        var dataOut = new OdlElementUpdateRequest()
        {
            Societa = SyroTo.Classi.Globale.Societa,
            Codice = codice,
            NumeroRiga = numeroRiga,
            Magazzino = SyroTo.Classi.Globale.MagazzinoCodice,
            Operatore = SyroTo.Classi.Globale.Operatore,
            Odl = new CyreNia.Magazzino.Mobile.Library.Comuni.Structs.AnnoFilialeNumero(anno, filiale, numero),
            OdlElemento = new SyroTo.Classi.Structs.TipoAnnoFilialeNumeroNumeroRiga(elementoTipo, elementoAnno, elementoFiliale, elementoNumero, elementoNumeroRiga),
            MotriceNumeroInterno = motriceNumeroInterno,
            MotriceTarga = motriceTarga,
            RimorchioNumeroInterno = rimorchioNumeroInterno,
            RimorchioTarga = rimorchioTarga,
            QuantitaTotaleUdm = quantitaTotaleUdm,
            AnomaliaCodice = anomaliaCodice,
            Presente = presente
        };

        var request = new ProxyRequest();

        request.Token = SyroTo.Classi.Globale.ProxyKey;
        // Request receives the payload already turned into a JSON string.
        request.Request = Newtonsoft.Json.JsonConvert.SerializeObject(dataOut);

        var responseBody = await ServiceClient.PostAsync<OdlElementUpdateService.OdlElementUpdateResponse>(this.WsControllerName, request);

        // Esito false is handled first with the wrapper's own Errore text, so Response is not read
        // in that case; only otherwise is the service's Errore flag checked.
        if (responseBody.Esito == false)
        {
            m_RispostaWs = responseBody.Errore;
            return false;
        }

        else if (responseBody.Response.Errore == true)
        {
            // Null parts concatenate as empty strings: a null description with command X gives two
            // newlines followed by X.
            m_RispostaWs = responseBody.Response.ErroreDescrizione + "\n\n" + responseBody.Response.ErroreComando;
            return false;
        }

        return true;
    }

    #endregion
}
