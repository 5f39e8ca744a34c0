using CyreNia.Magazzino.Mobile.Library.Magazzino.Enums;
using SyroTo.Classi;

namespace SyroTo.Tests;

public class ServiceClientTests
{
    [Fact]
    public async Task GoodReplyFillsTheClientsLists()
    {
        WebService server = new WebService().Risponde("v1/AttivitaRichiesta",
            """{"LstAttivitaClienti":[{"Codice":7,"RagioneSociale":"Rossi"}],"LstAttivita":[{"Tipo":"ENT","Numero":12}],"Errore":false}""");
        Globale.ProxyKey = "chiave";
        ActivityLoader loader = new ActivityLoader();

        Assert.True(await loader.LoadActivitiesAsync("ENT", default(TrasferimentiSelezione), 0, ""));

        Assert.Equal("Rossi", Assert.Single(loader.LstAttivitaClienti).RagioneSociale);
        Assert.Equal(12, Assert.Single(loader.LstAttivita).Numero);
        (string percorso, ProxyRequest corpo) = Assert.Single(server.Richieste);
        Assert.Equal("v1/AttivitaRichiesta", percorso);
        Assert.Equal("chiave", corpo.Token);
        Assert.Contains("\"Tipo\":\"ENT\"", corpo.Request);
    }

    [Fact]
    public async Task ServiceErrorGivesDescriptionAndCommand()
    {
        new WebService().Risponde("57984", """{"Errore":true,"ErroreDescrizione":"Udm sconosciuta","ErroreComando":"LOC"}""");
        LocationLoader loader = new LocationLoader();

        Assert.False(await loader.LoadLocation(2026, "A", 5));

        Assert.Equal("Udm sconosciuta59390LOC", loader.RispostaWs);
    }

    [Fact]
    public async Task TheMethodReplyAsksForItsMethodAndTheSessionLoginReachesItsEndpoint()
    {
        WebService server = new WebService().Risponde("60209", """{"Risposta":"ok"}""")
            .Risponde("v1/LoginSessione", """{"TerminaApp":false,"Token":"T1","Errore":false}""");
        MethodReplyService metodo = new MethodReplyService();
        SessionLogin sessione = new SessionLogin();

        Assert.True(await metodo.RequestMethodReply("M7"));
        Assert.True(await sessione.LoginAsync());

        Assert.Contains("\"IdMetodo\":\"M7\"", server.Richieste[0].Corpo.Request);
        Assert.Equal(("ok", "T1"), (metodo.RispostaWs, sessione.Token));
    }

    [Fact]
    public async Task TransportFailureGivesEsitoFalseAndTheText()
    {
        new WebService();

        Model.ResponseBody<object> risposta = await ServiceClient.PostAsync<object>("v1/Assente", new ProxyRequest());
        LocationLoader loader = new LocationLoader();

        Assert.False(risposta.Esito);
        Assert.Contains("404", risposta.Errore);
        Assert.False(await loader.LoadLocation(2026, "A", 5));
        Assert.Equal(risposta.Errore, loader.RispostaWs);
    }
}
