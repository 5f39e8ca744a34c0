/*
 * Decodes a scanned barcode through the web service and keeps the result. LoadBarcodeDataAsync
 * packs company, warehouse code and barcode into a request, serializes it to JSON inside a
 * ProxyRequest carrying the proxy token, and posts it to the decoding endpoint. A transport or
 * service failure returns false with the text in RispostaWs; success stores the decoded
 * BarcodeData in Dati.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Threading.Tasks;
using SyroTo.Classi.CrossDocking.Enums;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums;
using CyreNia.Magazzino.Mobile.Library.Magazzino.Enums;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

internal class BarcodeDataLoader
{
    /// <summary>
    /// Returns true only when the call goes through and the service reports no error; the optional
    /// list and requested type are passed on to the service unchanged.
    /// </summary>
    internal async Task<bool> LoadBarcodeDataAsync(char[] Barcode, List<DeterminaAncheDaValore> DeterminaAncheDa = null, TipoDato TipoDatoRichiesto = TipoDato.Indefinito)
    {
        // Controllo parametri
        if (DeterminaAncheDa == null) DeterminaAncheDa = new List<DeterminaAncheDaValore>();

        // Dati di input
        var Parametri = new BarcodeRequest
        {
            Societa = SyroTo.Classi.Globale.Societa,
            Magazzino = SyroTo.Classi.Globale.MagazzinoCodice,
            Barcode = Barcode,
            DeterminaAncheDa = DeterminaAncheDa,
            TipoDatoRichiesto = TipoDatoRichiesto,
        };

        // Chiamata WS
        ProxyRequest DatiWs = new ProxyRequest()
        {
            Token = SyroTo.Classi.Globale.ProxyKey,
            Request = Newtonsoft.Json.JsonConvert.SerializeObject(Parametri),
        };
        // Parametri travels as an already-serialized JSON string in the Request field of the proxy
        // envelope.
        ResponseBody<BarcodeResponse> risposta = await ServiceClient.PostAsync<BarcodeResponse>(URL_SelezionaTestata, DatiWs);

        //esito chiamata
        if (risposta.Esito == false)
        {
            // Transport-level failure: only the envelope's error text is kept and Response is not
            // read.
            this.RispostaWs = risposta.Errore;
            return false;
        }

        // Se non sono riuscito a portarmi a casa i dati
        if (risposta.Response.Errore == true)
        {
            // Service-side failure: description and command are joined, separated by
            // Environment.NewLine.
            this.RispostaWs = risposta.Response.ErroreDescrizione + Environment.NewLine + risposta.Response.ErroreComando;
            return false;
        }

        //mi porto a casa dei dati
        this.Dati = risposta.Response.Dati;

        //ritorno
        return true;
    }

    #region Variabili locali

    private string URL_SelezionaTestata = "CrossDocking/DecodificaBarcode";

    #endregion

    #region Variabili Property

    /// <summary>
    /// Starts empty and is set only on failure, so after a later success it can still hold an
    /// earlier error.
    /// </summary>
    public string RispostaWs { get; private set; } = "";
    /// <summary>
    /// Set only on success; after a failure it keeps the last successful value, or the default if
    /// there was none.
    /// </summary>
    public BarcodeData Dati { get; private set; }

    #endregion

    private struct BarcodeRequest
    {
        public short Societa { get; set; }
        public string Magazzino { get; set; }
        public char[] Barcode { get; set; }
        public List<DeterminaAncheDaValore> DeterminaAncheDa { get; set; }
        public TipoDato TipoDatoRichiesto { get; set; }
    }

    /// <summary>
    /// Payload inside ResponseBody; when Errore is true, Dati is ignored.
    /// </summary>
    private struct BarcodeResponse
    {
        public BarcodeData Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    public struct BarcodeData
    {
        public TipiBarCode Tipo { get; set; }
        public string CodicePulito { get; set; }
        public short UdmAnno { get; set; }
        public string UdmGruppo { get; set; }
        public int UdmNumero { get; set; }
        public int BarcodeEntrata { get; set; }
        public Udm Udm { get; set; }
        public SyroTo.Classi.Structs.Ubicazione Ubicazione { get; set; }
        public string Stampante { get; set; }
        public short DocumentoAnno { get; set; }
        public string DocumentoFiliale { get; set; }
        public int DocumentoNumero { get; set; }
        public string SpedizioneTipo { get; set; }
        public short SpedizioneAnno { get; set; }
        public string SpedizioneFiliale { get; set; }
        public int SpedizioneNumero { get; set; }
        public short SpedizioneUdmAnno { get; set; }
        public int SpedizioneUdmNumero { get; set; }
        public short TrasportoAnno { get; set; }
        public string TrasportoFiliale { get; set; }
        public int TrasportoNumero { get; set; }
        public short TrasportoNumeroRiga { get; set; }
        public Azioni Azione { get; set; }
    }
}
