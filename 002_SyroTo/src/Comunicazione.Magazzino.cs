/*
 * Three services each send one command to a remote web service through ServiceClient.PostAsync.
 * Each one fills a private request struct from its arguments and from values in Globale,
 * serializes it to JSON into a ProxyRequest carrying Globale.ProxyKey, and posts it under a
 * command string fetched from StringTable. A failure is reported in two layers: a failed call
 * (Esito false) or an error flagged inside the returned payload (Errore true). Either way the
 * message goes to RispostaWs and the method returns false. On success, two services keep values
 * from the reply in read-only properties, which callers should read only after a true result.
 */
using Newtonsoft.Json;
using Microsoft.Maui.Storage;
using CyreNia.Magazzino.Mobile.Library.Comuni;
using static CyreNia.Magazzino.Mobile.Library.Comuni.Structs;
using CyreNia.Magazzino.Mobile.Library.Magazzino.Structs;
using SyroTo.Classi;
using SyroTo.Model;

/// <summary>
/// Sends a list of barcode entries, with an integer code, as one request; it keeps no reply data
/// beyond the failure message.
/// </summary>
internal class BarcodeEntryService
{
    /// <summary>
    /// Starts empty and is written only on a failed call; a later success does not clear it, so
    /// RispostaWs can still show an older failure after a true result.
    /// </summary>
    private string _Risposta = "";
    /// <summary>
    /// Resolved once, when the instance is created, and used as the command name for every call
    /// made through this instance.
    /// </summary>
    private string _Comando = StringTable.Lookup(36020);
    public string RispostaWs { get { return _Risposta; } }

    /// <summary>
    /// Returns true only when both the call and the payload report no error; the entries list is
    /// passed into the request as given.
    /// </summary>
    internal async Task<bool> SaveBarcodeEntries(List<EntrataDaBarcodeElemento> entries, int codice)
    {
        try
        {
            var Body = new EntryRequest
            {
                Societa = Globale.Societa,
                Elementi = entries,
                Codice = codice
            };

            ProxyRequest objRequest = new ProxyRequest();

            objRequest.Token = Globale.ProxyKey;
            // Json.NET turns the struct's public properties into JSON keys, so renaming a property
            // of EntryRequest changes what the service receives.
            objRequest.Request = JsonConvert.SerializeObject(Body);
            ResponseBody<EntryResult> response = await ServiceClient.PostAsync<EntryResult>(_Comando, objRequest);

            // Checked before the payload, because when the call itself fails response.Response is
            // not a reply worth reading.
            if (response.Esito == false)
            {
                _Risposta = response.Errore;
                return false;
            }

            // The service can answer the call yet report its own error. The message joins
            // description and command with " - ", so "A" and "B" become "A - B".
            if (response.Response.Errore == true)
            {
                _Risposta = $"{response.Response.ErroreDescrizione} - {response.Response.ErroreComando}";
                return false;
            }

            return true;
        }
        catch (Exception)
        {
            // A bare throw passes the exception to the caller with its original stack trace.
            throw;
        }
    }

    /// <summary>
    /// The JSON body of the barcode entry request; only the three public properties are serialized.
    /// </summary>
    private struct EntryRequest
    {
        #region "variabili private"
        private short _Societa;
        private int _Codice;
        private List<EntrataDaBarcodeElemento> _Elementi;
        #endregion

        #region "proprieta verso l'esterno filtro"

        public short Societa { get { return _Societa; } set { _Societa = value; } }
        public Int32 Codice { get { return _Codice; } set { _Codice = value; } }
        public List<EntrataDaBarcodeElemento> Elementi { get { return _Elementi; } set { _Elementi = value; } }
        #endregion
    }

    /// <summary>
    /// Shape of the payload read back as response.Response; only its error fields are used.
    /// </summary>
    private struct EntryResult
    {
        #region "variabili private"
        private bool _Errore;
        private string _ErroreDescrizione;
        private string _ErroreComando;
        #endregion

        #region "proprieta verso l'esterno filtro"

        public bool Errore { get { return _Errore; } set { _Errore = value; } }
        public string ErroreDescrizione { get { return _ErroreDescrizione; } set { _ErroreDescrizione = value; } }
        public string ErroreComando { get { return _ErroreComando; } set { _ErroreComando = value; } }
        #endregion
    }
}

/// <summary>
/// Creates a work order line from a barcode and an external barcode, and exposes the code and line
/// number returned by the service.
/// </summary>
internal class WorkOrderLineService
{
    /// <summary>
    /// Both stay 0 until a call succeeds, and keep the last successful values across later failed
    /// calls.
    /// </summary>
    private int _Codice = 0;
    private short _CodiceNumeroRiga = 0;

