/*
 * Fetches header information for the record identified by anno, filiale and numero from a fixed
 * path under Globale.Url. QueryHeaderAsync sends the current company code with those keys as a
 * JSON string inside a ProxyRequest, checks the call result and then the service's Errore flag,
 * and only on full success replaces InfoTestata with the returned Dati. RispostaWs and InfoTestata
 * are state kept on the instance between calls: read them after awaiting QueryHeaderAsync,
 * RispostaWs after a false result and InfoTestata after a true one.
 */
using Newtonsoft.Json;
using SyroTo.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

internal class HeaderQueryService
{
    #region Variabili
    /// <summary>
    /// The endpoint is fixed per instance and built once from Globale.Url when the object is created.
    /// </summary>
    private string? _url = $"{SyroTo.Classi.Globale.Url}Documenti/DocumentoTrasporto/InfoTestata";
    private string? _responseWs = "";
    /// <summary>
    /// Starts as an empty list so InfoTestata is not null before the first successful query.
    /// </summary>
    private List<DocumentHeader> _infoTes = new();
    #endregion
    public HeaderQueryService() { }

    /// <summary>
    /// Returns false and keeps the previous InfoTestata when either the call or the service reports
    /// an error; the list is replaced only on the true path.
    /// </summary>
    internal async Task<System.Boolean> QueryHeaderAsync(System.Int16 anno, System.String filiale, System.Int32 numero)
    {
        // Societa comes from Globale at call time; the other three keys are the caller's
        // arguments.
        var struttura = new HeaderRequest
        {
            Societa = SyroTo.Classi.Globale.Societa,
            Anno = anno,
            Filiale = filiale,
            Numero = numero
        };

        // Chiamata al ws
        ProxyRequest request = new ProxyRequest();
        request.Token = SyroTo.Classi.Globale.ProxyKey;
        request.Request = JsonConvert.SerializeObject(struttura);
        // The reply is read in the HeaderResponse shape, with Dati holding the header rows next to
        // the three error fields.
        ResponseBody<HeaderResponse> ret = await ServiceClient.PostAsync<HeaderResponse>(_url, request);
        if (!ret.Esito)
        {
            // Si è verificato un errore
            _responseWs = ret.Errore;
            return false;
        }

        if (ret.Response.Errore)
        {
            // A null part concatenates as empty: with ErroreDescrizione "Not found" and
            // ErroreComando null the message becomes "Not found - ".
            _responseWs = ret.Response.ErroreDescrizione + " - " + ret.Response.ErroreComando;
            return false;
        }
        // The list reference from the response is stored as is, so InfoTestata and the response
        // share the same list object.
        _infoTes = ret.Response.Dati;
        return true;
    }
    #region Propietà
    /// <summary>
    /// Holds the message of the most recent failure; a later success leaves it unchanged.
    /// </summary>
    public string? RispostaWs { get => _responseWs; }
    /// <summary>
    /// Returns the stored list itself, so a caller that adds or removes items changes what this
    /// instance exposes.
    /// </summary>
    public List<DocumentHeader> InfoTestata { get => _infoTes; }
    #endregion
    #region Classi
    #region Struct Richiesta
    /// <summary>
    /// The readonly getters mark these reads as not changing the struct, so they can be called on a
    /// readonly instance without a defensive copy.
    /// </summary>
    private struct HeaderRequest
    {
        private System.Int16 _societa;
        private System.Int16 _anno;
        private System.String? _filiale;
        private System.Int32 _numero;
        public System.Int16 Societa
        {
            readonly get => _societa;
            set => _societa = value;
        }
        public System.Int16 Anno
        {
            readonly get => _anno;
            set => _anno = value;
        }
        public System.String? Filiale
        {
            readonly get => _filiale;
            set => _filiale = value;
        }
        public System.Int32 Numero
        {
            readonly get => _numero;
            set => _numero = value;
        }
    }
    #endregion
    #region Struct

    private struct HeaderResponse
    {
        private System.Collections.Generic.List<DocumentHeader> _dati;
        private System.Boolean _errore;
        private System.String? _erroreDescrizione;
        private System.String? _erroreComando;

