/*
 * Queries the warehouse service for activities matching a type, a transfer selection, a selected
 * customer and a reason code, together with the session's company, warehouse, operator and
 * equipment from Globale. LoadActivitiesAsync serializes the request into a proxy envelope with
 * the token and posts it. It separates a failed call (Esito false) from a service-reported error
 * (Errore true), and in both cases records the message in RispostaWs. Both lists are replaced
 * together only on success, so LstAttivita and LstAttivitaClienti come from the same response when
 * the method has returned true.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using static CyreNia.Magazzino.Mobile.Library.Comuni.Structs;
using CyreNia.Magazzino.Mobile.Library.Magazzino.Enums;
using CyreNia.Magazzino.Mobile.Library.Magazzino.Structs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

internal class ActivityLoader
{
    String url = "v1/AttivitaRichiesta";
    /// <summary>
    /// Last error message. It is not touched on success, so it keeps the text of any earlier
    /// failure.
    /// </summary>
    String rispostaWs = "";

    private struct ActivityRequest
    {
        public short Societa { get; set; }
        public string Magazzino { get; set; }
        public string Operatore { get; set; }
        public string OperatoreTipo { get; set; }
        public string AttrezzaturaCodice { get; set; }
        public string AttrezzaturaTipo { get; set; }
        public string Tipo { get; set; }
        public TrasferimentiSelezione TrasferimentoSelezione { get; set; }
        public int ClienteSelezionato { get; set; }
        public string Causale { get; set; }
    }

    private struct ActivityResponse
    {
        public List<Cliente> LstAttivitaClienti { get; set; }
        public List<Attivita> LstAttivita { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    /// <summary>
    /// Chiamata al Web Service Magazzino ottiene le attività in base alla selezione passate nel param.
    /// </summary>
    /// <returns></returns>
    internal async Task<Boolean> LoadActivitiesAsync(string tipo, TrasferimentiSelezione TrasferimentoSelezione, int ClienteSelezionato, string causale)
    {
        // In the initializer each left side is the struct property and each right side is the
        // method parameter, so TrasferimentoSelezione = TrasferimentoSelezione copies the
        // argument.
        ActivityRequest body = new ActivityRequest 
        { 
            Societa = Globale.Societa,
            Magazzino = Globale.MagazzinoCodice,
            Operatore = Globale.Operatore,
            OperatoreTipo = Globale.OperatoreTipo,
            AttrezzaturaCodice = Globale.AttrezzaturaCodice,
            AttrezzaturaTipo = Globale.AttrezzaturaTipo,
            Tipo = tipo,
            TrasferimentoSelezione = TrasferimentoSelezione,
            ClienteSelezionato = ClienteSelezionato,
            Causale = causale
        };

        ProxyRequest request = new ProxyRequest()
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(body)
        };

        // This local named rispostaWs hides the string field, which is why the error paths write
        // through this.rispostaWs.
        ResponseBody<ActivityResponse> rispostaWs = await ServiceClient.PostAsync<ActivityResponse>(url, request);
        
        if (!rispostaWs.Esito)
        {
            this.rispostaWs = rispostaWs.Errore;
            return false;
        }

        // A successful call can still carry a service error. Its description and command are
        // joined with " En: ", e.g. "Busy" and "LIST" become "Busy En: LIST".
        if (rispostaWs.Response.Errore)
        {
            this.rispostaWs = rispostaWs.Response.ErroreDescrizione + " En: " + rispostaWs.Response.ErroreComando;
            return false;
        }
        
        // Both lists are assigned from the same response. On either failure path neither list is
        // touched, so the previous results stay readable.
        lstAttivita = rispostaWs.Response.LstAttivita;
        lstAttivitaClienti = rispostaWs.Response.LstAttivitaClienti;

        return true;
    }

    public string RispostaWs
    {
        get { return rispostaWs; }
    }

    public List<Cliente> LstAttivitaClienti
    {
        get { return lstAttivitaClienti; }
    }

    public List<Attivita> LstAttivita
    {
        get { return lstAttivita; }
    }

    /// <summary>
    /// Initialized empty so the properties return an empty list, not null, before the first
    /// successful load.
    /// </summary>
    private List<Cliente> lstAttivitaClienti = new List<Cliente>();
    private List<Attivita> lstAttivita = new List<Attivita>();
}