    private string _Risposta = "";
    private string _Comando = StringTable.Lookup(36044);
    public string RispostaWs { get { return _Risposta; } }

    public Int32 Codice { get { return _Codice; } }
    public Int16 CodiceNumeroRiga { get { return _CodiceNumeroRiga; } }

    /// <summary>
    /// The codice and codiceNumeroRiga arguments are sent as given; after a true result the Codice
    /// and CodiceNumeroRiga properties hold the values returned by the service, which can differ
    /// from the ones sent.
    /// </summary>
    internal async Task<bool> CreateWorkOrderLine(string barcode, string externalBarcode, Int32 codice, Int16 codiceNumeroRiga, AnnoFilialeNumeroNumeroRiga ordineDiLavoro)
    {
        try
        {
            var Body = new WorkOrderLineRequest
            {
                Societa = Globale.Societa,
                Magazzino = Globale.MagazzinoCodice,
                Operatore = Globale.Operatore,
                Barcode = barcode,
                BarcodeEsterno = externalBarcode,
                Codice = codice,
                CodiceNumeroRiga = codiceNumeroRiga,
                OrdineDiLavoro = ordineDiLavoro,
            };

            ProxyRequest objRequest = new ProxyRequest();

            objRequest.Token = Globale.ProxyKey;
            // Serializes warehouse and operator from Globale together with the arguments, so
            // Globale must be set before the call.
            objRequest.Request = JsonConvert.SerializeObject(Body);
            ResponseBody<WorkOrderLineResult> response = await ServiceClient.PostAsync<WorkOrderLineResult>(_Comando, objRequest);

            if (response.Esito == false)
            {
                _Risposta = response.Errore;
                return false;
            }

            // Same two-part message as the other services: description, " - ", command.
            if (response.Response.Errore == true)
            {
                _Risposta = $"{response.Response.ErroreDescrizione} - {response.Response.ErroreComando}";
                return false;
            }

            // Stored only after both error checks pass, so a failed call never overwrites values
            // from an earlier success.
            _Codice = response.Response.Codice;
            _CodiceNumeroRiga = response.Response.CodiceNumeroRiga;
            return true;
        }
        catch (Exception)
        {
            // Rethrows unchanged and leaves the stored codes as they were before the call.
            throw;
        }
    }

    /// <summary>
    /// Request body for the work order line; OrdineDiLavoro is serialized as a nested object.
    /// </summary>
    private struct WorkOrderLineRequest
    {
        #region "variabili private"
        private short _Societa;
        private string _Magazzino;
        private string _Operatore;
        private string _Barcode;
        private string _BarcodeEsterno;
        private int _Codice;
        private Int16 _CodiceNumeroRiga;
        private AnnoFilialeNumeroNumeroRiga _OrdineDiLavoro;
        #endregion

        #region "proprieta verso l'esterno filtro"

        public short Societa { get { return _Societa; } set { _Societa = value; } }
        public string Magazzino { get { return _Magazzino; } set { _Magazzino = value; } }
        public string Operatore { get { return _Operatore; } set { _Operatore = value; } }
        public string Barcode { get { return _Barcode; } set { _Barcode = value; } }
        public string BarcodeEsterno { get { return _BarcodeEsterno; } set { _BarcodeEsterno = value; } }
        public Int32 Codice { get { return _Codice; } set { _Codice = value; } }
        public Int16 CodiceNumeroRiga { get { return _CodiceNumeroRiga; } set { _CodiceNumeroRiga = value; } }
        public AnnoFilialeNumeroNumeroRiga OrdineDiLavoro { get { return _OrdineDiLavoro; } set { _OrdineDiLavoro = value; } }
        #endregion
    }

    /// <summary>
    /// Reply payload; besides the error fields it carries the code and line number that
    /// CreateWorkOrderLine copies out.
    /// </summary>
    private struct WorkOrderLineResult
    {
        #region "variabili private"
        private int _Codice;
        private Int16 _CodiceNumeroRiga;
        private bool _Errore;
        private string _ErroreDescrizione;
        private string _ErroreComando;
        #endregion

        #region "proprieta verso l'esterno filtro"

        public Int32 Codice { get { return _Codice; } set { _Codice = value; } }
        public Int16 CodiceNumeroRiga { get { return _CodiceNumeroRiga; } set { _CodiceNumeroRiga = value; } }
        public bool Errore { get { return _Errore; } set { _Errore = value; } }
        public string ErroreDescrizione { get { return _ErroreDescrizione; } set { _ErroreDescrizione = value; } }
        public string ErroreComando { get { return _ErroreComando; } set { _ErroreComando = value; } }
        #endregion
    }
}

