/*
 * Sends a cause code and an udm, tagged with the global company code, to a remote service, and
 * keeps the characteristics it returns. The request is serialized to JSON and wrapped in a proxy
 * request carrying the proxy token. The call returns false on two kinds of failure, each leaving a
 * message in RispostaWs. On true, the caller reads Caratteristiche.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

internal class UdmCauseService
{
    #region " VARIABILI "

    // Dichiarazione variabili ws
    private string _cvRecuperaCaratteristicheUdm = "CvRecuperaCaratteristicheUdm";

    // Variabili di uscita della classe
    private string _rispostaWs = "";
    /// <summary>
    /// Stays null until a call succeeds. A later failed call keeps the earlier value, and a success
    /// does not clear RispostaWs.
    /// </summary>
    private UdmCaratteristiche _caratteristiche = null;

    #endregion

    #region " PROPERTIES "

    public string RispostaWs { get => _rispostaWs; }

    public UdmCaratteristiche Caratteristiche { get => _caratteristiche; }

    #endregion

    #region " STRUTTURE "

    private struct CauseRequest
    {
        public short Societa { get; set; }
        public string Causale { get; set; }
        public UdmCompleto Udm { get; set; }
    }

    private struct CharacteristicsResponse
    {
        public UdmCaratteristiche Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    #endregion

    #region " METODI "

    #region " METODI PUBBLICI "

    /// <summary>
    /// Invia l'udm con la causale e ne recupera le caratteristiche
    /// </summary>
    /// <returns></returns>
    internal async Task<bool> SendUdmWithCause(string causale, UdmCompleto udm)
    {
        // Creo il modello da inviare
        CauseRequest modello = new CauseRequest();
        modello.Societa = Globale.Societa;
        modello.Causale = causale;
        modello.Udm = udm;

        // Invio il modello
        ProxyRequest reqBody = new ProxyRequest();
        reqBody.Token = Globale.ProxyKey;
        // The struct is serialized before wrapping, so the service receives its three properties
        // as one JSON string.
        reqBody.Request = JsonConvert.SerializeObject(modello);

        // Invochiamo l'url ws
        var response = await ServiceClient.PostAsync<CharacteristicsResponse>(_cvRecuperaCaratteristicheUdm, reqBody);

        // Controlliamo il tipo di errore
        if (response.Esito == false)
        {
            // Call-level failure: the message comes from the client wrapper, not from the service
            // payload.
            _rispostaWs = response.Errore;
            return false;
        }
        else if (response.Response.Errore == true)
        {
            // The service answered but flagged an error: the description and the failing command
            // are joined on separate lines.
            _rispostaWs = response.Response.ErroreDescrizione + Environment.NewLine + response.Response.ErroreComando;
            return false;
        }

        // Restituisco
        _caratteristiche = response.Response.Dati;

        // Ritorno la risposta positiva
        return true;
    }

    #endregion

    #endregion

}
