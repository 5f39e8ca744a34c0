/*
 * Looks up, through a remote service, the customer and reason code tied to a document given by
 * year, branch and number, and stores them for the read-only properties. Await LookupAsync first:
 * true means the properties were refreshed, and false means RispostaWs holds the error text.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Classi;

internal class CustomerLookup
{
    #region Funzioni e Procedure

    internal async Task<bool> LookupAsync(short Anno, string Filiale, int Numero)
    {

        bool WSProcedo;

        // The company code comes from Globale, not from the arguments. The request is serialized
        // to a JSON string and sent inside a ProxyRequest together with the proxy token.
        var RequestData = new CustomerRequest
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
        var resultData = await ServiceClient.PostAsync<CustomerResponse>(WsEvasioneOrdiniRicezioneNumero, Request);

        try
        {
            // Esito false means the call itself failed and Errore holds its text. Otherwise,
            // Response.Errore true means the service reported an error, stored as description and
            // command joined: "X" and "Y" give "X - Y".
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
                // These fields change only here, so after a false return the properties keep the
                // last successful lookup, or 0 and empty strings if there was none. rispostaWs is
                // written only on failure.
                cliente = resultData.Response.Cliente;
                causale = resultData.Response.Causale;
                clienteRagioneSociale = resultData.Response.ClienteRagioneSociale;
                causaleDescrizione = resultData.Response.CausaleDescrizione;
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
    public int Cliente { get => cliente; }

    public string Causale { get => causale; }
    public string ClienteRagioneSociale { get => clienteRagioneSociale; }
    public string CausaleDescrizione { get => causaleDescrizione; }
    #endregion

    string WsEvasioneOrdiniRicezioneNumero = "EvasioneOrdini/Ricezione/Numero/";
    string rispostaWs = "";
    int cliente;
    string causale = "";
    string clienteRagioneSociale = "";
    string causaleDescrizione = "";
    struct CustomerRequest
    {
        public short Societa { get; set; }
        public short Anno { get; set; }
        public string Filiale { get; set; }
        public int Numero { get; set; }
    }
    struct CustomerResponse
    {
        public int Cliente { get; set; }
        public string Causale { get; set; }
        public string ClienteRagioneSociale { get; set; }
        public string CausaleDescrizione { get; set; }
        public bool Errore { get; set; }
        public string ErroreDescrizione { get; set; }
        public string ErroreComando { get; set; }
    }
}