/// <summary>
/// Creates a withdrawal order and exposes the identifier that the service assigns to the new order.
/// </summary>
internal class OrderCreationService
{
    /// <summary>
    /// Starts as a default AnnoFilialeNumero, so OrdineInserito returns that default until the
    /// first successful call.
    /// </summary>
    private AnnoFilialeNumero _OrdineNuovo = new AnnoFilialeNumero();

    private string _Risposta = "";
    private string _Comando = StringTable.Lookup(37165);
    public string RispostaWs { get { return _Risposta; } }
    public AnnoFilialeNumero OrdineInserito { get { return _OrdineNuovo; } }

    /// <summary>
    /// Sends the reason, description, reference, customer and exit request along with company,
    /// warehouse, branch and user from Globale; after true, OrdineInserito holds the new order.
    /// </summary>
    internal async Task<bool> CreateWithdrawal(string causale, string descrizione, string riferimento, Int32 cliente, AnnoFilialeNumero richiestaDiUscita)
    {
        try
        {
            var Body = new WithdrawalRequest
            {
                Societa = Globale.Societa,
                Magazzino = Globale.MagazzinoCodice,
                MagazzinoFiliale = Globale.MagazzinoFiliale,
                Utente = Globale.Utente,
                Causale = causale,
                Descrizione = descrizione,
                Riferimento = riferimento,
                Cliente = cliente,
                RichiestaDiUscita = richiestaDiUscita
            };

            ProxyRequest objRequest = new ProxyRequest();

            objRequest.Token = Globale.ProxyKey;
            objRequest.Request = JsonConvert.SerializeObject(Body);
            // The command here comes from a StringTable entry of its own, separate from the ones
            // used by the other two services.
            ResponseBody<WithdrawalResult> response = await ServiceClient.PostAsync<WithdrawalResult>(_Comando, objRequest);

            if (response.Esito == false)
            {
                _Risposta = response.Errore;
                return false;
            }

            if (response.Response.Errore == true)
            {
                _Risposta = $"{response.Response.ErroreDescrizione} - {response.Response.ErroreComando}";
                return false;
            }

            // Replaces the stored order only on success; a failed call leaves the previous value
            // in OrdineInserito.
            _OrdineNuovo = response.Response.Dati;
            return true;
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Request body for the withdrawal; RichiestaDiUscita is serialized as a nested object.
    /// </summary>
    private struct WithdrawalRequest
    {
        #region "variabili private"
        private short _Societa;
        private string _Magazzino;
        private string _MagazzinoFiliale;
        private string _Utente;
        private string _Causale;
        private string _Descrizione;
        private string _Riferimento;
        private int _Cliente;
        private AnnoFilialeNumero _RichiestaDiUscita;
        #endregion

        #region "proprieta verso l'esterno filtro"

        public short Societa { get { return _Societa; } set { _Societa = value; } }
        public string Magazzino { get { return _Magazzino; } set { _Magazzino = value; } }
        public string MagazzinoFiliale { get { return _MagazzinoFiliale; } set { _MagazzinoFiliale = value; } }
        public string Utente { get { return _Utente; } set { _Utente = value; } }
        public string Causale { get { return _Causale; } set { _Causale = value; } }
        public string Descrizione { get { return _Descrizione; } set { _Descrizione = value; } }
        public string Riferimento { get { return _Riferimento; } set { _Riferimento = value; } }
        public Int32 Cliente { get { return _Cliente; } set { _Cliente = value; } }
        public AnnoFilialeNumero RichiestaDiUscita { get { return _RichiestaDiUscita; } set { _RichiestaDiUscita = value; } }
        #endregion
    }

    /// <summary>
    /// Reply payload; Dati carries the identifier of the new order, read only when Errore is false.
    /// </summary>
    private struct WithdrawalResult
    {
        #region "variabili private"
        private AnnoFilialeNumero _Dati;
        private bool _Errore;
        private string _ErroreDescrizione;
        private string _ErroreComando;
        #endregion

        #region "proprieta verso l'esterno filtro"

        public AnnoFilialeNumero Dati { get { return _Dati; } set { _Dati = value; } }
        public bool Errore { get { return _Errore; } set { _Errore = value; } }
        public string ErroreDescrizione { get { return _ErroreDescrizione; } set { _ErroreDescrizione = value; } }
        public string ErroreComando { get { return _ErroreComando; } set { _ErroreComando = value; } }
        #endregion
    }
}
