/*
 * Fetches from a web service the detail of one composition row, identified by year, branch, number
 * and row number within the current company and warehouse. LookupAsync serializes that key into a
 * ProxyRequest with the global proxy token and posts it through ServiceClient. It separates
 * transport errors from errors the service itself reports, and both end up as text in RispostaWs.
 * On success the seven detail lists arrive together in Info.
 */
using System.Net.Http.Json;
using SyroTo.Model;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Collections.Generic;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using System;
using Classi = SyroTo.Classi;

internal class CompositionLookup()
{

    /// <summary>
    /// This groups the lists returned for one row. Because it is a struct, reading Info hands out a
    /// copy, but the lists inside are the same shared instances.
    /// </summary>
    public struct CompositionDetails
    {
        public List<ComposizioneDettaglioTestata> Testate;
        public List<ComposizioneDettaglioUdms> Udms;
        public List<ComposizioneDettaglioUdmsCaricate> UdmsCaricate;
        public List<ComposizioneDettaglioUdmsSelezionate> UdmsSelezionate;
        public List<ComposizioneDettaglioComposizioneUdms> ComposizioneUdms;
        public List<ComposizioneDettaglioElementiCaratteristiche> ElementiCaratteristiche;
        public List<ComposizioneDettaglioTrasportoMerce> TrasportoMerce;
    }

    private struct CompositionRequest
    {
        public short Societa { get; set; }
        public string Magazzino { get; set; }
        public short Anno { get; set; }
        public string Filiale { get; set; }
        public int Numero { get; set; }
        public short NumeroRiga { get; set; }
    }

    private struct CompositionResponse
    {
        public CompositionDetails Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    private string _url = StringTable.Lookup(40006);
    private string _rispostaWs = "";
    public string RispostaWs => _rispostaWs;

    /// <summary>
    /// This stays a default struct until a lookup succeeds, so every list in Info is null before
    /// then. A failed lookup keeps the previous details.
    /// </summary>
    private CompositionDetails _info;
    public CompositionDetails Info => _info;

    internal async Task<bool> LookupAsync(short anno, string filiale, int numero, short numeroRiga)
    {

        // Company and warehouse are read from Classi.Globale at call time. Only the row key comes
        // from the arguments.
        var body = new CompositionRequest
        {
            Societa = Classi.Globale.Societa,
            Magazzino = Classi.Globale.MagazzinoCodice,
            Anno = anno,
            Filiale = filiale,
            Numero = numero,
            NumeroRiga = numeroRiga
        };

        ProxyRequest request = new();
        request.Token = Classi.Globale.ProxyKey;
        request.Request = JsonConvert.SerializeObject(body);

        var result = await ServiceClient.PostAsync<CompositionResponse>(_url, request);
        if (!result.Esito)
        {
            _rispostaWs = result.Errore!;
            return false;
        }
        else
        {
            // This is reached only when Esito is true, and Response is dereferenced without a null
            // check.
            if (result.Response!.Errore)
            {
                // The service's error description and command are joined with a string-table
                // separator.
                _rispostaWs = result.Response!.ErroreDescrizione + StringTable.Lookup(40505) + result.Response!.ErroreComando;
                return false;
            }
            else
            {
                _info = result.Response!.Dati;
            }
        }

        return true;

    }

}
