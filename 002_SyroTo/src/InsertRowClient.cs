/*
 * Sends one row insert to a web service and keeps the outcome for the caller to read afterwards.
 * InsertRowAsync combines its arguments with the global company, warehouse and operator into an
 * InsertRowRequest. It serialises that to JSON, wraps it with the proxy key in a ProxyRequest, and
 * posts it to a URL taken from StringTable. The reply falls into three cases: no usable response,
 * an error reported by the service, or success, which stores the code and row number the service
 * returns. The three read-only properties reflect the latest call, and each keeps its previous
 * value on paths that do not set it.
 */
using System;
using System.Net.Http;
using System.Linq;
using System.Threading.Tasks;
using SyroTo.Model;
using SyroTo.Classi;
using SyroTo.Classi.Structs;
using System.Runtime.CompilerServices;
using static CyreNia.Magazzino.Mobile.Library.Comuni.Structs;
using Newtonsoft.Json;

internal class InsertRowClient
{
    /// <summary>
    /// Resolved once, when the instance is created, and reused by every call.
    /// </summary>
    string url = StringTable.Lookup(40165);
    string rispostaWs = "";
    /// <summary>
    /// Both stay 0 until a call succeeds, and a later failed call does not reset them, so check the
    /// bool result before reading them.
    /// </summary>
    int codiceInserimento = 0;
    short numeroRigaInserito = 0;

    /// <summary>
    /// Newtonsoft serialises these public properties under their own names, so renaming one changes
    /// the JSON the service receives.
    /// </summary>
    private struct InsertRowRequest
    {
        public short Societa { readonly get; set; }
        public int Codice { readonly get; set; }
        public short NumeroRiga { readonly get; set; }
        public string Magazzino { readonly get; set; }
        public string Operatore { readonly get; set; }
        /// <summary>
        /// Odl and OdlElemento are built from the separate ODL arguments of InsertRowAsync rather
        /// than passed in whole.
        /// </summary>
        public AnnoFilialeNumero Odl { readonly get; set; }
        public TipoAnnoFilialeNumeroNumeroRiga OdlElemento { readonly get; set; }
        public string MotriceNumeroInterno { readonly get; set; }
        public string MotriceTarga { readonly get; set; }
        public string RimorchioNumeroInterno { readonly get; set; }
        public string RimorchioTarga { readonly get; set; }
        public int QuantitaTotaleUdm { readonly get; set; }
        public string AnomaliaCodice { readonly get; set; }
        public bool Presente { readonly get; set; }
    }

    /// <summary>
    /// Deserialised from the service reply; Codice and NumeroRiga are read only when Errore is
    /// false.
    /// </summary>
    private struct InsertRowResult
    {
        public int Codice { readonly get; set; }
        public short NumeroRiga { readonly get; set; }
        public bool Errore { readonly get; set; }
        public string ErroreDescrizione { readonly get; set; }
        public string ErroreComando { readonly get; set; }
    }
    internal async Task<bool> InsertRowAsync(int Codice, short NumeroRiga, short OdlAnno, string OdlFiliale, int OdlNumero, string OdlElementoTipo, short OdlElementoAnno, string OdlElementoFiliale, int OdlElementoNumero, short OdlElementoNumeroRiga, string MotriceNumeroInterno, string MotriceTarga, string RimorchioNumeroInterno, string RimorchioTarga, int QuantitaTotaleUdm, string AnomaliaCodice, bool Presente)
    {
        var Request = new InsertRowRequest()
        {
            Societa = Globale.Societa,
            Codice = Codice,
            NumeroRiga = NumeroRiga,
            Magazzino = Globale.MagazzinoCodice,
            Operatore = Globale.Operatore,
            Odl = new AnnoFilialeNumero(OdlAnno, OdlFiliale, OdlNumero),
            OdlElemento = new TipoAnnoFilialeNumeroNumeroRiga(OdlElementoTipo, OdlElementoAnno, OdlElementoFiliale, OdlElementoNumero, OdlElementoNumeroRiga),
            MotriceNumeroInterno = MotriceNumeroInterno,
            MotriceTarga = MotriceTarga,
            RimorchioNumeroInterno = RimorchioNumeroInterno,
            RimorchioTarga = RimorchioTarga,
            QuantitaTotaleUdm = QuantitaTotaleUdm,
            AnomaliaCodice = AnomaliaCodice,
            Presente = Presente,
        };
        // The request travels as a JSON string in the Request field, next to the proxy token.
        var requestBody = new ProxyRequest()
        {
            Token = Globale.ProxyKey,
            Request = Newtonsoft.Json.JsonConvert.SerializeObject(Request)
        };
        var risp = await ServiceClient.PostAsync<InsertRowResult>(url, requestBody);
        // Esito false means there is no usable response, so Response is not touched and the
        // transport error text is kept instead.
        if (risp.Esito == false)
        {
            rispostaWs = risp.Errore;
            return false;
        }
        else if (risp.Response.Errore == true)
        {
            // Description and command are joined with a separator string from the table.
            rispostaWs = risp.Response.ErroreDescrizione + StringTable.Lookup(40002) + risp.Response.ErroreComando;
            return false;
        }
        else
        {
            codiceInserimento = risp.Response.Codice;
            numeroRigaInserito = risp.Response.NumeroRiga;
            return true;
        }
    }

    /// <summary>
    /// Error text of the last failed call; a successful call leaves it unchanged.
    /// </summary>
    public string RispostaWs { get { return this.rispostaWs; } }
    public int CodiceInserimento { get { return this.codiceInserimento; } }
    public short NumeroRigaInserito { get { return this.numeroRigaInserito; } }
}
