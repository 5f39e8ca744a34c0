/*
 * Logs an operator in through a proxy web service in one of three ways: user name and password, a
 * barcode, or the Windows identity of the running process. Each of the three Esegui methods fills
 * a private request struct with the current company code and this machine's address, serializes it
 * to JSON, and wraps it in a ProxyRequest with the global proxy key. It then posts it to a
 * controller whose path is read from the string table. The answer is decoded as LoginResponse. On
 * success its Dati lands in Item; on failure a message lands in RispostaWs. Callers should await a
 * method and then read whichever of those two the returned bool points to.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using SyroTo.Model.Comune;
using System.Net;
using System.Net.Http.Json;

namespace SyroTo.DataLayer.Base
{
    /// <summary>
    /// One instance holds the outcome of its most recent login call, so a caller that starts
    /// several calls on the same instance will find Item and RispostaWs reflecting whichever
    /// finished last.
    /// </summary>
    public class Login
    {
        /// <summary>
        /// Controller paths are resolved once, when the instance is constructed, and are passed
        /// unchanged as the first argument to ServiceClient.PostAsync.
        /// </summary>
        private string _ControllerEseguiUtentePassword = StringTable.Lookup(59491);
        
        private string _ControllerEseguiBarcode = StringTable.Lookup(59475);
        
        private string _ControllerEseguiUtenteWindows = StringTable.Lookup(60299);
        
        /// <summary>
        /// Error text from the last failed call. No method clears it on success, so after true it
        /// may still hold an older message.
        /// </summary>
        private string _RispostaWs = "";

        public string RispostaWs => _RispostaWs;

        /// <summary>
        /// Operator profile from the last successful call. It stays the default struct (null
        /// strings, false flags, null ListaSocieta) until a call returns true, and a later failure
        /// leaves the earlier value in place.
        /// </summary>
        private Content _Item;

        public Content Item => _Item;

        /// <summary>
        /// With Newtonsoft's default settings only the public properties are written to JSON, so
        /// the property names here, not the underscored fields, are the keys the server receives.
        /// </summary>
        private struct LoginPasswordRequest
        {
            private short _Societa;
            
            public short Societa { readonly get => _Societa; set => _Societa = value; }
            
            private string _Utente;
            
            public string Utente { readonly get => _Utente; set => _Utente = value; }
            
            private string _Password;
            
            public string Password { readonly get => _Password; set => _Password = value; }
            
            private string _Ip;
            
            public string Ip { readonly get => _Ip; set => _Ip = value; }
        }
        
        /// <summary>
        /// The barcode travels as a char array rather than a string, so whatever Newtonsoft emits
        /// for char[] is the shape the barcode controller has to accept.
        /// </summary>
        private struct BarcodeLoginRequest
        {
            private short _Societa;
            
            public short Societa { readonly get => _Societa; set => _Societa = value; }
            
            private char[] _Barcode;
            
            public char[] Barcode { readonly get => _Barcode; set => _Barcode = value; }
            
            private string _Ip;
            
            public string Ip { readonly get => _Ip; set => _Ip = value; }
        }
        
        /// <summary>
        /// Carries no secret: identity comes only from the domain and user name of the process that
        /// runs the client.
        /// </summary>
        private struct WindowsLoginRequest
        {
            private short _Societa;
            
            public short Societa { readonly get => _Societa; set => _Societa = value; }
            
            private string _Dominio;
            
            public string Dominio { readonly get => _Dominio; set => _Dominio = value; }
            
            private string _Utente;
            
            public string Utente { readonly get => _Utente; set => _Utente = value; }
            
            private string _Ip;
            
            public string Ip { readonly get => _Ip; set => _Ip = value; }
        }
        
        /// <summary>
        /// Server-level result shape. The HTTP-level outcome is reported separately by
        /// ResponseBody, so a call can succeed at transport level and still carry Errore set to
        /// true here.
        /// </summary>
        private struct LoginResponse
        {
            private Content _Dati;
            
            public Content Dati { readonly get => _Dati; set => _Dati = value; }

            private bool _Errore;
            
            public bool Errore { readonly get => _Errore; set => _Errore = value; }

            private string _ErroreDescrizione;
            
            public string ErroreDescrizione { readonly get => _ErroreDescrizione; set => _ErroreDescrizione = value; }

            private string _ErroreComando;
            
            public string ErroreComando { readonly get => _ErroreComando; set => _ErroreComando = value; }
        }

        /// <summary>
        /// Operator profile returned by a successful login. It holds the company, operator details,
        /// the module permission and activation flags, session data for the command server, and the
        /// list of companies the operator may choose from.
        /// </summary>
        public struct Content
        {
            private short _Societa;

            public short Societa { readonly get => _Societa; set => _Societa = value; }

            private string _Operatore;

            public string Operatore { readonly get => _Operatore; set => _Operatore = value; }

            private string _OperatoreTipo;

            public string OperatoreTipo { readonly get => _OperatoreTipo; set => _OperatoreTipo = value; }

            private string _OperatoreLingua;

            public string OperatoreLingua { readonly get => _OperatoreLingua; set => _OperatoreLingua = value; }

            private bool _MagazzinoAbilitato;

            public bool MagazzinoAbilitato { readonly get => _MagazzinoAbilitato; set => _MagazzinoAbilitato = value; }

            private bool _RitiriConsegneAbilitato;

            public bool RitiriConsegneAbilitato { readonly get => _RitiriConsegneAbilitato; set => _RitiriConsegneAbilitato = value; }

            private bool _SpedizioniAbilitato;

            public bool SpedizioniAbilitato { readonly get => _SpedizioniAbilitato; set => _SpedizioniAbilitato = value; }

            private bool _CrossDockingAbilitato;

            public bool CrossDockingAbilitato { readonly get => _CrossDockingAbilitato; set => _CrossDockingAbilitato = value; }

            private bool _TrasportoAbilitato;

            public bool TrasportoAbilitato { readonly get => _TrasportoAbilitato; set => _TrasportoAbilitato = value; }

            private bool _OfficinaAbilitato;

            public bool OfficinaAbilitato { readonly get => _OfficinaAbilitato; set => _OfficinaAbilitato = value; }

            private bool _SelezionaSocieta;

            public bool SelezionaSocieta { readonly get => _SelezionaSocieta; set => _SelezionaSocieta = value; }

            private bool _LoginEseguito;

            public bool LoginEseguito { readonly get => _LoginEseguito; set => _LoginEseguito = value; }

            private bool _LoginConUtenteWindows;

            public bool LoginConUtenteWindows { readonly get => _LoginConUtenteWindows; set => _LoginConUtenteWindows = value; }

            private bool _NuovoServerLicenze;

            public bool NuovoServerLicenze { readonly get => _NuovoServerLicenze; set => _NuovoServerLicenze = value; }

            private bool _SuonoErrato;

            public bool SuonoErrato { readonly get => _SuonoErrato; set => _SuonoErrato = value; }

            private bool _SuonoEsatto;

            public bool SuonoEsatto { readonly get => _SuonoEsatto; set => _SuonoEsatto = value; }

            private bool _AttivazioneModuliMagazzinoLogisticaRadioFrequenza;

            public bool AttivazioneModuliMagazzinoLogisticaRadioFrequenza { readonly get => _AttivazioneModuliMagazzinoLogisticaRadioFrequenza; set => _AttivazioneModuliMagazzinoLogisticaRadioFrequenza = value; }

            private bool _AttivazioneModuliMagazzinoLogisticaConteggioLicenzeRfOld;

            public bool AttivazioneModuliMagazzinoLogisticaConteggioLicenzeRfOld { readonly get => _AttivazioneModuliMagazzinoLogisticaConteggioLicenzeRfOld; set => _AttivazioneModuliMagazzinoLogisticaConteggioLicenzeRfOld = value; }

            private bool _AttivazioneModuliMagazzinoLogistica;

            public bool AttivazioneModuliMagazzinoLogistica { readonly get => _AttivazioneModuliMagazzinoLogistica; set => _AttivazioneModuliMagazzinoLogistica = value; }

            private bool _AttivazioneModuliRitiriConsegneCompleto;

            public bool AttivazioneModuliRitiriConsegneCompleto { readonly get => _AttivazioneModuliRitiriConsegneCompleto; set => _AttivazioneModuliRitiriConsegneCompleto = value; }

            private bool _AttivazioneModuliSpedizioniDeposito;

            public bool AttivazioneModuliSpedizioniDeposito { readonly get => _AttivazioneModuliSpedizioniDeposito; set => _AttivazioneModuliSpedizioniDeposito = value; }

            private bool _AttivazioneModuliSpedizioniMare;

            public bool AttivazioneModuliSpedizioniMare { readonly get => _AttivazioneModuliSpedizioniMare; set => _AttivazioneModuliSpedizioniMare = value; }

            private bool _AttivazioneModuliCrossDocking;

            public bool AttivazioneModuliCrossDocking { readonly get => _AttivazioneModuliCrossDocking; set => _AttivazioneModuliCrossDocking = value; }

            private bool _AttivazioneModuliTrasportoOfficina;

            public bool AttivazioneModuliTrasportoOfficina { readonly get => _AttivazioneModuliTrasportoOfficina; set => _AttivazioneModuliTrasportoOfficina = value; }

            private bool _AttivazioneModuliSydalorMillenniumTrasporto2Officina;

            public bool AttivazioneModuliSydalorMillenniumTrasporto2Officina { readonly get => _AttivazioneModuliSydalorMillenniumTrasporto2Officina; set => _AttivazioneModuliSydalorMillenniumTrasporto2Officina = value; }

            private bool _AttivazioneModuliImballaggiSupporti;

            public bool AttivazioneModuliImballaggiSupporti { readonly get => _AttivazioneModuliImballaggiSupporti; set => _AttivazioneModuliImballaggiSupporti = value; }

            private bool _AttivazioneModuliRitiriConsegneEventi;

            public bool AttivazioneModuliRitiriConsegneEventi { readonly get => _AttivazioneModuliRitiriConsegneEventi; set => _AttivazioneModuliRitiriConsegneEventi = value; }

            private string _UtenteServerComandi;

            public string UtenteServerComandi { readonly get => _UtenteServerComandi; set => _UtenteServerComandi = value; }

            private string _IdSessioneServerComandi;

            public string IdSessioneServerComandi { readonly get => _IdSessioneServerComandi; set => _IdSessioneServerComandi = value; }

            /// <summary>
            /// Passed through as received. Nothing in this class interprets the interval or its
            /// unit.
            /// </summary>
            private int _IntervalloKeepAliveServerComandi;

            public int IntervalloKeepAliveServerComandi { readonly get => _IntervalloKeepAliveServerComandi; set => _IntervalloKeepAliveServerComandi = value; }

            private List<SocietaDescrizione> _ListaSocieta;

            public List<SocietaDescrizione> ListaSocieta { readonly get => _ListaSocieta; set => _ListaSocieta = value; }
        }

        /// <summary>
        /// Returns true only when both the transport call and the server report no error. Only then
        /// is Item replaced; otherwise RispostaWs is set and Item is untouched.
        /// </summary>
        public async Task<bool> EseguiUtentePassword(string Utente, string Password)
        {
            LoginPasswordRequest LoginArg = new LoginPasswordRequest();
            // Uses the company code currently held in Globale, so it must be set before any login
            // method is called.
            LoginArg.Societa = Globale.Societa;
            LoginArg.Utente = Utente;
            LoginArg.Password = Password;
                
            // Takes the first address the resolver lists for the client's host name. Resolver
            // errors are not caught and reach the caller as exceptions, not as a false result.
            LoginArg.Ip = Dns.GetHostEntry(ServiceClient.GetHostName()).AddressList[0].ToString();

            ProxyRequest requestApi = new ProxyRequest();
            requestApi.Token = Globale.ProxyKey;
            // Request is a string, so the login payload is embedded as JSON text inside the outer
            // proxy request rather than as a nested object.
            requestApi.Request = JsonConvert.SerializeObject(LoginArg);

            ResponseBody<LoginResponse> resLogin = await ServiceClient.PostAsync<LoginResponse>(_ControllerEseguiUtentePassword, requestApi);

            // First failure level: PostAsync reports the call itself did not complete as expected,
            // and its own error text is kept verbatim.
            if (!resLogin.Esito)
            {
                _RispostaWs = resLogin.Errore;

                return false;
            }

            // Second failure level: the service answered but rejected the login. The message joins
            // the description and the failing command around a looked-up string.
            if (resLogin.Response.Errore)
            {
                _RispostaWs = resLogin.Response.ErroreDescrizione + StringTable.Lookup(58911) + resLogin.Response.ErroreComando;

                return false;
            }

            // Content is a struct, so Item receives its own copy of the field values, although
            // ListaSocieta still refers to the same list object.
            _Item = resLogin.Response.Dati;

            return true;
        }

        /// <summary>
        /// Follows the same request, two-level error handling and result steps as
        /// EseguiUtentePassword, differing only in the payload, the controller path and the string
        /// joined into the error text.
        /// </summary>
        public async Task<bool> EseguiBarcode(char[] Barcode)
        {
            BarcodeLoginRequest LoginArg = new BarcodeLoginRequest();
            LoginArg.Societa = Globale.Societa;
            // The array reference is stored as given and serialized immediately, so later changes
            // to the caller's array do not affect the request already sent.
            LoginArg.Barcode = Barcode;

            LoginArg.Ip = Dns.GetHostEntry(ServiceClient.GetHostName()).AddressList[0].ToString();

            ProxyRequest requestApi = new ProxyRequest();
            requestApi.Token = Globale.ProxyKey;
            requestApi.Request = JsonConvert.SerializeObject(LoginArg);

            ResponseBody<LoginResponse> resLogin = await ServiceClient.PostAsync<LoginResponse>(_ControllerEseguiBarcode, requestApi);

            if (!resLogin.Esito)
            {
                _RispostaWs = resLogin.Errore;

                return false;
            }

            if (resLogin.Response.Errore)
            {
                // Uses its own string-table entry between description and command, distinct from
                // the one used by the other two methods.
                _RispostaWs = resLogin.Response.ErroreDescrizione + StringTable.Lookup(58548) + resLogin.Response.ErroreComando;

                return false;
            }

            // On success the previous Item, if any, is overwritten entirely, including its company
            // list.
            _Item = resLogin.Response.Dati;

            return true;
        }

        /// <summary>
        /// Takes no arguments because the identity is read from the process environment, so the
        /// result depends on which account runs the application.
        /// </summary>
        public async Task<bool> EseguiUtenteWindows()
        {
            WindowsLoginRequest LoginArg = new WindowsLoginRequest();
            LoginArg.Societa = Globale.Societa;
            // Environment.UserDomainName may be the machine name rather than a network domain when
            // the account is local, and that value is sent as is.
            LoginArg.Dominio = Environment.UserDomainName;
            LoginArg.Utente = Environment.UserName;

            LoginArg.Ip = Dns.GetHostEntry(ServiceClient.GetHostName()).AddressList[0].ToString();

            ProxyRequest requestApi = new ProxyRequest();
            requestApi.Token = Globale.ProxyKey;
            requestApi.Request = JsonConvert.SerializeObject(LoginArg);

            ResponseBody<LoginResponse> resLogin = await ServiceClient.PostAsync<LoginResponse>(_ControllerEseguiUtenteWindows, requestApi);

            if (!resLogin.Esito)
            {
                _RispostaWs = resLogin.Errore;

                return false;
            }

            if (resLogin.Response.Errore)
            {
                // Error text is built the same way as in the other methods but with its own
                // joining string from the string table.
                _RispostaWs = resLogin.Response.ErroreDescrizione + StringTable.Lookup(60378) + resLogin.Response.ErroreComando;

                return false;
            }

            // Only this success path changes Item. RispostaWs keeps whatever an earlier failure
            // left in it.
            _Item = resLogin.Response.Dati;

            return true;
        }
    }
}
