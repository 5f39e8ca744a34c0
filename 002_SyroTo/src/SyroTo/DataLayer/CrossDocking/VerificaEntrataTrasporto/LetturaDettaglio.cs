/*
 * Fetches from a web service the detail behind one year/branch/number key: a list of load/unload
 * rows and two barcode lists. ReadDetailAsync builds a DetailRequest from the global company and
 * warehouse plus that key. It serializes the request into a ProxyRequest carrying the proxy token,
 * posts it and reads the reply as a DetailResponse. On success it replaces all three lists with
 * those from the response. A transport failure or a service-reported error instead sets
 * RispostaWs, returns false and leaves the lists from any earlier call in place.
 * ContentBarcode.IsUguale compares barcode entries field by field.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;


namespace SyroTo.DataLayer.CrossDocking.VerificaEntrataTrasporto
{
    public class LetturaDettaglio
    {
        private string indirizzoWs = StringTable.Lookup(39786);
        private string rispostaWs = "";

        /// <summary>
        /// Start empty so the properties are non-null before any read; after a read they hold
        /// whatever was deserialized, which is null if the response omits that list.
        /// </summary>
        private List<ContentCaricoScarico> lstCarichiScarichi = [];
        private List<ContentBarcode> lstUdms = [];
        private List<ContentBarcode> lstCodiciEsterni = [];

        public string RispostaWs
        {
            get { return rispostaWs; }
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so changes made by callers alter this
        /// object's data.
        /// </summary>
        public List<ContentCaricoScarico> LstCarichiScarichi
        {
            get { return lstCarichiScarichi; }
        }

        public List<ContentBarcode> LstUdms
        {
            get { return this.lstUdms; }
        }

        public List<ContentBarcode> LstCodiciEsterni
        {
            get { return this.lstCodiciEsterni; }
        }

        /// <summary>
        /// Needs the Globale company, warehouse and proxy key set beforehand, since they go into
        /// every request.
        /// </summary>
        async internal Task<Boolean> ReadDetailAsync(short odlAnno, string odlFiliale, int odlNumero)
        {
            var Richiesta = new DetailRequest
            {
                Societa = Globale.Societa,
                Magazzino = Globale.MagazzinoCodice,
                OdlAnno = odlAnno,
                OdlFiliale = odlFiliale,
                OdlNumero = odlNumero,
            };

            var RichiestaProxy = new ProxyRequest()
            {
                Token = Globale.ProxyKey,
                Request = JsonConvert.SerializeObject(Richiesta)
            };

            var Risposta = await ServiceClient.PostAsync<DetailResponse>(indirizzoWs, RichiestaProxy);

            if (Risposta.Esito)
            {
                if (Risposta.Response.Errore)
                {
                    // Same layout as elsewhere: description, separator text from the string table,
                    // then the failing command.
                    rispostaWs = Risposta.Response.ErroreDescrizione + StringTable.Lookup(37423) + Risposta.Response.ErroreComando;
                    return false;
                }
                else
                {
                    // Lists are replaced wholesale, not merged, so each successful call discards
                    // the results of the previous one.
                    lstCarichiScarichi = Risposta.Response.LstCarichiScarichi;
                    this.lstUdms = Risposta.Response.LstUdms;
                    this.lstCodiciEsterni = Risposta.Response.LstCodiciEsterni;
                }
            }
            else
            {
                rispostaWs = Risposta.Errore;
                return false;
            }

            return true;
        }

        private struct DetailRequest
        {
            public short Societa { get; set; }
            public string Magazzino { get; set; }
            public short OdlAnno { get; set; }
            public string OdlFiliale { get; set; }
            public int OdlNumero { get; set; }
        }

        private struct DetailResponse
        {
            public List<ContentCaricoScarico> LstCarichiScarichi { get; set; }
            public List<ContentBarcode> LstUdms { get; set; }
            public List<ContentBarcode> LstCodiciEsterni { get; set; }
            public bool Errore { get; set; }
            public string ErroreDescrizione { get; set; }
            public string ErroreComando { get; set; }
        }

        /// <summary>
        /// One load/unload row, linking a numbered line of the requested key to an element
        /// identified by type, year, branch, number and row, with two flags from the service.
        /// </summary>
        public struct ContentCaricoScarico
        {
            public Int16 OdlAnno { get; set; }
            public String OdlFiliale { get; set; }
            public Int32 OdlNumero { get; set; }
            public Int16 OdlNumeroRiga { get; set; }
            public String ElementoTipo { get; set; }
            public Int16 ElementoAnno { get; set; }
            public String ElementoFiliale { get; set; }
            public Int32 ElementoNumero { get; set; }
            public Int16 ElementoNumeroRiga { get; set; }
            public String Carico { get; set; }
            public String Scarico { get; set; }
            public String Cliente { get; set; }
            public String Ddt { get; set; }
            public String Merci { get; set; }
            public Boolean MovimentoPresente { get; set; }
            public Boolean ElementoDelViaggio { get; set; }
        }

        /// <summary>
        /// One barcode entry: the owning key, a detail key with type and row, plus either a Udm
        /// number or an external code.
        /// </summary>
        public struct ContentBarcode
        {
            public short Anno { get; set; }
            public string Filiale { get; set; }
            public int Numero { get; set; }
            public string DettaglioTipo { get; set; }
            public short DettaglioAnno { get; set; }
            public string DettaglioFiliale { get; set; }
            public int DettaglioNumero { get; set; }
            public short DettaglioNumeroRiga { get; set; }
            public int Udm { get; set; }
            public string CodiceEsterno { get; set; }

            /// <summary>
            /// Two entries are equal only if all ten fields match, using == (strings by ordinal,
            /// case-sensitive value). For example, CodiceEsterno "ab" versus "AB", or null versus
            /// "", makes otherwise identical entries unequal.
            /// </summary>
            public Boolean IsUguale(ContentBarcode Item)
            {
                if (Anno != Item.Anno ||
                    Filiale != Item.Filiale ||
                    Numero != Item.Numero ||
                    DettaglioTipo != Item.DettaglioTipo ||
                    DettaglioAnno != Item.DettaglioAnno ||
                    DettaglioFiliale != Item.DettaglioFiliale ||
                    DettaglioNumero != Item.DettaglioNumero ||
                    DettaglioNumeroRiga != Item.DettaglioNumeroRiga ||
                    Udm != Item.Udm ||
                    CodiceEsterno != Item.CodiceEsterno
                    )
                    return false;

                return true;
            }
        }
    }
}
