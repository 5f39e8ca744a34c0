using CyreNia.Magazzino.Mobile.Library.Base.Structs;
using SyroTo.Classi;
using SyroTo.Classi.Structs;
using SyroTo.DataLayer.CrossDocking.VerificaEntrataTrasporto;
using SyroTo.View.Comuni;
using SyroTo.View.CrossDocking.VerificaEntrataTrasporto;
using SyroTo.ViewModel.Comuni;
using SyroTo.ViewModel.CrossDocking.VerificaEntrataTrasporto;

namespace SyroTo.Tests;

/// <summary>
/// Cross-docking transport check: choosing a trip, then verifying its loads and unloads against the
/// expected UDMs; the web service is answered by WebService.
/// </summary>
public class TrasportoTests
{
    private const string Testate = """{"Testate":[{"Anno":2025,"Filiale":"F1","Numero":10,"Descrizione":"Milano","MotriceTarga":"AB123CD"},{"Anno":2025,"Filiale":"F1","Numero":11,"Descrizione":"Torino"}],"Errore":false}""";
    private const string Dettaglio = """{"LstCarichiScarichi":[{"OdlNumeroRiga":1,"ElementoTipo":"ORD","ElementoAnno":2025,"ElementoFiliale":"F1","ElementoNumero":500,"ElementoNumeroRiga":1,"Cliente":"Rossi","ElementoDelViaggio":true},{"OdlNumeroRiga":2,"ElementoTipo":"ORD","ElementoAnno":2025,"ElementoFiliale":"F1","ElementoNumero":501,"ElementoNumeroRiga":1,"Cliente":"Bianchi","ElementoDelViaggio":true}],"LstUdms":[{"Anno":2025,"Filiale":"F1","Numero":77,"DettaglioTipo":"ORD","DettaglioAnno":2025,"DettaglioFiliale":"F1","DettaglioNumero":500,"DettaglioNumeroRiga":1,"Udm":9001,"CodiceEsterno":"EXT1"}],"LstCodiciEsterni":[],"Errore":false}""";
    private const string RigheSalvate = """{"Dati":[{"Codice":40,"NumeroRiga":3,"ElementoTipo":"ORD","ElementoAnno":2025,"ElementoFiliale":"F1","ElementoNumero":501,"ElementoNumeroRiga":1,"Presente":true,"LstUdm":[],"LstImmagini":[]}],"Errore":false}""";
    private const string Ok = """{"Errore":false}""";
    private const string Fine = "47571", Memorizza = "47202", Successivo = "46422", Sezione0 = "I", Sezione5 = "K";

    private static readonly LetturaTestate.ContentTestata Viaggio = new() { Anno = 2025, Filiale = "F1", Numero = 10, ProvenienzaAnno = 2025, ProvenienzaFiliale = "F1", ProvenienzaNumero = 77, MotriceTarga = "AB123CD" };

    private static Avvio AvvioConServer(out WebService server)
    {
        Avvio avvio = new Avvio(preferenze: new Dictionary<string, string> { ["Url"] = "http://127.0.0.1:5080/", ["Societa"] = "1" });
        server = new WebService().Risponde("38358", Testate).Risponde("37501", """{"Dati":[],"Errore":false}""").Risponde("39786", Dettaglio)
            .Risponde("GetAssociaImmagini", RigheSalvate).Risponde("APIFunzioni/Composizione/GetGiacenza", Ok)
            .Risponde("40165", """{"Codice":40,"NumeroRiga":4,"Errore":false}""").Risponde("SetAssociaImmagini", Ok).Risponde("57878", Ok).Risponde("40595", Ok);
        return avvio;
    }

