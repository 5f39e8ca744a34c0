using System.Net;
using System.Text;
using SyroTo.Classi;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyroTo.Tests;

/// <summary>
/// Answers the app's web calls in place of the server: each POST gets the JSON given for its path,
/// a path with no answer gets 404. The requests are kept for the test to read.
/// </summary>
public sealed class WebService : HttpMessageHandler
{
    private readonly Dictionary<string, string> risposte = new();

    public List<(string Percorso, ProxyRequest Corpo)> Richieste { get; } = new();

    public WebService()
    {
        Globale.Url = "http://127.0.0.1:5080/";
        Globale.HttpClient = new HttpClient(this);
    }

    public WebService Risponde(string percorso, string json)
    {
        risposte[percorso] = json;
        return this;
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        string percorso = request.RequestUri!.AbsolutePath.Trim('/');
        Richieste.Add((percorso, Newtonsoft.Json.JsonConvert.DeserializeObject<ProxyRequest>(await request.Content!.ReadAsStringAsync(cancellationToken))!));
        return risposte.TryGetValue(percorso, out string? json)
            ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "application/json") }
            : new HttpResponseMessage(HttpStatusCode.NotFound);
    }
}
