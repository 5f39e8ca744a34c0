/// <summary>
/// Fetches the current operator's settings from a remote service and keeps them for later reads.
/// LoadAsync builds a request from session-wide values in Globale plus the given warehouse and
/// equipment codes. It serializes that request to JSON, wraps it with the proxy key, and posts it
/// to serviceUrl. On success the returned record is stored and exposed through Parametri. On
/// failure a message is stored and exposed through RispostaWs. Callers should check LoadAsync's
/// return value before reading Parametri, because the record stays at its default until a call
/// succeeds.
/// </summary>
internal class OperatorSettingsLoader
{
    /// <summary>
    /// Payload sent to the service. Three of its five values come from Globale at call time, so
    /// changing Globale between calls changes what the next call sends.
    /// </summary>
    private struct SettingsRequest
    {
        public short Societa { get; set; }
        public string Operatore { get; set; }
        public string Magazzino { get; set; }
        public string Attrezzatura { get; set; }
        public bool MagazzinoAbilitato { get; set; }
    }

    /// <summary>
    /// Result carried inside the service response. Errore marks a failure reported by the service
    /// itself, separate from the Esito flag on the outer ResponseBody.
    /// </summary>
    private struct SettingsResult
    {
        public OperatorSettingsLoader.OperatorSettings Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    /// <summary>
    /// Returns true only when both failure levels are clear: first the outer Esito flag, then the
    /// inner Errore flag. Exceptions thrown while posting are not caught here, so they reach the
    /// caller.
    /// </summary>
    internal async System.Threading.Tasks.Task<bool> LoadAsync(string magazzino, string attrezzatura)
    {
        OperatorSettingsLoader.SettingsRequest settingsRequest = new OperatorSettingsLoader.SettingsRequest() { Societa = SyroTo.Classi.Globale.Societa, Operatore = SyroTo.Classi.Globale.Operatore, Magazzino = magazzino, Attrezzatura = attrezzatura, MagazzinoAbilitato = SyroTo.Classi.Globale.MagazzinoAbilitato };

        // The request is serialized to a string before being assigned. The outgoing body therefore
        // carries the request as a JSON string nested inside the outer object, not as a nested
        // object.
        var requestBody = new ProxyRequest
        {
            Token = SyroTo.Classi.Globale.ProxyKey,
            Request = Newtonsoft.Json.JsonConvert.SerializeObject(settingsRequest)
        };
        SyroTo.Model.ResponseBody<OperatorSettingsLoader.SettingsResult> risposta = await ServiceClient.PostAsync<OperatorSettingsLoader.SettingsResult>(this.serviceUrl, requestBody);
        // An outer failure takes its message from risposta.Errore and returns before Response is
        // read.
        if (risposta.Esito == false)
        {
            this.rispostaWs = risposta.Errore;
            return false;
        }
        // A service-level failure builds its message from three parts in order: the description, a
        // string-table text, and the command. For example, description "A" and command "B" give
        // "A", then the looked-up text, then "B".
        if (risposta.Response.Errore)
        {
            this.rispostaWs = risposta.Response.ErroreDescrizione + StringTable.Lookup(59394) + risposta.Response.ErroreComando;
            return false;
        }
        // parametri is replaced only here, so a failed call keeps the record from the last
        // successful one. A successful call also leaves rispostaWs as it was, so an earlier
        // failure message is still readable afterwards.
        this.parametri = risposta.Response.Dati;
        return true;
    }

    /// <summary>
    /// Resolved once, when the instance is created. Every LoadAsync call on this instance posts to
    /// the same address.
    /// </summary>
    private string serviceUrl = StringTable.Lookup(59595);

    public string RispostaWs { get => this.rispostaWs; }

    /// <summary>
    /// Starts empty and is written only on the two failure paths in LoadAsync.
    /// </summary>
    private string rispostaWs = "";

    /// <summary>
    /// Holds the default struct until the first success: bools are false, numbers are zero, and
    /// strings, lists and the nested struct hold their default values.
    /// </summary>
    private OperatorSettingsLoader.OperatorSettings parametri;
    /// <summary>
    /// Because OperatorSettings is a struct, this getter returns a copy. Changing properties on it
    /// does not change the stored record, but the lists inside it are shared with the stored
    /// record.
    /// </summary>
    public OperatorSettingsLoader.OperatorSettings Parametri { get => this.parametri; }

