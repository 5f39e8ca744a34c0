using System.Text;
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using Color = Microsoft.Maui.Graphics.Color;

/// <summary>
/// Chiamate al web service e messaggi all'operatore comuni a tutto il programma.
/// </summary>
public static class ServiceClient
{
    #region "Web service"

    /// <summary>
    /// POST della ProxyRequest in JSON all'indirizzo Globale.Url unito a url (o a url stesso se
    /// assoluto). Esito false con il testo dell'errore in Errore se la chiamata fallisce, altrimenti
    /// Esito true e la risposta letta in Response.
    /// </summary>
    public static async Task<ResponseBody<T>> a<T>(string url, ProxyRequest request)
    {
        ResponseBody<T> risposta = new ResponseBody<T>();
        try
        {
            string indirizzo = url.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? url : Globale.Url.TrimEnd('/') + "/" + url.TrimStart('/');
            using StringContent corpo = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            using HttpResponseMessage http = await Globale.HttpClient.PostAsync(indirizzo, corpo);
            http.EnsureSuccessStatusCode();
            risposta.Response = JsonConvert.DeserializeObject<T>(await http.Content.ReadAsStringAsync());
            risposta.Esito = true;
        }
        catch (Exception ex)
        {
            risposta.Esito = false;
            risposta.Errore = ex.Message;
        }
        return risposta;
    }

    /// <summary>
    /// Nome dell'host del web service (quello di Globale.Url).
    /// </summary>
    public static string v() => new Uri(Globale.Url).Host;

    #endregion

    #region "Colori"

    public enum bqw
    {
        Predefinito
    }

    /// <summary>
    /// Colore del testo per lo stato indicato.
    /// </summary>
    public static Color GetColor(bqw stato) => Colors.Black;

    #endregion
}
