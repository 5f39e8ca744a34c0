/*
 * Looks up barcode records for an external code. LoadBarcodes builds a BarcodeRequest from the
 * global company and the given code, wraps its Newtonsoft JSON text in a ProxyRequest with the
 * global proxy key, and posts it through ServiceClient.PostAsync to a fixed path. The reply is
 * read as a BarcodeResponse. A failure at either the call level or the service level sets
 * RispostaWs and returns false, while success replaces the public Barcodes list. Callers await
 * LoadBarcodes and then read Barcodes or RispostaWs from the same instance, because both are state
 * that persists between calls.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using SyroTo.Classi;
using SyroTo.Model;

internal class BarcodeService
{
    #region Struct Locali
    /// <summary>
    /// Payload sent to the service. Newtonsoft serializes public properties by default, so the JSON
    /// carries Societa and CodiceEsterno and not the private backing field.
    /// </summary>
    private struct BarcodeRequest
    {
        /// <summary>
        /// Societa dell'utente
        /// </summary>
        private short codsocieta;
        public short Societa
        {
            readonly get { return this.codsocieta; }
            set { this.codsocieta = value; }
        }

        public string CodiceEsterno 
        { 
            readonly get; 
            set; 
        }
    }

    /// <summary>
    /// Shape the reply is read into. When Errore is set, ErroreDescrizione and ErroreComando are
    /// joined into RispostaWs and Barcodes is not used.
    /// </summary>
    private struct BarcodeResponse
    {
        private List<BarcodeItem> barcodes;
        public List<BarcodeItem> Barcodes
        {
            readonly get { return this.barcodes; }
            set { this.barcodes = value; }
        }

        public bool Errore
        {
            readonly get;
            set;
        }

        public string ErroreDescrizione
        {
            readonly get;
            set;
        }

        public string ErroreComando
        {
            readonly get;
            set;
        }
    }

    /// <summary>
    /// Public value type, so items read from Barcodes are copies. An assignment such as
    /// Barcodes[0].Tipo = x does not compile, and changing an item means reading it out, editing it
    /// and storing it back into the list.
    /// </summary>
    public struct BarcodeItem
    {
        private string tipo;
        public string Tipo
        {
            readonly get { return this.tipo; }
            set { this.tipo = value; }
        }

        private short anno;
        public short Anno
        {
            readonly get { return this.anno; }
            set { this.anno = value; }
        }

        private string filiale;
        public string Filiale
        {
            readonly get { return this.filiale; }
            set { this.filiale = value; }
        }

        private int numero;
        public int Numero
        {
            readonly get { return this.numero; }
            set { this.numero = value; }
        }

        private short numeroriga;
        public short NumeroRiga
        {
            readonly get { return this.numeroriga; }
            set { this.numeroriga = value; }
        }

        private int udm;
        /// <summary>
        /// Numero dell'udm: both attributes fix its JSON key "Udm" for whichever serializer reads
        /// or writes the item.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Udm")]
        [System.Text.Json.Serialization.JsonPropertyName("Udm")]
        public int Udm
        {
            readonly get { return this.udm; }
            set { this.udm = value; }
        }

        private string codiceesterno;
        public string CodiceEsterno
        {
            readonly get { return this.codiceesterno; }
            set { this.codiceesterno = value; }
        }

        private DateTime documentodata;
        public DateTime DocumentoData
        {
            readonly get { return this.documentodata; }
            set { this.documentodata = value; }
        }

        private string documentonumero;
        public string DocumentoNumero
        {
            readonly get { return this.documentonumero; }
            set { this.documentonumero = value; }
        }

        private DateTime caricodataora;
        public DateTime CaricoDataOra
        {
            readonly get { return this.caricodataora; }
            set { this.caricodataora = value; }
        }

        private string caricoragionesociale;
        public string CaricoRagioneSociale
        {
            readonly get { return this.caricoragionesociale; }
            set { this.caricoragionesociale = value; }
        }

        private string caricoindirizzo;
        public string CaricoIndirizzo
        {
            readonly get { return this.caricoindirizzo; }
            set { this.caricoindirizzo = value; }
        }

        private string caricocap;
        public string CaricoCap
        {
            readonly get { return this.caricocap; }
            set { this.caricocap = value; }
        }

        private string caricolocalita;
        public string CaricoLocalita
        {
            readonly get { return this.caricolocalita; }
            set { this.caricolocalita = value; }
        }

        private string caricoprovincia;
        public string CaricoProvincia
        {
            readonly get { return this.caricoprovincia; }
            set { this.caricoprovincia = value; }
        }

        private string cariconazione;
        public string CaricoNazione
        {
            readonly get { return this.cariconazione; }
            set { this.cariconazione = value; }
        }

        private DateTime scaricodataora;
        public DateTime ScaricoDataOra
        {
            readonly get { return this.scaricodataora; }
            set { this.scaricodataora = value; }
        }

        private string scaricoragionesociale;
        public string ScaricoRagioneSociale
        {
            readonly get { return this.scaricoragionesociale; }
            set { this.scaricoragionesociale = value; }
        }

        private string scaricoindirizzo;
        public string ScaricoIndirizzo
        {
            readonly get { return this.scaricoindirizzo; }
            set { this.scaricoindirizzo = value; }
        }

        private string scaricocap;
        public string ScaricoCap
        {
            readonly get { return this.scaricocap; }
            set { this.scaricocap = value; }
        }

        private string scaricolocalita;
        public string ScaricoLocalita
        {
            readonly get { return this.scaricolocalita; }
            set { this.scaricolocalita = value; }
        }

        private string scaricoprovincia;
        public string ScaricoProvincia
        {
            readonly get { return this.scaricoprovincia; }
            set { this.scaricoprovincia = value; }
        }

        private string scariconazione;
        public string ScaricoNazione
        {
            readonly get { return this.scariconazione; }
            set { this.scariconazione = value; }
        }
    }
    #endregion

    /// <summary>
    /// Path handed unchanged to ServiceClient.PostAsync on every call.
    /// </summary>
    private string urlGetCatalogoBarcode = "APIFunzioni/Catalogo/GetCatalogoBarcode";

    /// <summary>
    /// Holds the last failure message. It is set only on failure and never cleared, so after a
    /// later success it still shows the earlier error.
    /// </summary>
    public string RispostaWs { get; private set; } = "";

    /// <summary>
    /// Starts empty and is replaced as a whole only when a call succeeds. A failed call leaves the
    /// previous list in place.
    /// </summary>
    public List<BarcodeService.BarcodeItem> Barcodes { get; private set; } = new List<BarcodeService.BarcodeItem>();

    internal async Task<bool> LoadBarcodes(string codiceesterno)
    {
        // Societa is read from Globale.Societa at call time, so the request carries whatever
        // company is current when the load runs.
        BarcodeService.BarcodeRequest arg = new()
        {
            Societa = Globale.Societa,
            CodiceEsterno = codiceesterno
        };

        // The request travels as a JSON string inside the DTO, not as a nested object, next to
        // Globale.ProxyKey as the token.
        ProxyRequest dto = new ProxyRequest()
        {
            Token = Globale.ProxyKey,
            Request = Newtonsoft.Json.JsonConvert.SerializeObject(arg)
        };

        var ris = await ServiceClient.PostAsync<BarcodeService.BarcodeResponse>(urlGetCatalogoBarcode, dto);
        // First check is for a failed call. Response is not read in this branch, and the
        // envelope's own Errore text is kept instead.
        if (!ris.Esito)
        {
            RispostaWs = ris.Errore;
            return false;
        }

        // Second check is for a call that went through but where the service flagged an error. For
        // example, ErroreDescrizione "A" and ErroreComando "B" give "A - B". If both are null the
        // result is " - ", because C# concatenation treats null as empty.
        if (ris.Response.Errore)
        {
            RispostaWs = ris.Response.ErroreDescrizione + " - " + ris.Response.ErroreComando;
            return false;
        }

        // The list is taken from the response without a null check, so Barcodes becomes whatever
        // the response holds, including null if that field was left unset.
        Barcodes = ris.Response.Barcodes;
        return true;
    }
}
