/*
 * Asks the crossdocking UdmAllocaRackNonPiena endpoint to act on a UDM of a work-order element at
 * a given location, and reports the outcome as a bool. AssignLocationAsync combines the session
 * values from Globale with the caller's arguments in a LocationRequest. It serializes that request
 * to JSON inside a ProxyRequest carrying the proxy token, then posts it through ServiceClient. A
 * failure at either level, the call itself or the Errore flag in the reply, returns false and
 * leaves a message in RispostaWs for the caller to read.
 */
using System;
using SyroTo.Classi;
using SyroTo.Classi.Structs;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

/// <summary>
/// Ritorna True se il servizio è andato a segno.
/// </summary>
internal class LocationAssignService
{
    /// <summary>
    /// Request body for the endpoint; JsonConvert uses the property names as JSON keys, so renaming
    /// a property changes what the endpoint receives.
    /// </summary>
    private struct LocationRequest
    {
        public short Societa { get; set; }
        public string Magazzino { get; set; }
        public string Operatore { get; set; }
        public short Anno { get; set; }
        public string Gruppo { get; set; }
        public int Numero { get; set; }
        public short NumeroElemento { get; set; }
        public SyroTo.Classi.Structs.Ubicazione Ubicazione { get; set; }
        public UdmCompleto UdmComposizione { get; set; }
        public short UdmId { get; set; }
        public OrdineDiLavoroDocumento OdlDocumento { get; set; }
    }

    /// <summary>
    /// Reply body that PostAsync deserializes; Errore alone decides the outcome, and the two text
    /// fields are joined only to build the message.
    /// </summary>
    private struct AssignResult
    {
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    /// <summary>
    /// The URL is set once per instance from Globale.Url when the object is created, so a later
    /// change to Globale.Url does not reach an existing instance.
    /// </summary>
    string _URL = SyroTo.Classi.Globale.Url + "/crossdocking/UdmAllocaRackNonPiena";
    private string _RispostaWs = "";

    internal async Task<bool> AssignLocationAsync(short pAnno, 
                                                  string pGruppo,
                                                  int pNumero, 
                                                  short pElemento, 
                                                  SyroTo.Classi.Structs.Ubicazione pUbicazione, 
                                                  UdmCompleto pUdmComposizione, 
                                                  short pUdmId, 
                                                  OrdineDiLavoroDocumento pOdlDocumento)
    {

        var Param = new LocationRequest
        {
            Societa = Globale.Societa,
            Magazzino = Globale.MagazzinoCodice,
            Operatore = Globale.Operatore,
            Anno = pAnno,
            Gruppo = pGruppo,
            Numero = pNumero,
            NumeroElemento = pElemento,
            Ubicazione = pUbicazione,
            UdmComposizione = pUdmComposizione,
            UdmId = pUdmId,
            OdlDocumento = pOdlDocumento
        };
        var Req = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(Param)
        };

        var RetVal = await ServiceClient.PostAsync<AssignResult>(_URL, Req).ConfigureAwait(true);

        // This outer check runs before Response is read, and when the call itself reports failure,
        // its own Errore text is the message kept.
        if (!RetVal.Esito)
        {
            this._RispostaWs = RetVal.Errore;
            return false;
        }

        if (RetVal.Response.Errore)
        {
            // For example, ErroreDescrizione "X" and ErroreComando "Y" are stored as "X - Y".
            this._RispostaWs = RetVal.Response.ErroreDescrizione + " - " + RetVal.Response.ErroreComando;
            return false;
        }

        return true;
    }

    /// <summary>
    /// The message is written only on failure, so it is meaningful right after a false result; a
    /// later success leaves the previous message in place.
    /// </summary>
    public string RispostaWs
    {
        get => this._RispostaWs;
    }
}
