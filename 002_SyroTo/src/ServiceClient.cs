using System.Text;
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Model;
using SyroTo.Model.Comune;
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
    public static async Task<ResponseBody<T>> PostAsync<T>(string url, ProxyRequest request)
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
    public static string GetHostName() => new Uri(Globale.Url).Host;

    #endregion

    #region "Messaggi all'operatore"

    /// <summary>
    /// La pagina mostrata.
    /// </summary>
    private static Page Pagina => Shell.Current?.CurrentPage ?? Application.Current?.Windows.FirstOrDefault()?.Page;

    private static Task<T> SuThreadInterfaccia<T>(Func<Task<T>> azione) => Application.Current.Dispatcher.DispatchAsync(azione);

    /// <summary>
    /// Mostra il testo dell'errore ricevuto dal web service.
    /// </summary>
    public static Task rispostaServer(string testo) => messaggio(testo);

    /// <summary>
    /// Mostra un messaggio all'operatore.
    /// </summary>
    public static Task messaggio(string testo, string titolo = "") => SuThreadInterfaccia(async () =>
    {
        await Pagina.DisplayAlertAsync(titolo, testo, Labels.Conferma);
        return true;
    });

    public static Task ubicazioneNonAmmessa() => messaggio("Ubicazione non ammessa");

    /// <summary>
    /// Domanda all'operatore: true se conferma.
    /// </summary>
    public static Task<bool> ShowQuestionAsync(string domanda) => SuThreadInterfaccia(() => Pagina.DisplayAlertAsync("", domanda, Labels.Conferma, Labels.Fine));

    /// <summary>
    /// Scelta di una voce dall'elenco; null se l'operatore annulla.
    /// </summary>
    public static Task<CodiceDescrizione> ShowSelectionAsync(string titolo, List<CodiceDescrizione> voci, string annulla, bool mostraCodice) => SuThreadInterfaccia(async () =>
    {
        List<string> testi = voci.Select(v => mostraCodice && StringChecks.HasValue(v.Codice) ? $"{v.Codice} - {v.Descrizione}" : v.Descrizione).ToList();
        string scelta = await Pagina.DisplayActionSheetAsync(titolo, StringChecks.HasValue(annulla) ? annulla : Labels.Fine, null, testi.ToArray());
        int indice = testi.IndexOf(scelta);
        return indice < 0 ? null : voci[indice];
    });

    /// <summary>
    /// Torna alla pagina precedente.
    /// </summary>
    public static void GoBack() => Shell.Current.Navigation.PopAsync();

    /// <summary>
    /// Suono di lettura accettata, se l'operatore lo vuole.
    /// </summary>
    public static void NotifySuccess()
    {
        if (Globale.SuonoEsatto)
            Suoni.Ok();
    }

    /// <summary>
    /// Suono di lettura rifiutata, se l'operatore lo vuole.
    /// </summary>
    public static void NotifyFailure()
    {
        if (Globale.SuonoErrato)
            Suoni.Errore();
    }

    #endregion

    #region "Colori"

    public enum StatoColore
    {
        Predefinito
    }

    /// <summary>
    /// Colore del testo per lo stato indicato.
    /// </summary>
    public static Color GetColor(StatoColore stato) => Colors.Black;

    #endregion
}
