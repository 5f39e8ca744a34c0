/*
 * Loads the company-wide parameter set for mobile operations from the remote service, sending only
 * the company code from Globale, and keeps it in a single MobileParameters value. LoadAsync must
 * complete with true before Parametri holds loaded values. On false, RispostaWs carries either the
 * call error or the service's description and command joined by " - ".
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using System;
using System.Threading.Tasks;

internal class ParametriGeneraliLoader
{
    #region Funzioni e Procedure

    internal async Task<bool> LoadAsync()
    {

        bool WSProcedo;

        var RequestData = new ParametriRequest
        {
            Societa = Globale.Societa
        };
        var Request = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(RequestData)
        };

        // Errors thrown by this call are outside the try and propagate to the caller unchanged, as
        // does anything rethrown by the catch.
        var resultData = await ServiceClient.PostAsync<ParametriResponse>(WsParametriGeneraliLeggi, Request);

        try
        {
            if (!resultData.Esito)
            {
                rispostaWs = resultData.Errore;
                WSProcedo = false;
            }
            else if (resultData.Response.Errore)
            {
                rispostaWs = resultData.Response.ErroreDescrizione + " - " + resultData.Response.ErroreComando;
                WSProcedo = false;
            }

            else
            {
                // The whole struct is replaced in one assignment, so a failed load keeps the
                // previous set intact rather than leaving a mix of old and new values.
                parametri = resultData.Response.Dati;
                WSProcedo = true;
            }

            return WSProcedo;
        }
        catch (Exception)
        {
            throw;
        }
    }


    #endregion

    #region Proprietà
    public string RispostaWs { get => rispostaWs; }
    /// <summary>
    /// MobileParameters is a struct, so each read returns a copy, and changing its members does not
    /// alter the stored set. Before any successful load, every string member is null and every bool
    /// is false.
    /// </summary>
    public MobileParameters Parametri { get => parametri; }
    #endregion

    string WsParametriGeneraliLeggi = "ParametriGenerali/Leggi/";
    string rispostaWs = "";
    MobileParameters parametri;
    struct ParametriRequest
    {
        public short Societa { get; set; }
    }
    /// <summary>
    /// Public, unlike the request and response structs, because the public Parametri property
    /// exposes it. Several string members have a matching bool member with the Obbligatorio suffix,
    /// such as CampiContenitoriRduColli and CampiContenitoriRduColliObbligatorio.
    /// </summary>
    public struct MobileParameters
    {
        public string MobileTrasferimentoUbicazioneCausale { get; set; }
        public string MobileTrasferimentoArticoloCausale { get; set; }
        public string MobileTrasferimentoArticoloSplitRduCausale { get; set; }
        public string MobileUscitaoCausale { get; set; }
        public string MobileListaDiCaricoContenitoriRdu { get; set; }
        public string RipallettizzazioneCausale { get; set; }
        public bool CreazioneEvasioneProponiCausaleDaRdu { get; set; }
        public bool ConfColListaDiCaricoSituazioneTotaliArticoli { get; set; }
        public bool MobileFiltraAttivitaPerCausale { get; set; }
        public bool CampiContenitoriRduSovrascrivi { get; set; }
        public string CampiContenitoriRduDimensioni { get; set; }
        public string CampiContenitoriRduContenitori { get; set; }
        public bool CampiContenitoriRduContenitoriObbligatorio { get; set; }
        public string CampiContenitoriRduPostiPallet { get; set; }
        public bool CampiContenitoriRduPostiPalletObbligatorio { get; set; }
        public string CampiContenitoriRduColli { get; set; }
        public bool CampiContenitoriRduColliObbligatorio { get; set; }
        public string CampiContenitoriRduPesoLordo { get; set; }
        public bool CampiContenitoriRduPesoLordoObbligatorio { get; set; }
        public string CampiContenitoriRduVolume { get; set; }
        public bool CampiContenitoriRduVolumeObbligatorio { get; set; }
        public string CampiContenitoriRduUdm { get; set; }
        public bool CampiContenitoriRduUdmObbligatorio { get; set; }
        public string ModalitaEtichettaArchiviazione { get; set; }
    }
    struct ParametriResponse
    {
        public MobileParameters Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
}
