using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Classi.Structs;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

/// <summary>
/// Classe per la gestione del Cross Docking
/// </summary>
internal class UdmQueryService
{
    #region " VARIABILI "

    // Dichiarazione variabili ws
    private string _ctUdmUbicazione = "CtUdmUbicazione";
    /// <summary>
    /// Service names are passed to ServiceClient.PostAsync as they stand, so they must match
    /// the names the service side exposes.
    /// </summary>
    private string _ctOrdineUdm = "CtOrdineUdm";
    private string _ctUdmUbicazioneEvasaBarcode = "CtUdmUbicazioneEvasaBarcode";

    // Variabili di uscita della classe
    private string _rispostaWs = "";
    /// <summary>
    /// Starts as an empty list so Dati is never null before the first successful fetch; a later
    /// fetch can still replace it with whatever the service returns, null included.
    /// </summary>
    private List<Udm> _dati = new List<Udm>();

    #endregion

    #region " PROPERTIES "

    /// <summary>
    /// Holds the text of the last failure only; a successful call does not clear it, so read it
    /// just after a call returned false.
    /// </summary>
    public string RispostaWs { get => _rispostaWs; }

    /// <summary>
    /// Keeps the units from the last successful fetch; a failed fetch leaves the previous list in
    /// place.
    /// </summary>
    public List<Udm> Dati { get => _dati; }

    #endregion

    #region " STRUTTURE "

    /// <summary>
    /// Property names are serialized by Newtonsoft.Json as the JSON field names of the request, so
    /// renaming one changes the payload the service receives.
    /// </summary>
    private struct LocationRequest
    {
        public short Societa { get; set; }
        public Ubicazione Ubicazione { get; set; }
    }

    private struct OrderRequest
    {
        public short Societa { get; set; }
        public short Anno { get; set; }
        public string Filiale { get; set; }
        public int Numero { get; set; }
    }

    private struct ExternalCodeRequest
    {
        public short Societa { get; set; }
        public string CodiceEsterno { get; set; }
        public string Magazzino { get; set; }
    }

    /// <summary>
    /// Field names must match the JSON the service returns; a renamed field stays at its default
    /// after deserialization.
    /// </summary>
    private struct UdmListResponse
    {
        public List<Udm> Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    #endregion

    #region " METODI "

    #region " METODI PUBBLICI "

    /// <summary>
    /// Recupera le udm per ubicazione
    /// </summary>
    /// <param name="ubicazione"></param>
    internal async Task<bool> FetchByLocation(Ubicazione ubicazione)
    {
        // Creo il modello da inviare
        LocationRequest modello = new LocationRequest();
        // The company always comes from Globale, so every request is scoped to the company
        // currently set in the app.
        modello.Societa = Globale.Societa;
        modello.Ubicazione = ubicazione;

        // Invio il modello
        ProxyRequest reqBody = new ProxyRequest();
        reqBody.Token = Globale.ProxyKey;
        // The model travels as a JSON string inside ProxyRequest, serialized once here, next to
        // the proxy token.
        reqBody.Request = JsonConvert.SerializeObject(modello);

        // Invochiamo l'url ws
        var response = await ServiceClient.PostAsync<UdmListResponse>(_ctUdmUbicazione, reqBody);

        // Controlliamo il tipo di errore
        if (response.Esito == false)
        {
            // Transport-level failure: Response is not read on this path, and Dati is left as it
            // was.
            _rispostaWs = response.Errore;
            return false;
        }
        else if (response.Response.Errore == true)
        {
            // Service-level failure: description and command are joined on two lines, e.g. "X" and
            // "Y" give "X\nY"; an empty command still leaves a trailing newline.
            _rispostaWs = response.Response.ErroreDescrizione + Environment.NewLine + response.Response.ErroreComando;
            return false;
        }

        // Restituisco le udm
        _dati = response.Response.Dati;

        // Ritorno la risposta positiva
        return true;
    }

    /// <summary>
    /// Recupera le udm per ordine
    /// </summary>
    /// <param name="anno"></param>
    /// <param name="filiale"></param>
    /// <param name="numero"></param>
    internal async Task<bool> FetchByOrder(short anno, string filiale, int numero)
    {
        // Creo il modello da inviare
        OrderRequest modello = new OrderRequest();
        modello.Societa = Globale.Societa;
        modello.Anno = anno;
        modello.Filiale = filiale;
        modello.Numero = numero;

        // Invio il modello
        ProxyRequest reqBody = new ProxyRequest();
        reqBody.Token = Globale.ProxyKey;
        reqBody.Request = JsonConvert.SerializeObject(modello);

        // Invochiamo l'url ws
        var response = await ServiceClient.PostAsync<UdmListResponse>(_ctOrdineUdm, reqBody);

        // Controlliamo il tipo di errore
        if (response.Esito == false)
        {
            _rispostaWs = response.Errore;
            return false;
        }
        else if (response.Response.Errore == true)
        {
            _rispostaWs = response.Response.ErroreDescrizione + Environment.NewLine + response.Response.ErroreComando;
            return false;
        }

        // Restituisco le udm
        _dati = response.Response.Dati;

        // Ritorno la risposta positiva
        return true;
    }

    /// <summary>
    /// Recupera le udm evase barcode (Cross Docking) per codice esterno
    /// </summary>
    /// <param name="codiceEsterno"></param>
    /// <returns></returns>
    internal async Task<bool> FetchByExternalCode(string codiceEsterno)
    {
        // Creo il modello da inviare
        ExternalCodeRequest modello = new ExternalCodeRequest();
        // Warehouse is also taken from Globale, so the barcode lookup is limited to the current
        // warehouse.
        modello.Societa = Globale.Societa;
        modello.CodiceEsterno = codiceEsterno;
        modello.Magazzino = Globale.MagazzinoCodice;

        // Invio il modello
        ProxyRequest reqBody = new ProxyRequest();
        reqBody.Token = Globale.ProxyKey;
        reqBody.Request = JsonConvert.SerializeObject(modello);

        // Invochiamo l'url ws
        var response = await ServiceClient.PostAsync<UdmListResponse>(_ctUdmUbicazioneEvasaBarcode, reqBody);

        // Controlliamo il tipo di errore
        if (response.Esito == false)
        {
            _rispostaWs = response.Errore;
            return false;
        }
        else if (response.Response.Errore == true)
        {
            _rispostaWs = response.Response.ErroreDescrizione + Environment.NewLine + response.Response.ErroreComando;
            return false;
        }

        // Restituisco le udm
        _dati = response.Response.Dati;

        // Ritorno la risposta positiva
        return true;
    }

    #endregion

    #endregion

}
