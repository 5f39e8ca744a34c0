/*
 * Sends a batch of scanned elements, with the location, order key and vehicle details, to a remote
 * service and keeps the complete units it returns. InsertUdmAsync joins the caller's arguments
 * with the global company, warehouse, operator and user values into one request. It serializes
 * that request to JSON, wraps it with the proxy token in a ProxyRequest and awaits the post. A
 * transport failure or an error reported by the service stores a message in RispostaWs and returns
 * false, leaving UdmInseriti unchanged. On success UdmInseriti is replaced by the list in the
 * reply and the method returns true. Because UdmInseriti starts as an empty list, it can be read
 * before any call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

internal class UdmInsertService
{
    /// <summary>
    /// Request body; Newtonsoft writes the Elementi list as a JSON array and Veicoli as a nested
    /// object, under these property names.
    /// </summary>
    private struct UdmInsertRequest
    {
        private short _Societa;
        private string _Magazzino;
        private string _Operatore;
        private string _Utente;
        private string _Ubicazione;
        private short _OdlAnno;
        private string _OdlFiliale;
        private int _OdlNumero;
        private List<GestioneEntrata> _Elementi;
        /// <summary>
        /// Vehicle, driver and trip details go in one nested object rather than as top-level
        /// fields.
        /// </summary>
        private UdmInsertService.VehicleInfo _Veicoli;
        public short Societa { get => _Societa; set => _Societa = value; }
        public string Magazzino { get => _Magazzino; set => _Magazzino = value; }
        public string Operatore { get => _Operatore; set => _Operatore = value; }
        public string Utente { get => _Utente; set => _Utente = value; }
        public string Ubicazione { get => _Ubicazione; set => _Ubicazione = value; }
        public short OdlAnno { get => _OdlAnno; set => _OdlAnno = value; }
        public string OdlFiliale { get => _OdlFiliale; set => _OdlFiliale = value; }
        public int OdlNumero { get => _OdlNumero; set => _OdlNumero = value; }
        public List<GestioneEntrata> Elementi { get => _Elementi; set => _Elementi = value; }
        public UdmInsertService.VehicleInfo Veicoli { get => _Veicoli; set => _Veicoli = value; }
    }

    /// <summary>
    /// Reply payload: Dati lists the complete units the service produced for this insert.
    /// </summary>
    private struct UdmInsertResult
    {
        private List<UdmCompleto> _Dati;
        private bool _Errore;
        private string _ErroreDescrizione;
        private string _ErroreComando;
        public List<UdmCompleto> Dati { get => _Dati; set => _Dati = value; }
        public bool Errore { get => _Errore; set => _Errore = value; }
        public string ErroreDescrizione { get => _ErroreDescrizione; set => _ErroreDescrizione = value; }
        public string ErroreComando { get => _ErroreComando; set => _ErroreComando = value; }
    }
    /// <summary>
    /// Public because callers build it and pass it to InsertUdmAsync; it is a struct, so the method
    /// receives its own copy of the values.
    /// </summary>
    public struct VehicleInfo
    {
        private int _Vettore;
        private string _VettoreDescrizione;
        private string _AutistaSede;
        private int _AutistaCodice;
        private string _AutistaDescrizione;
        private string _MotriceNumeroInterno;
        private string _MotriceTarga;
        private string _RimorchioNumeroInterno;
        private string _RimorchioTarga;
        private string _OdlTipo;
        private short _ViaggioAnno;
        private string _ViaggioFiliale;
        private int _ViaggioNumero;
        public int Vettore { get => _Vettore; set => _Vettore = value; }
        public string VettoreDescrizione { get => _VettoreDescrizione; set => _VettoreDescrizione = value; }
        public string AutistaSede { get => _AutistaSede; set => _AutistaSede = value; }
        public int AutistaCodice { get => _AutistaCodice; set => _AutistaCodice = value; }
        public string AutistaDescrizione { get => _AutistaDescrizione; set => _AutistaDescrizione = value; }
        public string MotriceNumeroInterno { get => _MotriceNumeroInterno; set => _MotriceNumeroInterno = value; }
        public string MotriceTarga { get => _MotriceTarga; set => _MotriceTarga = value; }
        public string RimorchioNumeroInterno { get => _RimorchioNumeroInterno; set => _RimorchioNumeroInterno = value; }
        public string RimorchioTarga { get => _RimorchioTarga; set => _RimorchioTarga = value; }
        public string OdlTipo { get => _OdlTipo; set => _OdlTipo = value; }
        public short ViaggioAnno { get => _ViaggioAnno; set => _ViaggioAnno = value; }
        public string ViaggioFiliale { get => _ViaggioFiliale; set => _ViaggioFiliale = value; }
        public int ViaggioNumero { get => _ViaggioNumero; set => _ViaggioNumero = value; }
    }
    /// <summary>
    /// The order key (year, branch, number) and location come from the caller; identity and
    /// warehouse values are read from Globale when the body is built.
    /// </summary>
    internal async Task<bool> InsertUdmAsync(
                                        string ubicazione,
                                        short odlAnno,
                                        string odlFiliale,
                                        int odlNumero,
                                        List<GestioneEntrata> elementi,
                                        VehicleInfo veicoli)
    {
        // Elementi stores a reference to the caller's list, so changes to that list before
        // serialization would show up in the JSON.
        UdmInsertRequest _UscitaBody = new UdmInsertRequest
        {
            Societa = Globale.Societa,
            Magazzino = Globale.MagazzinoCodice,
            Operatore = Globale.Operatore,
            Utente = Globale.Utente,
            Ubicazione = ubicazione,
            OdlAnno = odlAnno,
            OdlFiliale = odlFiliale,
            OdlNumero = odlNumero,
            Elementi = elementi,
            Veicoli = veicoli
        };

        //In Request andrà il JSON agli endpoint di chiamata
        ProxyRequest request = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(_UscitaBody)
        };

        // Esito is checked first because Response is only meaningful when the post itself
        // succeeded.
        ResponseBody<UdmInsertResult> response = await ServiceClient.PostAsync<UdmInsertResult>(_ScansioneUdmUscitaEndpoint, request);

        //La chiamata non è andata a buon fine
        if (response.Esito == false)
        {
            // The transport error text is stored as is.
            _ScansioneUdmUscitaRispostaWs = response.Errore;
            return false;
        }

        //Errore WS
        if (response.Response.Errore == true)
        {
            // Joins the service description, a separator from the string table, and the failing
            // command into one message.
            _ScansioneUdmUscitaRispostaWs = $"{response.Response.ErroreDescrizione}{StringTable.Lookup(39242)}{response.Response.ErroreComando}";
            return false;
        }

        // The previous list is replaced, not extended, so it always reflects only the latest
        // successful insert.
        _UdmInseriti = response.Response.Dati;
        return true;
    }

    private string _ScansioneUdmUscitaEndpoint = StringTable.Lookup(37960);
    private string _ScansioneUdmUscitaRispostaWs = "";
    /// <summary>
    /// Starts empty so readers get an empty list, not null, before the first success.
    /// </summary>
    private List<UdmCompleto> _UdmInseriti = new List<UdmCompleto>();

    public string RispostaWs => _ScansioneUdmUscitaRispostaWs;

    /// <summary>
    /// Returns the stored list itself, not a copy, so changes made by callers affect what this
    /// instance holds.
    /// </summary>
    public List<UdmCompleto> UdmInseriti => _UdmInseriti;
}
