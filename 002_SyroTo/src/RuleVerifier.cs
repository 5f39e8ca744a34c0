/*
 * Asks the service which rules apply to an activity type and cause code, given a client, an
 * element type, a pickup-only flag and whether package marks are present. VerifyRulesAsync sends
 * these, with the company from Globale, as a JSON RuleRequest inside a ProxyRequest. On full
 * success it stores the returned DeterminedRules in Regole. A transport failure or a
 * service-flagged error leaves Regole as it was and puts the message in RispostaWs.
 */
using SyroTo.Model.CrossDocking.VerificaEntrataMerci;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums;
using SyroTo.Classi;
using SyroTo.Model;
using SyroTo.Classi.CrossDocking.Enums;
using DeterminatoValore = CyreNia.Magazzino.Mobile.Library.Comuni.Structs.DeterminatoValore;

internal class RuleVerifier
{
    public string RispostaWs { get; private set; } = string.Empty;
    /// <summary>
    /// This is a struct. Before any successful call it has Determinato false and a null
    /// DeterminatoValori list, so check the return value before reading it.
    /// </summary>
    public DeterminedRules Regole { get; private set; }

    private string Url = $"{Globale.Url}VerificaRegolePerCausaleTipo";

    internal async Task<bool> VerifyRulesAsync(Attivita activityType, string causeCode, int clientCode, int clientCheckCode, bool onlyPickup, TipoElemento elementType, bool hasPackageMarks)
    {
        //-----
        RuleRequest Parametro = new()
        {
            Societa = Globale.Societa,
            Tipo = activityType,
            Causale = causeCode,
            Cliente = clientCode,
            VerificaCliente = clientCheckCode,
            VerificaSoloRitiro = onlyPickup,
            VerificaElementoTipo = elementType,
            VerificaPresenzaSegnacolli = hasPackageMarks
        };
        //-----
        ProxyRequest DicParametri = new()
        {
            Token = Globale.ProxyKey,
            Request = Newtonsoft.Json.JsonConvert.SerializeObject(Parametro)
        };
        //-----
        ResponseBody<RuleResponse> rb = await ServiceClient.PostAsync<RuleResponse>(Url, DicParametri);
        //-----
        if (!rb.Esito)
        {
            // Transport failure: Response is not inspected.
            RispostaWs = rb.Errore;
            return false;
        }
        //-----
        if (rb.Response.Errore)
        {
            // Same error format as the other service calls: description and command joined by " |
            // ".
            RispostaWs = rb.Response.ErroreDescrizione + @" | " + rb.Response.ErroreComando;
            return false;
        }
        //-----
        Regole = rb.Response.Dati;
        //-----
        return true;
    }

    private struct RuleRequest
    {
        public short Societa { get; set; }
        public Attivita Tipo { get; set; }
        public string Causale { get; set; }
        public int Cliente { get; set; }
        public int VerificaCliente { get; set; }
        public bool VerificaSoloRitiro { get; set; }
        public TipoElemento VerificaElementoTipo { get; set; }
        public bool VerificaPresenzaSegnacolli { get; set; }
    }

    private struct RuleResponse
    {
        public DeterminedRules Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }

    public struct DeterminedRules
    {
        public bool Determinato { get; set; }
        public List<DeterminatoValore> DeterminatoValori { get; set; }
    }
}