    private static async Task<EseguiEntrataTrasportoViaggioViewModel> Viaggio10(Avvio avvio)
    {
        EseguiEntrataTrasportoViaggioViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new EseguiEntrataTrasportoViaggioViewModel(Viaggio));
        await vm.Caricamento;
        return vm;
    }

    private static Task Sul(Avvio avvio, Func<Task> azione) => avvio.Dispositivo.Ui.Invoca(azione);

    private static string Udm(int numero) => $$$"""{"Dati":{"Udm":{"Anno":2025,"Gruppo":"G","Numero":{{{numero}}}}},"Errore":false}""";

    private static IEnumerable<string> Inviate(WebService server, string percorso) => server.Richieste.Where(r => r.Percorso == percorso).Select(r => r.Corpo.Request);

    [Fact]
    public async Task TheTripsAreListedFilteredAndTheChosenOneOpens()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        SceltaOrdineDiLavoroTrasportoViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new SceltaOrdineDiLavoroTrasportoViewModel());
        await vm.Caricamento;
        Assert.Equal(new[] { "Milano", "Torino" }, vm.ListaViaggi.Select(r => r.Valore));

        await Sul(avvio, () => vm.FiltriCommand.ExecuteAsync(null));
        avvio.Dispositivo.Aggiorna();
        Assert.IsType<SceltaOrdineDiLavoroTrasportoFiltriPage>(avvio.Pagina);
        avvio.Dispositivo.Schermo();
        avvio.Dispositivo.Esegui("type 1 tori");
        Assert.Equal("Torino", Assert.Single(vm.ListaViaggi).Valore);

        await Assert.ThrowsAnyAsync<Exception>(() => Sul(avvio, () => vm.ConfermaCommand.ExecuteAsync(null)));
        avvio.Dispositivo.Ui.AttendiQuiete();
        Assert.Contains("\"OdlNumero\":11", Assert.Single(Inviate(server, "39786")));
    }

    [Fact]
    public async Task AScannedDocumentOpensItsTripAndAnUnknownOneIsRefused()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        SceltaOrdineDiLavoroTrasportoViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new SceltaOrdineDiLavoroTrasportoViewModel());
        await vm.Caricamento;

        server.Risponde("CrossDocking/DecodificaBarcode", """{"Dati":{"DocumentoAnno":2025,"DocumentoFiliale":"F1","DocumentoNumero":10},"Errore":false}""");
        await Assert.ThrowsAnyAsync<Exception>(() => Sul(avvio, () => vm.LetturaBarcode("DOC10")));
        avvio.Dispositivo.Ui.AttendiQuiete();
        Assert.Contains("\"OdlNumero\":10", Assert.Single(Inviate(server, "39786")));

        server.Risponde("CrossDocking/DecodificaBarcode", """{"Dati":{"DocumentoAnno":2025,"DocumentoFiliale":"F1","DocumentoNumero":99},"Errore":false}""");
        Task lettura = Sul(avvio, () => vm.LetturaBarcode("DOC99"));
        avvio.Dispositivo.Ui.AttendiQuiete();
        Assert.Contains("DOC99", avvio.Dispositivo.AvvisoAperto!.Messaggio);
        avvio.Dispositivo.Esegui("tap 1");
        await lettura;
        Assert.Single(Inviate(server, "39786"));
    }

    [Fact]
    public async Task TheTripRowsLoadAndAnExpectedUdmIsLinkedToItsRow()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);
        Assert.Equal(new[] { "Rossi 0/1", "Bianchi 0/0" }, vm.Righe.Select(r => r.Valore));
        Assert.Contains("\"NumeroRiga\":3", Assert.Single(Inviate(server, "APIFunzioni/Composizione/GetGiacenza")));

        server.Risponde("CrossDocking/DecodificaBarcode", Udm(9001));
        await Sul(avvio, () => vm.LeggiCodice("U9001"));

        Assert.Equal("Rossi 1/1", vm.Righe[0].Valore);
        Assert.Contains("\"Codice\":40,\"NumeroRiga\":3", Assert.Single(Inviate(server, "40165")));
        Assert.Contains("\"Codice\":40,\"NumeroRiga\":4,\"UdmNumero\":9001,\"CodiceEsterno\":\"EXT1\"", Assert.Single(Inviate(server, "57878")));
    }

    [Fact]
    public async Task AnUnexpectedUdmIsReportedAndNothingIsSaved()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);
        server.Risponde("CrossDocking/DecodificaBarcode", Udm(9999));

        Task lettura = Sul(avvio, () => vm.LeggiCodice("U9999"));
        avvio.Dispositivo.Ui.AttendiQuiete();
        Assert.Contains("U9999", avvio.Dispositivo.AvvisoAperto!.Messaggio);
        avvio.Dispositivo.Esegui("tap 1");
        await lettura;

        Assert.Equal(new[] { "Rossi 0/1", "Bianchi 0/0" }, vm.Righe.Select(r => r.Valore));
        Assert.Empty(Inviate(server, "57878"));
    }

    [Fact]
    public async Task AUdmScannedTwiceIsRecordedOnce()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);
        server.Risponde("CrossDocking/DecodificaBarcode", Udm(9001));

        await Sul(avvio, () => vm.LeggiCodice("U9001"));
        await Sul(avvio, () => vm.LeggiCodice("U9001"));

        Assert.Equal("Rossi 1/1", vm.Righe[0].Valore);
        Assert.Single(Inviate(server, "57878"));
    }

    [Fact]
    public async Task ARowNotSavedBlocksCloseUntilTheOperatorAgrees()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);
        ContentPage viaggio = new ContentPage();
        await Sul(avvio, () => Shell.Current.Navigation.PushAsync(viaggio));
        avvio.Dispositivo.Aggiorna();
        server.Risponde("CrossDocking/DecodificaBarcode", Udm(9001));
        await Sul(avvio, () => vm.LeggiCodice("U9001"));

        Task chiusura = Sul(avvio, () => vm.ButtonClick(Fine));
        avvio.Dispositivo.Ui.AttendiQuiete();
        avvio.Dispositivo.Esegui("tap 1");
        await chiusura;
        Assert.Same(viaggio, avvio.Pagina);
        Assert.Equal("Rossi 1/1", Assert.Single(vm.Righe).Valore);

        chiusura = Sul(avvio, () => vm.ButtonClick(Fine));
        avvio.Dispositivo.Ui.AttendiQuiete();
        avvio.Dispositivo.Esegui("tap 2");
        await chiusura;
        Assert.NotSame(viaggio, avvio.Pagina);
    }

    [Fact]
    public async Task ANewRowIsInsertedAndASavedRowIsUpdated()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        Globale.Codifiche = new List<TipoCodiceDescrizione> { new() { Tipo = "Anomalie", Codice = "AN1", Descrizione = "Collo danneggiato" } };
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);

        await Sul(avvio, () => vm.ButtonClick(Sezione5));
        await Sul(avvio, () => vm.ButtonClick("N"));
        await Sul(avvio, () => vm.ButtonClick(Successivo));
        Task anomalia = Sul(avvio, () => vm.ButtonClick("Q"));
        avvio.Dispositivo.Ui.AttendiQuiete();
        avvio.Dispositivo.Esegui("tap 2");
        await anomalia;
        await Sul(avvio, () => vm.ButtonClick(Memorizza));

        Assert.Contains("\"Codice\":40,\"NumeroRiga\":3,", Assert.Single(Inviate(server, "40165")));
        Assert.EndsWith("\"AnomaliaCodice\":\"\",\"Presente\":false}", Inviate(server, "40165").Single());
        string aggiornata = Assert.Single(Inviate(server, "SetAssociaImmagini"));
        Assert.Contains("\"NumeroRiga\":3", aggiornata);
        Assert.Contains("\"AnomaliaCodice\":\"AN1\",\"Presente\":true", aggiornata);

        await Sul(avvio, () => vm.ButtonClick("F"));
        Assert.Empty(vm.Righe);
    }

    [Fact]
    public async Task QuantityPlatesAndPhotosComeBackFromTheirPagesAndAreSaved()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);

        await Sul(avvio, () => vm.ButtonClick("O"));
        avvio.Dispositivo.Aggiorna();
        SelezioneAlfaNumericaViewModel targa = (SelezioneAlfaNumericaViewModel)Assert.IsType<SelezioneAlfaNumericaPage>(avvio.Pagina).BindingContext;
        Assert.Equal("AB123CD", targa.Valore);
        avvio.Dispositivo.Ui.Invoca(() => targa.Riporta("ZZ999"));

        await Sul(avvio, () => vm.ButtonClick(Sezione5));
        await Sul(avvio, () => vm.ButtonClick("M"));
        avvio.Dispositivo.Aggiorna();
        SelezioneNumericaViewModel quantita = (SelezioneNumericaViewModel)Assert.IsType<SelezioneNumericaPage>(avvio.Pagina).BindingContext;
        avvio.Dispositivo.Ui.Invoca(() => quantita.Riporta(7m));
        avvio.Dispositivo.Ui.AttendiQuiete();
        Assert.Contains("\"MotriceTarga\":\"ZZ999\",\"RimorchioNumeroInterno\":null,\"RimorchioTarga\":null,\"QuantitaTotaleUdm\":7", Assert.Single(Inviate(server, "40165")));

        await Sul(avvio, () => vm.ButtonClick("H"));
        avvio.Dispositivo.Aggiorna();
        AcquisizioneFotoViewModel foto = (AcquisizioneFotoViewModel)Assert.IsType<AcquisizioneFotoPage>(avvio.Pagina).BindingContext;
        await Sul(avvio, () => { foto.LstFoto.Add(new ArcDocImmagineFile { Data = new byte[] { 1, 2, 3 } }); return foto.RiportaCommand.ExecuteAsync(null); });
        await Sul(avvio, () => vm.ButtonClick(Memorizza));

        Assert.Contains("\"NumeroRiga\":4", Assert.Single(Inviate(server, "SetAssociaImmagini")));
        Assert.Contains("\"NumeroRiga\":4,\"Immagini\":[\"AQID\"]", Assert.Single(Inviate(server, "40595")));
    }

    [Fact]
    public async Task AFailedLoadShowsTheServiceReply()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("39786", """{"Errore":true,"ErroreDescrizione":"Viaggio bloccato","ErroreComando":"DET"}""");

        EseguiEntrataTrasportoViaggioViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new EseguiEntrataTrasportoViaggioViewModel(Viaggio));
        avvio.Dispositivo.Ui.AttendiQuiete();
        Assert.Equal("Viaggio bloccato37423DET", avvio.Dispositivo.AvvisoAperto!.Messaggio);
        avvio.Dispositivo.Esegui("tap 1");
        await vm.Caricamento;

        Assert.Empty(vm.Righe);
        Assert.False(vm.IsBusy);
    }
}