    /// <summary>
    /// Settings record taken from the Dati field of the service result. Its property names are what
    /// get matched against the service's data when it is read back.
    /// </summary>
    public struct OperatorSettings
    {
        public bool MagazzinoUbicazioniAlias { get; set; }
        public string AttrezzaturaCodice { get; set; }
        public string AttrezzaturaTipo { get; set; }
        /// <summary>
        /// Nested struct value: it is copied along with the record rather than shared.
        /// </summary>
        public SyroTo.Classi.Structs.Ubicazione OperatoreUbicazioneStruct { get; set; }
        public string OperatoreCrDkMagazzino { get; set; }
        public string OperatoreCrDkSettore { get; set; }
        public string OperatoreCrDkUbicazione { get; set; }
        public string OperatoreStampante { get; set; }
        public string OperatoreSpDeposito { get; set; }
        public string OperatoreSpFiliale { get; set; }
        public string OperatoreSpMisurazione { get; set; }
        public string OperatoreSpMisurazioneTipo { get; set; }
        public bool OperatoreSpMisurazioneFisicaDaDispositivoEsterno { get; set; }
        public bool OperatoreSpMisurazioneNessuna { get; set; }
        public bool OperatoreSpMisurazioneDocumentale { get; set; }
        /// <summary>
        /// Enum value: a number sent by the service that has no matching member still fits in the
        /// field.
        /// </summary>
        public CyreNia.Magazzino.Mobile.Library.Comuni.Enums.TipoModificaDataOraViaggio OperatoreSpModificaDataOraViaggio { get; set; }
        public bool OperatoreSpStampaEtichetteModificaUdm { get; set; }
        public bool OperatoreSpTerminaliControlloStatoViaggioCaricoPerViaggio { get; set; }
        public bool OperatoreSpTerminaliControlloStatoViaggioCaricoPerViaggioImbSup { get; set; }
        public bool OperatoreSpTerminaliControlloStatoViaggioVerificaMerce { get; set; }
        public bool OperatoreSpTerminaliFineCaricoAutomatico { get; set; }
        public bool OperatoreSpTerminaliInizioCaricoAutomatico { get; set; }
        public bool OperatoreSpTerminaliCambioPassword { get; set; }
        public bool OperatoreSpTerminaliInventario { get; set; }
        public bool OperatoreSpTerminaliPosizoneSpedizione { get; set; }
        public bool OperatoreSpTerminaliVerificaSpedizione { get; set; }
        public bool OperatoreSpTerminaliVerificaMerce { get; set; }
        public bool OperatoreSpTerminaliVerificaMerceBarcodeGenerico { get; set; }
        public bool OperatoreSpTerminaliVerificaMerceViaggi { get; set; }
        public bool OperatoreSpTerminaliVerificaMerceEntrata { get; set; }
        public bool OperatoreSpTerminaliVerificaMerceEntrataConConferma { get; set; }
        public bool OperatoreSpTerminaliVerificaMerceViaggiSegnacolli { get; set; }
        public bool OperatoreSpTerminaliVerificaMerceDistintaScarico { get; set; }
        public bool OperatoreSpTerminaliVerificaMerceImbSupDaRendere { get; set; }
        public bool OperatoreSpTerminaliCarico { get; set; }
        public bool OperatoreSpTerminaliCaricoPerViaggio { get; set; }
        public bool OperatoreSpTerminaliCaricoPerViaggioStampaEtichette { get; set; }
        public bool OperatoreSpTerminaliCaricoPerViaggioVerificaSequenzaStop { get; set; }
        public bool OperatoreSpTerminaliCaricoPerDirettrice { get; set; }
        public bool OperatoreSpTerminaliCaricoPerEntrata { get; set; }
        public bool OperatoreSpTerminaliCaricoPerTarga { get; set; }
        public string OperatoreSpTerminaliCaricoVerificaTargaMatricola { get; set; }
        public string OperatoreSpTerminaliCaricoVerificaTargaMatricolaImmissione { get; set; }
        public bool OperatoreSpTerminaliStampaEtichetteUdm { get; set; }
        public bool OperatoreSpTerminaliStampaEtichetteUdmUdmSingola { get; set; }
        public bool OperatoreSpTerminaliStampaEtichetteUdmUdmMassiva { get; set; }
        public bool OperatoreSpTerminaliStampaEtichetteUdmViaggio { get; set; }
        public bool OperatoreSpTerminaliStampaEtichetteUdmRitiro { get; set; }
        public bool OperatoreSpTerminaliStampaEtichetteUdmSpedizione { get; set; }
        public bool OperatoreSpTerminaliStampaEtichetteUdmViaggioUdm { get; set; }
        public bool OperatoreSpTerminaliContenitori { get; set; }
        public bool OperatoreSpTerminaliContenitoriComposizioneMonoSpedizione { get; set; }
        public bool OperatoreSpTerminaliContenitoriComposizioneMonoSpedizioneConStampa { get; set; }
        public bool OperatoreSpTerminaliContenitoriComposizioneMultiSpedizione { get; set; }
        public bool OperatoreSpTerminaliContenitoriComposizioneMultiSpedizioneControllata { get; set; }
        public bool OperatoreSpTerminaliContenitoriCompletamento { get; set; }
        public bool OperatoreSpTerminaliContenitoriDismissione { get; set; }
        public string OperatoreSpTerminaliContenitoriStampante { get; set; }
        public string OperatoreSpTerminaliContenitoriReport { get; set; }
        public bool OperatoreSpTerminaliVerificaMerceStampa { get; set; }
        public bool OperatoreSpTerminaliVerificaMerceStampaBarcodeGenerico { get; set; }
        public bool OperatoreSpTerminaliVerificaMerceStampaViaggi { get; set; }
        public bool OperatoreSpTerminaliVerificaMerceStampaEntrata { get; set; }
        public bool OperatoreSpTerminaliVerificaMerceStampaViaggiSegnacolli { get; set; }
        public bool OperatoreSpTerminaliContainerMare { get; set; }
        public bool OperatoreSpTerminaliServizio { get; set; }
        public bool OperatoreSpTerminaliServizioInformazioniUdm { get; set; }
        public bool OperatoreSpTerminaliServizioInventario { get; set; }
        public bool OperatoreSpTerminaliUtilizzoBarcodeGenericoSpedizioneCarico { get; set; }
        public bool OperatoreSpTerminaliUtilizzoBarcodeGenericoSpedizioneVerifica { get; set; }
        public bool OperatoreSpTerminaliInventarioAperturaAutomatica { get; set; }
        public bool OperatoreSpTerminaliInventarioAperturaManuale { get; set; }
        /// <summary>
        /// Reference-typed list, null in the default record. Check it before iterating if LoadAsync
        /// may not have succeeded.
        /// </summary>
        public System.Collections.Generic.List<string> OperatoreSpTerminaliInventarioAperturaManualeTipi { get; set; }
        public bool OperatoreSpTerminaliCrDk { get; set; }
        public bool OperatoreSpTerminaliCrDkTrasferimentoColloSingolo { get; set; }
        public bool OperatoreSpTerminaliCrDkTrasferimentoViaggio { get; set; }
        /// <summary>
        /// Like the other lists, null until a successful load fills it.
        /// </summary>
        public System.Collections.Generic.List<string> OperatoreSpMisurazioneSettori { get; set; }
        public System.Collections.Generic.List<string> OperatoreSpTipologieImbSup { get; set; }
        public bool OperatoreSpDepositoCrossDocking { get; set; }
        public string OperatoreT2MagazzinoRicambi { get; set; }
        public string OperatoreT2DipendenteSede { get; set; }
        public int OperatoreT2DipendenteCodice { get; set; }
        public string MagazzinoFiliale { get; set; }
        public bool GestioneUbicazioniImpegnate { get; set; }
        /// <summary>
        /// Enum setting stored alongside the record's string and bool settings.
        /// </summary>
        public CyreNia.Magazzino.Mobile.Library.Base.Enums.ModalitaBarcodeEnum ModalitaBarcode { get; set; }
        public int Cliente { get; set; }
        public string ClienteId { get; set; }
        public string ParallelsUrl { get; set; }
        public string ParallelsPorta { get; set; }
        public string ParallelsAppId { get; set; }
        public string ParallelsDominio { get; set; }
        public string ParallelsUtente { get; set; }
        public string ParallelsPassword { get; set; }
    }
}
