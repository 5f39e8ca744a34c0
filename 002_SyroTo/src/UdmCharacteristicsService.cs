using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

/// <summary>
/// Classe per la gestione del Cross Docking
/// </summary>
internal class UdmCharacteristicsService
{
    #region " VARIABILI "

    // Dichiarazione variabili ws
    private string _cwRecuperaCaratteristiche = "CwRecuperaCaratteristiche";

    // Variabili di uscita della classe
    private string _rispostaWs = "";

    #endregion

    #region " PROPERTIES "

    /// <summary>
    /// Text of the last failure only; a later success leaves it unchanged.
    /// </summary>
    public string RispostaWs { get => _rispostaWs; }

    #endregion

    #region " STRUTTURE "

    /// <summary>
    /// Property names become the JSON field names sent to the service, so they must stay aligned
    /// with what it expects.
    /// </summary>
    private struct CharacteristicsRequest
    {
        public short Societa { get; set; }
        public string Utente { get; set; }
        public List<UdmCompleto> ListaUdmCaratteristiche { get; set; }
    }

    /// <summary>
    /// Carries only the error fields: a successful call returns no data, just true.
    /// </summary>
    private struct ResultResponse
    {
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    #endregion

    #region " METODI "

    #region " METODI PUBBLICI "

    /// <summary>
    /// Invia le udm complete con caratteristiche
    /// </summary>
    /// <param name="udmList"></param>
    /// <returns></returns>
    internal async Task<bool> SendCharacteristics(List<UdmCompleto> udmList)
    {
        // Creo il modello da inviare
        CharacteristicsRequest modello = new CharacteristicsRequest();
        modello.Societa = Globale.Societa;
        // The user comes from Globale, so the send is attributed to whoever is logged in on the
        // device.
        modello.Utente = Globale.Utente;
        // The caller's list is serialized as it is, with no check on null or empty.
        modello.ListaUdmCaratteristiche = udmList;

        // Invio il modello
        ProxyRequest reqBody = new ProxyRequest();
        reqBody.Token = Globale.ProxyKey;
        reqBody.Request = JsonConvert.SerializeObject(modello);

        // Invochiamo l'url ws
        var response = await ServiceClient.PostAsync<ResultResponse>(_cwRecuperaCaratteristiche, reqBody);

        // Controlliamo il tipo di errore
        if (response.Esito == false)
        {
            _rispostaWs = response.Errore;
            return false;
        }
        else if (response.Response.Errore == true)
        {
            // Description and command joined on separate lines, as in the other cross-docking
            // calls.
            _rispostaWs = response.Response.ErroreDescrizione + Environment.NewLine + response.Response.ErroreComando;
            return false;
        }

        // Ritorno la risposta positiva
        return true;
    }

    #endregion

    #endregion

}
