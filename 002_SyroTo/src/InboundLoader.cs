/*
 * Fetches inbound data for a company, year, group and number from a remote service and copies the
 * five returned collections into this object's public lists. LoadInbound first resets the lists,
 * then serializes the request to JSON and wraps it with the global proxy key before posting it. It
 * returns false on a transport or service error and leaves a message in RispostaWs. The read-only
 * properties return the same list instances as the fields, so callers should read them only after
 * LoadInbound returns true.
 */
using SyroTo.Classi;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using Newtonsoft.Json;

// ReSharper disable InconsistentNaming

internal class InboundLoader
{
    public List<CaratteristicheTestata> HeaderItems;
    public List<CaratteristicheOrdineDiLavoroEntrata> WorkOrderItems;
    public List<CaratteristicheMovimentoEntrata> MovementItems;
    public List<CaratteristicheComposizione> CompositionItems;
    public List<CaratteristicheElemento> ElementItems;

    /// <summary>
    /// The service name is resolved from the string table by a numeric key when the instance is
    /// created.
    /// </summary>
    private string nomeWebService = StringTable.Lookup(40389);

    public string RispostaWs { get; private set; } = "";
    public List<CaratteristicheTestata> Testate => HeaderItems;
    public List<CaratteristicheOrdineDiLavoroEntrata> OdlEntrate => WorkOrderItems;
    public List<CaratteristicheMovimentoEntrata> MovimentiEntrata => MovementItems;
    public List<CaratteristicheComposizione> Composizioni => CompositionItems;
    public List<CaratteristicheElemento> Elementi => ElementItems;

    internal async Task<bool> LoadInbound(short year, string group, int number)
    {
        // All five lists are replaced at the start of every call, so after a failed call they are
        // empty rather than holding an earlier load. A reference taken before the call still
        // points at the old list.
        HeaderItems = new List<CaratteristicheTestata>();
        WorkOrderItems = new List<CaratteristicheOrdineDiLavoroEntrata>();
        MovementItems = new List<CaratteristicheMovimentoEntrata>();
        CompositionItems = new List<CaratteristicheComposizione>();
        ElementItems = new List<CaratteristicheElemento>();

        InboundRequest parametriWs = new InboundRequest
        {
            Societa = Globale.Societa,
            Anno = year,
            Gruppo = group,
            Numero = number
        };

        ProxyRequest loRichiestaWs = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(parametriWs)
        };

        // The result can fail at two levels, checked in order: the call itself (Esito), then the
        // service's own Errore flag inside Response.
        ResponseBody<InboundResponse> loRispostaWs = await ServiceClient.PostAsync<InboundResponse>(nomeWebService, loRichiestaWs);
        if (!loRispostaWs.Esito)
        {
            // Response is not read here, because the call did not succeed.
            RispostaWs = loRispostaWs.Errore;
            return false;
        }

        if (loRispostaWs.Response.Errore)
        {
            // The message is the service's description, a separator taken from the string table,
            // and the command that failed.
            RispostaWs = $"{loRispostaWs.Response.ErroreDescrizione}{StringTable.Lookup(40532)}{loRispostaWs.Response.ErroreComando}";
            return false;
        }

        // Each collection may be null in the response. A null collection is skipped and its list
        // stays empty, while the others are still copied item by item.
        if (loRispostaWs.Response.Dati.HeaderItems != null)
        {
            foreach (CaratteristicheTestata loTestata in loRispostaWs.Response.Dati.HeaderItems)
                HeaderItems.Add(loTestata);
        }

        if (loRispostaWs.Response.Dati.WorkOrderItems != null)
        {
            foreach (CaratteristicheOrdineDiLavoroEntrata loOdl in loRispostaWs.Response.Dati.WorkOrderItems)
                WorkOrderItems.Add(loOdl);
        }

        if (loRispostaWs.Response.Dati.MovementItems != null)
        {
            foreach (CaratteristicheMovimentoEntrata loMovimento in loRispostaWs.Response.Dati.MovementItems)
                MovementItems.Add(loMovimento);
        }

        if (loRispostaWs.Response.Dati.CompositionItems != null)
        {
            foreach (CaratteristicheComposizione loComposizione in loRispostaWs.Response.Dati.CompositionItems)
                CompositionItems.Add(loComposizione);
        }

        if (loRispostaWs.Response.Dati.ElementItems != null)
        {
            foreach (CaratteristicheElemento loElemento in loRispostaWs.Response.Dati.ElementItems)
                ElementItems.Add(loElemento);
        }

        // True means both error checks passed. Some or all lists may still be empty.
        return true;
    }

    /// <summary>
    /// Holds the five collections carried in the response's Dati, any of which may be null.
    /// </summary>
    public struct InboundData
    {
        public List<CaratteristicheTestata> HeaderItems;
        public List<CaratteristicheOrdineDiLavoroEntrata> WorkOrderItems;
        public List<CaratteristicheMovimentoEntrata> MovementItems;
        public List<CaratteristicheComposizione> CompositionItems;
        public List<CaratteristicheElemento> ElementItems;
    }

    /// <summary>
    /// Societa comes from Globale and the other three fields come from the caller. The struct is
    /// sent as a JSON string inside the proxy request.
    /// </summary>
    private struct InboundRequest
    {
        public short Societa { get; set; }
        public short Anno { get; set; }
        public string Gruppo { get; set; }
        public int Numero { get; set; }
    }

    /// <summary>
    /// Dati is meaningful only when Errore is false. Otherwise the two text fields describe the
    /// failure.
    /// </summary>
    private struct InboundResponse
    {
        public InboundData Dati { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
}
