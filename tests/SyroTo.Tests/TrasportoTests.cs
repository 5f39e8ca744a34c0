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
    private const string Fine = "47571", Memorizza = "47202", Precedente = "45807", Successivo = "46422", Pulisci = "46255", Sezione0 = "I", Sezione1 = "J", Sezione5 = "K";
    private const string Decodifica = "CrossDocking/DecodificaBarcode";

    private static readonly LetturaTestate.ContentTestata Viaggio = new() { Anno = 2025, Filiale = "F1", Numero = 10, ProvenienzaAnno = 2025, ProvenienzaFiliale = "F1", ProvenienzaNumero = 77, MotriceTarga = "AB123CD" };

    private static Avvio AvvioConServer(out WebService server)
    {
        Avvio avvio = new Avvio(preferenze: new Dictionary<string, string> { ["Url"] = "http://127.0.0.1:5080/", ["Societa"] = "1" });
        server = new WebService().Risponde("38358", Testate).Risponde("37501", """{"Dati":[],"Errore":false}""").Risponde("39786", Dettaglio)
            .Risponde("GetAssociaImmagini", RigheSalvate).Risponde("APIFunzioni/Composizione/GetGiacenza", Ok)
            .Risponde("40165", """{"Codice":40,"NumeroRiga":4,"Errore":false}""").Risponde("SetAssociaImmagini", Ok).Risponde("57878", Ok).Risponde("40595", Ok);
        return avvio;
    }

    /// <summary>Opens trip 10 on its page, as the trip choice does, and waits for its rows.</summary>
    private static async Task<EseguiEntrataTrasportoViaggioViewModel> Viaggio10(Avvio avvio)
    {
        EseguiEntrataTrasportoViaggioViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new EseguiEntrataTrasportoViaggioViewModel(Viaggio));
        await Sul(avvio, () => Shell.Current.Navigation.PushAsync(new EseguiEntrataTrasportoViaggioPage(vm)));
        avvio.Dispositivo.Aggiorna();
        await vm.Caricamento;
        return vm;
    }

    /// <summary>A key sequence as ShortcutDetector hands it to the page on screen; then the screen is read.</summary>
    private static void Tasto(Avvio avvio, string tasto)
    {
        avvio.Dispositivo.Ui.Invoca(() => Globale.ShortcutDetector.PressDigit(tasto));
        avvio.Dispositivo.Esegui("show");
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

        await Sul(avvio, () => vm.ConfermaCommand.ExecuteAsync(null));
        avvio.Dispositivo.Aggiorna();
        Assert.IsType<EseguiEntrataTrasportoViaggioPage>(avvio.Pagina);
        Assert.Contains("\"OdlNumero\":11", Assert.Single(Inviate(server, "39786")));
    }

    [Fact]
    public async Task AScannedDocumentOpensItsTripAndAnUnknownOneIsRefused()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        SceltaOrdineDiLavoroTrasportoViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new SceltaOrdineDiLavoroTrasportoViewModel());
        await vm.Caricamento;

        server.Risponde(Decodifica, """{"Dati":{"DocumentoAnno":2025,"DocumentoFiliale":"F1","DocumentoNumero":99},"Errore":false}""");
        Task lettura = Sul(avvio, () => vm.LetturaBarcode("DOC99"));
        avvio.Dispositivo.Ui.AttendiQuiete();
        Assert.Contains("DOC99", avvio.Dispositivo.AvvisoAperto!.Messaggio);
        avvio.Dispositivo.Esegui("tap 1");
        await lettura;
        Assert.Empty(Inviate(server, "39786"));

        server.Risponde(Decodifica, """{"Dati":{"DocumentoAnno":2025,"DocumentoFiliale":"F1","DocumentoNumero":10},"Errore":false}""");
        await Sul(avvio, () => vm.LetturaBarcode("DOC10"));
        avvio.Dispositivo.Aggiorna();
        Assert.IsType<EseguiEntrataTrasportoViaggioPage>(avvio.Pagina);
        Assert.Contains("\"OdlNumero\":10", Assert.Single(Inviate(server, "39786")));
    }

    [Fact]
    public async Task TheTripRowsLoadAndAnExpectedUdmIsLinkedToItsRow()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);
        Assert.Equal(new[] { "Rossi 0/1", "Bianchi 0/0" }, vm.Righe.Select(r => r.Valore));
        Assert.Empty(Inviate(server, "APIFunzioni/Composizione/GetGiacenza"));

        server.Risponde(Decodifica, Udm(9001));
        avvio.Dispositivo.Esegui("scan U9001");

        Assert.Equal("Rossi 1/1", vm.Righe[0].Valore);
        Assert.Contains("\"Codice\":40,\"NumeroRiga\":3", Assert.Single(Inviate(server, "40165")));
        Assert.Contains("\"Codice\":40,\"NumeroRiga\":4,\"UdmNumero\":9001,\"CodiceEsterno\":\"EXT1\"", Assert.Single(Inviate(server, "57878")));
    }

    [Fact]
    public async Task TheRowsListTakesThePageHeightOnceThePageIsMeasured()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        await Viaggio10(avvio);
        Page pagina = avvio.Pagina!;

        avvio.Dispositivo.Ui.Invoca(() =>
        {
            ((IView)pagina).Arrange(new Rect(0, 0, 400, 0));
            ((IView)pagina).Arrange(new Rect(0, 0, 400, 800));
        });

        Assert.Equal(685, pagina.FindByName<VisualElement>("DgvCarichiGeneraleVerticale").HeightRequest);
    }

    [Fact]
    public async Task AnUnexpectedUdmIsReportedAndNothingIsSaved()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);
        server.Risponde(Decodifica, Udm(9999));

        avvio.Dispositivo.Esegui("scan U9999");
        Assert.Contains("U9999", avvio.Dispositivo.AvvisoAperto!.Messaggio);
        avvio.Dispositivo.Esegui("tap 1");

        Assert.Equal(new[] { "Rossi 0/1", "Bianchi 0/0" }, vm.Righe.Select(r => r.Valore));
        Assert.Empty(Inviate(server, "57878"));
    }

    [Fact]
    public async Task AUdmScannedTwiceIsRecordedOnceUntilTheRowsUdmsAreCleared()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);
        server.Risponde(Decodifica, Udm(9001));

        avvio.Dispositivo.Esegui("scan U9001");
        avvio.Dispositivo.Esegui("scan U9001");
        Assert.Equal("Rossi 1/1", vm.Righe[0].Valore);
        Assert.Single(Inviate(server, "57878"));

        Tasto(avvio, Sezione1);
        Tasto(avvio, Pulisci);
        Tasto(avvio, Sezione5);
        Assert.Equal("Rossi 0/1", vm.Righe[0].Valore);
        avvio.Dispositivo.Esegui("scan U9001");
        Assert.Equal("Rossi 1/1", vm.Righe[0].Valore);
        Assert.Equal(2, Inviate(server, "57878").Count());
    }

    [Fact]
    public async Task TheUdmScreenShowsTheSelectedRowsUdmsReadBrowsedAndCleared()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("39786", Dettaglio.Replace("\"CodiceEsterno\":\"EXT1\"}", "\"CodiceEsterno\":\"EXT1\"},{\"Anno\":2025,\"Filiale\":\"F1\",\"Numero\":77,\"DettaglioTipo\":\"ORD\",\"DettaglioAnno\":2025,\"DettaglioFiliale\":\"F1\",\"DettaglioNumero\":500,\"DettaglioNumeroRiga\":1,\"Udm\":9002,\"CodiceEsterno\":\"EXT2\"}"));
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);
        foreach (int udm in new[] { 9001, 9002 })
        {
            server.Risponde(Decodifica, Udm(udm));
            avvio.Dispositivo.Esegui("scan U" + udm);
        }

        Tasto(avvio, Sezione1);
        Assert.Equal(new[] { ("9001", "EXT1", true), ("9002", "EXT2", false) }, vm.Righe.Select(r => (r.Descrizione, r.Valore, r.Evidenziato)));
        Tasto(avvio, Successivo);
        Tasto(avvio, Successivo);
        Assert.Equal(new[] { false, true }, vm.Righe.Select(r => r.Evidenziato));
        Tasto(avvio, Precedente);
        Assert.Equal(new[] { true, false }, vm.Righe.Select(r => r.Evidenziato));
        Tasto(avvio, Pulisci);
        Assert.Empty(vm.Righe);

        Tasto(avvio, Sezione5);
        Assert.Equal(new[] { "Rossi 0/2", "Bianchi 0/0" }, vm.Righe.Select(r => r.Valore));
    }

    [Fact]
    public async Task AUdmOfAnotherTransportAddsAnArrivedRowSelectedAmongTheRowsShown()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);
        Tasto(avvio, Sezione5);
        Tasto(avvio, "F");
        Assert.Equal("Rossi 0/1", Assert.Single(vm.Righe).Valore);

        server.Risponde(Decodifica, """{"Dati":{"Udm":{"Anno":2025,"Gruppo":"G","Numero":9100},"TrasportoAnno":2025,"TrasportoFiliale":"F1","TrasportoNumero":600,"TrasportoNumeroRiga":1},"Errore":false}""");
        avvio.Dispositivo.Esegui("scan U9100");

        Assert.Equal(new[] { false, true }, vm.Righe.Select(r => r.Evidenziato));
        Assert.Equal(Colors.Black, vm.Righe[1].Colore);
        Assert.EndsWith("\"Presente\":true}", Assert.Single(Inviate(server, "40165")));
        Tasto(avvio, "N");
        Assert.Equal(Colors.Red, vm.Righe[1].Colore);
    }

    [Fact]
    public async Task ARowNotSavedBlocksCloseUntilTheOperatorAgrees()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);
        server.Risponde(Decodifica, Udm(9001));
        avvio.Dispositivo.Esegui("scan U9001");

        Tasto(avvio, Fine);
        avvio.Dispositivo.Esegui("tap 1");
        Assert.IsType<EseguiEntrataTrasportoViaggioPage>(avvio.Pagina);
        Assert.Equal("Rossi 1/1", Assert.Single(vm.Righe).Valore);

        Tasto(avvio, Fine);
        avvio.Dispositivo.Esegui("tap 2");
        Assert.IsNotType<EseguiEntrataTrasportoViaggioPage>(avvio.Pagina);
    }

    [Fact]
    public async Task ANewRowIsInsertedAndASavedRowIsUpdated()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        Globale.Codifiche = new List<TipoCodiceDescrizione> { new() { Tipo = "Anomalie", Codice = "AN1", Descrizione = "Collo danneggiato" } };
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);

        Tasto(avvio, Sezione5);
        Tasto(avvio, "N");
        Tasto(avvio, Successivo);
        Tasto(avvio, "Q");
        avvio.Dispositivo.Esegui("tap 2");
        Tasto(avvio, Memorizza);

        Assert.Contains("\"Codice\":40,\"NumeroRiga\":3,", Assert.Single(Inviate(server, "40165")));
        Assert.EndsWith("\"AnomaliaCodice\":\"\",\"Presente\":false}", Inviate(server, "40165").Single());
        string aggiornata = Assert.Single(Inviate(server, "SetAssociaImmagini"));
        Assert.Contains("\"NumeroRiga\":3", aggiornata);
        Assert.Contains("\"AnomaliaCodice\":\"AN1\",\"Presente\":true", aggiornata);

        Tasto(avvio, "F");
        Assert.Empty(vm.Righe);
    }

    [Fact]
    public async Task QuantityPlatesAndPhotosComeBackFromTheirPagesAndAreSaved()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataTrasportoViaggioViewModel vm = await Viaggio10(avvio);

        Tasto(avvio, "O");
        SelezioneAlfaNumericaViewModel targa = (SelezioneAlfaNumericaViewModel)Assert.IsType<SelezioneAlfaNumericaPage>(avvio.Pagina).BindingContext;
        Assert.Equal("AB123CD", targa.Valore);
        avvio.Dispositivo.Esegui("type 1 ZZ999");
        avvio.Dispositivo.Esegui("tap 1");

        Tasto(avvio, Sezione5);
        Tasto(avvio, "M");
        Assert.IsType<SelezioneNumericaPage>(avvio.Pagina);
        avvio.Dispositivo.Esegui("tap 2");
        avvio.Dispositivo.Esegui("tap 14");
        Assert.Contains("\"MotriceTarga\":\"ZZ999\",\"RimorchioNumeroInterno\":null,\"RimorchioTarga\":null,\"QuantitaTotaleUdm\":7", Assert.Single(Inviate(server, "40165")));

        Tasto(avvio, "H");
        AcquisizioneFotoViewModel foto = (AcquisizioneFotoViewModel)Assert.IsType<AcquisizioneFotoPage>(avvio.Pagina).BindingContext;
        await Sul(avvio, () => { foto.LstFoto.Add(new ArcDocImmagineFile { Data = new byte[] { 1, 2, 3 } }); return foto.RiportaCommand.ExecuteAsync(null); });
        avvio.Dispositivo.Aggiorna();
        Tasto(avvio, Memorizza);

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