        public System.Collections.Generic.List<DocumentHeader> Dati
        {
            readonly get => _dati;
            set => _dati = value;
        }
        public System.Boolean Errore
        {
            readonly get => _errore;
            set => _errore = value;
        }
        public System.String? ErroreDescrizione
        {
            readonly get => _erroreDescrizione;
            set => _erroreDescrizione = value;
        }
        public System.String? ErroreComando
        {
            readonly get => _erroreComando;
            set => _erroreComando = value;
        }
    }

    /// <summary>
    /// A value type: elements of InfoTestata are copies, so assigning a property through the list
    /// indexer, such as InfoTestata[0].Stato = "x", does not compile; read the element into a
    /// variable, change it, and assign it back.
    /// </summary>
    public struct DocumentHeader
    {
        private System.Int16 _anno;
        private System.String? _filiale;
        private System.Int32 _numero;
        private System.String? _stato;
        private System.String? _riferimenti;
        private System.String? _riferimento;
        private System.String? _documentoClienteNumero;
        /// <summary>
        /// As a struct field this defaults to DateTime.MinValue when never assigned, and it cannot
        /// be null.
        /// </summary>
        private System.DateTime _documentoClienteData;
        private System.String? _documentoCliente;
        private System.Int32 _clienteCodice;
        private System.String? _clienteRagioneSociale;
        private System.String? _causaleCodice;
        private System.String? _destinatarioDescrizione;
        private System.String? _destinazioneDescrizione;
        private System.Int32 _numeroSegnacolli;
        private System.String? _trasportoGenerato;
        private System.String? _trasportoGeneratoTipo;
        private System.String? _trasportoGeneratoNumeroFormattato;
        private System.String? _trasportoGeneratoStato;

        public System.Int16 Anno
        {
            readonly get => _anno;
            set => _anno = value;
        }
        public System.String? Filiale
        {
            readonly get => _filiale;
            set => _filiale = value;
        }
        public System.Int32 Numero
        {
            readonly get => _numero;
            set => _numero = value;
        }
        public System.String? Stato
        {
            readonly get => _stato;
            set => _stato = value;
        }
        public System.String? Riferimenti
        {
            readonly get => _riferimenti;
            set => _riferimenti = value;
        }
        public System.String? Riferimento
        {
            readonly get => _riferimento;
            set => _riferimento = value;
        }
        public System.String? DocumentoClienteNumero
        {
            readonly get => _documentoClienteNumero;
            set => _documentoClienteNumero = value;
        }
        public System.DateTime DocumentoClienteData
        {
            readonly get => _documentoClienteData;
            set => _documentoClienteData = value;
        }
        public System.String? DocumentoCliente
        {
            readonly get => _documentoCliente;
            set => _documentoCliente = value;
        }
        public System.Int32 ClienteCodice
        {
            readonly get => _clienteCodice;
            set => _clienteCodice = value;
        }
        public System.String? ClienteRagioneSociale
        {
            readonly get => _clienteRagioneSociale;
            set => _clienteRagioneSociale = value;
        }
        public System.String? CausaleCodice
        {
            readonly get => _causaleCodice;
            set => _causaleCodice = value;
        }
        public System.String? DestinatarioDescrizione
        {
            readonly get => _destinatarioDescrizione;
            set => _destinatarioDescrizione = value;
        }
        public System.String? DestinazioneDescrizione
        {
            readonly get => _destinazioneDescrizione;
            set => _destinazioneDescrizione = value;
        }
        public System.Int32 NumeroSegnacolli
        {
            readonly get => _numeroSegnacolli;
            set => _numeroSegnacolli = value;
        }
        public System.String? TrasportoGenerato
        {
            readonly get => _trasportoGenerato;
            set => _trasportoGenerato = value;
        }
        public System.String? TrasportoGeneratoTipo
        {
            readonly get => _trasportoGeneratoTipo;
            set => _trasportoGeneratoTipo = value;
        }
        public System.String? TrasportoGeneratoNumeroFormattato
        {
            readonly get => _trasportoGeneratoNumeroFormattato;
            set => _trasportoGeneratoNumeroFormattato = value;
        }
        public System.String? TrasportoGeneratoStato
        {
            readonly get => _trasportoGeneratoStato;
            set => _trasportoGeneratoStato = value;
        }
    }
    #endregion
    #endregion
}
