/*
 * Asks the remote service for the recipient and destination codes of a document given by year,
 * branch and number. It follows the same request, two-level error check and field-caching pattern
 * as the customer lookup. Read Destinatario and Destinazione only after LookupAsync returns true.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Classi;

internal class DestinationLookup
{
    #region Funzioni e Procedure

    internal async Task<bool> LookupAsync(short Anno, string Filiale, int Numero)
    {

        bool WSProcedo;

        var RequestData = new DestinationRequest
        {
            Societa = Globale.Societa,
            Anno = Anno,
            Filiale = Filiale,
            Numero = Numero
        };
        var Request = new ProxyRequest
        {
            Token = Globale.ProxyKey,
            Request = JsonConvert.SerializeObject(RequestData)
        };
        // The awaited call sits outside the try, so its exceptions reach the caller directly. The
        // catch below rethrows without change, so nothing is swallowed there either.
        var resultData = await ServiceClient.PostAsync<DestinationResponse>(WsEvasioneOrdiniTrasferimentoClienteNumero, Request);

        try
        {
            if (!resultData.Esito)
            {
                rispostaWs = resultData.Errore;
                WSProcedo = false;
            }
            else if (resultData.Response.Errore)
            {
                // Service-level errors combine description and command with " - ", so RispostaWs
                // reads as "description - command".
                rispostaWs = resultData.Response.ErroreDescrizione + " - " + resultData.Response.ErroreComando;
                WSProcedo = false;
            }

            else
            {
                // Both codes start at 0 and change only on success. A failed call leaves the
                // values from the last successful lookup in place.
                destinatario = resultData.Response.Destinatario;
                destinazione = resultData.Response.Destinazione;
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
    public int Destinatario { get => destinatario; }
    public int Destinazione { get => destinazione; }
    #endregion

    string WsEvasioneOrdiniTrasferimentoClienteNumero = "EvasioneOrdini/TrasferimentoCliente/Numero/";
    string rispostaWs = "";
    int destinatario;
    int destinazione;
    struct DestinationRequest
    {
        public short Societa { get; set; }
        public short Anno { get; set; }
        public string Filiale { get; set; }
        public int Numero { get; set; }
    }
    struct DestinationResponse
    {
        public int Destinatario { get; set; }
        public int Destinazione { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
}
