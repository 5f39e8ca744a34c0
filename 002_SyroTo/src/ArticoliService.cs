/*
 * Loads the article rows for one record identified by anno, filiale and numero from a remote
 * warehouse call and keeps them on the instance. LoadArticoliAsync builds a request with the
 * global Societa, serializes it to JSON inside a ProxyRequest carrying the global proxy key, and
 * posts it to the endpoint. It then checks transport success and the application error flag. On
 * success it replaces Articoli; on a reported error it writes the message to RispostaWs. Callers
 * await the call and read Articoli or RispostaWs depending on the returned bool.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SyroTo.Classi;
using SyroTo.Model;

internal class ArticoliService
{
    /// <summary>
    /// Relative endpoint passed to ServiceClient.PostAsync; every load goes through this single
    /// path.
    /// </summary>
    private string url = "whsremotecall";
    
    #region Struct

    /// <summary>
    /// Serialized with Newtonsoft, so property names become JSON keys and renaming one changes what
    /// the remote side receives.
    /// </summary>
    private struct ArticoliRequest
    {
        public short Societa { get; set; }
        public short Anno { get; set; }

        public string Filiale { get; set; }

        public int Numero { get; set; }
    }
   
    /// <summary>
    /// Errore signals a failure reported by the remote side even when the HTTP exchange itself
    /// succeeded.
    /// </summary>
    private struct ArticoliResponse
    {
        public List<RigaArticolo> Dati { get; set; }

        public bool Errore { get; set; }

        public string ErroreDescrizione { get; set; }

        public string ErroreComando { get; set; }
    }
    
    /// <summary>
    /// Public because Articoli exposes it. Being a struct, an item read from Articoli is a copy, so
    /// changing a field means writing the element back into the list.
    /// </summary>
    public struct RigaArticolo
    {
        public int NumeroRiga { get; set; }

        #region Richiesta uscita

        public short RichiestaUscitaAnno { get; set; }

        public string RichiestaUscitaFiliale { get; set; }

        public int RichiestaUscitaNumero { get; set; }

        public short RichiestaUscitaNumeroRiga { get; set; }

        public string RichiestaUscitaStato { get; set; }

        public string RichiestaUscitaCausale { get; set; }

        public string PrimoDocumentoTrasporto { get; set; }

        public decimal Quantita { get; set; }

        public decimal QuantitaInventario { get; set; }

        public decimal QuantitaMinima { get; set; }

        public decimal QuantitaMassima { get; set; }

        public string IdRiga { get; set; }

        public string RichiestaUscitaDocumentoCliente { get; set; }

        public string RichiestaUscitaRiferimento { get; set; }

        public string RichiestaUscitaRiferimenti { get; set; }

        public DateTime RichiestaUscitaDataOraPreparazione { get; set; }

        public DateTime RichiestaUscitaDataConsegna { get; set; }

        public string RichiestaUscitaConsegnaDataOraTipo { get; set; }

        public DateTime RichiestaUscitaConsegnaDataOraInizio { get; set; }

        public DateTime RichiestaUscitaConsegnaDataOraFine { get; set; }

        public int PostiPallet { get; set; }

        public short ListaDiCaricoSequenza { get; set; }

        #endregion

        #region Cliente

        public int ClienteCodice { get; set; }

        public string ClienteRagioneSociale { get; set; }

        public string ClienteIndirizzo { get;  set; }

        public string ClienteCap { get; set; }

        public string ClienteLocalita { get; set; }

        public string ClienteProvincia { get; set; }

        public string ClienteNazione { get; set; }

        public string ClienteNazioneIsoAlpha2 { get; set; }

        public string ClienteNazioneDescrizione { get; set; }

        #endregion

        #region Destinatario

        public int DestinatarioCodice { get; set; }

        public string DestinatarioRagioneSociale { get; set; }

        public string DestinatarioIndirizzo { get; set; }

        public string DestinatarioCap { get; set; }

        public string DestinatarioLocalita { get; set; }

        public string DestinatarioProvincia { get; set; }

        public string DestinatarioNazione { get; set; }

        public string DestinatarioNazioneIsoAlpha2 { get; set; }

        public string DestinatarioNazioneDescrizione { get; set; }

        #endregion

        #region Destinazione

        public int DestinazioneCodice { get; set; }

        public string DestinazioneRagioneSociale { get; set; }

        public string DestinazioneIndirizzo { get; set; }

        public string DestinazioneCap { get; set; }

        public string DestinazioneLocalita { get; set; }

        public string DestinazioneProvincia { get; set; }

        public string DestinazioneNazione { get; set; }

        public string DestinazioneNazioneIsoAlpha2 { get; set; }

        public string DestinazioneNazioneDescrizione { get; set; }

        #endregion

        #region Magazzino

        public string MagazzinoCodice { get; set; }

        public string MagazzinoDescrizione { get; set; }

        #endregion
    }

    #endregion

    /// <summary>
    /// Returns true only when both checks pass. On false, Articoli keeps whatever the previous
    /// successful load stored. Exceptions from serialization or the post reach the caller instead
    /// of becoming false.
    /// </summary>
    internal async Task<bool> LoadArticoliAsync(short anno, string filiale, int numero)
    {
        bool result;
        ArticoliRequest richiesta;
        ProxyRequest proxy;
        ResponseBody<ArticoliResponse> data;
        
        result = false;

        try
        {
            richiesta = new ArticoliRequest()
            {
                Societa = Globale.Societa,
                Anno = anno,
                Filiale = filiale,
                Numero = numero
            };

            proxy = new ProxyRequest();
            proxy.Token = Globale.ProxyKey;
            proxy.Request = Newtonsoft.Json.JsonConvert.SerializeObject(richiesta);

            data = await ServiceClient.PostAsync<ArticoliResponse>(url, proxy);

            #region Verifiche

            // Esito false is checked first, so Response is not consulted when the call itself
            // failed; the message comes from the wrapper's Errore.
            if (data.Esito == false)
            {
                RispostaWs = data.Errore;
                return result;
            }

            if (data.Response.Errore == true)
            {
                // Joins description and command with a newline, e.g. "Not found" and "GET 12"
                // become two lines.
                RispostaWs = $"{data.Response.ErroreDescrizione}{Environment.NewLine}{data.Response.ErroreComando}";
                return result;
            }

            #endregion

            // Replaces the list reference rather than merging rows; if Dati arrives null, Articoli
            // becomes null.
            Articoli = data.Response.Dati;

            result = true;
        }
        catch (Exception)
        {
            // A bare throw rethrows with the original stack trace intact.
            throw;
        }

        return result;
    }

    public string RispostaWs { get; private set; } = string.Empty;

    public List<RigaArticolo> Articoli { get; private set; } = new List<RigaArticolo>();
}
