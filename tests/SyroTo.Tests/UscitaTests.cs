using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using SyroTo.Classi;
using SyroTo.Platforms.Receiver;
using SyroTo.View.Comuni;
using SyroTo.ViewModel.Comuni;
using SyroTo.ViewModel.CrossDocking.Altro;
using SyroTo.ViewModel.CrossDocking.Composizione;
using SyroTo.ViewModel.CrossDocking.Comuni;
using SyroTo.ViewModel.CrossDocking.UscitaMerce;

namespace SyroTo.Tests;

/// <summary>
/// Cross-docking composition, goods exit and exit orders, UDM labels and UDM characteristics: each
/// view model made as its page or caller makes it, the web service answered by WebService.
/// </summary>
public class UscitaTests
{
    private const string Decodifica = "CrossDocking/DecodificaBarcode";
    private const string Udm55 = """{"Dati":{"Tipo":1,"Udm":{"Anno":2024,"Gruppo":"G","Numero":55}},"Errore":false}""";
    private const string Ok = """{"Errore":false}""";
    private const string Ordini = """{"Dati":{"Testata":[{"OdlAnno":2024,"OdlFiliale":"F1","OdlNumero":9,"Descrizione":"Ordine 9"}]},"Errore":false}""";

    private static Avvio AvvioConServer(out WebService server)
    {
        Avvio avvio = new Avvio(preferenze: new Dictionary<string, string> { ["Url"] = "http://127.0.0.1:5080/", ["Societa"] = "1" });
        server = new WebService();
        // A page under the root, so the view models' closing pop has something to pop.
        avvio.Dispositivo.Ui.Invoca(() => Shell.Current.Navigation.PushAsync(new ContentPage())).Wait();
        avvio.Dispositivo.Aggiorna();
        return avvio;
    }

    private static Task Sul(Avvio avvio, Func<Task> azione) => avvio.Dispositivo.Ui.Invoca(azione);

    /// <summary>The open alert's text; the alert is then closed.</summary>
    private static string Avviso(Avvio avvio)
    {
        avvio.Dispositivo.Ui.AttendiQuiete();
        string testo = avvio.Dispositivo.AvvisoAperto!.Messaggio!;
        avvio.Dispositivo.Esegui("tap 1");
        return testo;
    }

    private static string Richiesta(WebService server, string percorso) => server.Richieste.Last(r => r.Percorso == percorso).Corpo.Request;

    [Fact]
    public async Task AScannedOrderLineIsComposedAllocatedAndClosed()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Decodifica, """{"Dati":{"TrasportoAnno":2024,"TrasportoFiliale":"F1","TrasportoNumero":7,"TrasportoNumeroRiga":2},"Errore":false}""")
              .Risponde("APIFunzioni/Composizione/GetAltri", Ok).Risponde("40006", """{"Dati":{"Udms":[{},{}]},"Errore":false}""")
              .Risponde("crossdocking/UdmAllocaRackNonPiena", Ok).Risponde("selettivo/OdlSelettivoClose", Ok);
        ComposizioneViewModel vm = new ComposizioneViewModel();

        await vm.Scansione("ODL7-2");
        Exception apertura = await Assert.ThrowsAnyAsync<Exception>(() => Sul(avvio, () => vm.Pulsante1Command.ExecuteAsync(null)));
        Assert.Contains("ComposizioneUdmPage", apertura.ToString());
        ComposizioneUdmViewModel udm = new ComposizioneUdmViewModel(2024, "F1", 7, 2) { Riporta = vm.RiportaUdm };
        server.Risponde(Decodifica, Udm55);
        await udm.GestioneLetturaBarcode("U55");
        server.Risponde(Decodifica, """{"Dati":{"Tipo":2,"Ubicazione":{"Magazzino":"M1","Settore":"S1","Codice":"R01"}},"Errore":false}""");
        await udm.GestioneLetturaBarcode("R01");
        await Sul(avvio, () => udm.PulsanteCommand.ExecuteAsync(null));
        await Sul(avvio, () => vm.EseguiCommand.ExecuteAsync(null));

        Assert.Contains("\"Codice\":7,\"NumeroRiga\":2", Richiesta(server, "APIFunzioni/Composizione/GetAltri"));
        Assert.Contains("\"Anno\":2024,\"Filiale\":\"F1\",\"Numero\":7,\"NumeroRiga\":2", Richiesta(server, "40006"));
        Assert.Contains("\"Ubicazione\":{\"Magazzino\":\"M1\",\"Settore\":\"S1\",\"Codice\":\"R01\"},\"UdmComposizione\":{\"Anno\":2024,\"Gruppo\":\"G\",\"Numero\":55", Richiesta(server, "crossdocking/UdmAllocaRackNonPiena"));
        Assert.Contains("\"NumeroUdm\":1,\"Udm\":{\"Anno\":2024,\"Gruppo\":\"G\",\"Numero\":55}", Richiesta(server, "selettivo/OdlSelettivoClose"));
        Assert.False(vm.IsEseguiAbilitato);
        Assert.Equal("2", vm.Righe[1].Valore);
    }

    [Fact]
    public async Task ACodeThatIsNoLineAndARefusedAllocationAreReportedAndNothingIsHandedBack()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Decodifica, """{"Dati":{"Tipo":0},"Errore":false}""")
              .Risponde("crossdocking/UdmAllocaRackNonPiena", """{"Errore":true,"ErroreDescrizione":"Rack pieno","ErroreComando":"ALLOCA"}""");
        ComposizioneViewModel vm = new ComposizioneViewModel();
        List<Udm> riportate = new List<Udm>();
        ComposizioneUdmViewModel udm = new ComposizioneUdmViewModel(2024, "F1", 7, 2) { Riporta = riportate.AddRange };

        Task lettura = vm.Scansione("XX");
        Assert.Contains("XX", Avviso(avvio));
        await lettura;
        server.Risponde(Decodifica, Udm55);
        await udm.GestioneLetturaBarcode("U55");
        server.Risponde(Decodifica, """{"Dati":{"Tipo":2,"Ubicazione":{"Magazzino":"M1","Settore":"S1","Codice":"R01"}},"Errore":false}""");
        await udm.GestioneLetturaBarcode("R01");
        Task conferma = Sul(avvio, () => udm.PulsanteCommand.ExecuteAsync(null));
        Assert.Equal("Rack pieno - ALLOCA", Avviso(avvio));
        await conferma;

        Assert.DoesNotContain(server.Richieste, r => r.Percorso == "40006");
        Assert.Empty(riportate);
        Assert.True(udm.PulsanteVisibile);
    }

    [Fact]
    public async Task AnExitOrderIsChosenByScanItsUdmsAreStoredAndTheExitIsExecuted()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        Globale.OperatoreCrDkUbicazione = "TMP";
        server.Risponde("38994", """{"Dati":{"CausaleUscita":"USC"},"Errore":false}""").Risponde("CD_GetDatiMagOrdini", Ordini)
              .Risponde(Decodifica, """{"Dati":{"DocumentoAnno":2024,"DocumentoFiliale":"F1","DocumentoNumero":9},"Errore":false}""")
              .Risponde("40102", Ok).Risponde("ListareOrdiniDiUscitaPerIdentificativo", """{"Dati":[],"ArcDocProgressivo":5,"LstImmagini":[],"Errore":false}""")
              .Risponde("CtOrdineUdm", """{"Dati":[{"Anno":2024,"Gruppo":"G","Numero":1},{"Anno":2024,"Gruppo":"G","Numero":2}],"Errore":false}""")
              .Risponde("CtUdmUbicazioneEvasaBarcode", """{"Dati":[{"Anno":2024,"Gruppo":"G","Numero":1}],"Errore":false}""")
              .Risponde("37960", """{"Dati":[{"Anno":2024,"Gruppo":"G","Numero":1,"CodiceEsterno":"EXT1"}],"Errore":false}""").Risponde("57681", Ok);
        UscitaViewModel vm = new UscitaViewModel();
        await vm.Caricamento;

        await vm.BarCodeRilevato("ORD9");
        Exception apertura = await Assert.ThrowsAnyAsync<Exception>(() => Sul(avvio, () => vm.AggiungiDettaglioOrizzontaleCommand.ExecuteAsync(null)));
        Assert.Contains("UscitaUdmPage", apertura.ToString());
        UscitaUdmViewModel udm = new UscitaUdmViewModel(2024, "F1", 9) { Riporta = vm.RiportaUdm };
        await udm.Caricamento;
        await udm.OnBarcodeDetection("EXT1");
        await Sul(avvio, () => udm.MemorizzaCommand.ExecuteAsync(null));
        Assert.Equal(3, vm.DettagliOrizzontale.Count);
        await Sul(avvio, () => vm.EseguiCommand.ExecuteAsync(null));

        Assert.Contains("\"OdlAnno\":2024,\"OdlFiliale\":\"F1\",\"OdlNumero\":9,\"OdlCausale\":\"USC\"", Richiesta(server, "ListareOrdiniDiUscitaPerIdentificativo"));
        Assert.Contains("\"Ubicazione\":\"TMP\",\"OdlAnno\":2024,\"OdlFiliale\":\"F1\",\"OdlNumero\":9,\"Elementi\":[{\"Barcode\":[{\"Codice\":0,\"Tipo\":\"\",\"CodiceEsterno\":\"EXT1\",\"UdmAnno\":2024", Richiesta(server, "37960"));
        Assert.Contains("\"OdlCausale\":\"USC\",\"LstMovimentiUdm\":[{\"Anno\":2024,\"Gruppo\":\"G\",\"Numero\":1}],\"LstSaldi\":[],\"ArcDocProgressivo\":5", Richiesta(server, "57681"));
        Assert.Equal("2", udm.Righe[1].Valore);
        Assert.Single(vm.DettagliOrizzontale);
    }

    [Fact]
    public async Task AnExitOrderIsCreatedWhenThereIsNoneAndThenChosen()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", """{"Dati":{"CausaleUscita":"USC"},"Errore":false}""").Risponde("CD_GetDatiMagOrdini", """{"Dati":{"Testata":[]},"Errore":false}""")
              .Risponde("ws_odl_carico_scarico.asmx/OdlCaricoScaricoInserisci", """{"Dati":{"Anno":2024,"Filiale":"F1","Numero":9},"Errore":false}""")
              .Risponde("40102", Ok).Risponde("ListareOrdiniDiUscitaPerIdentificativo", """{"Dati":[],"ArcDocProgressivo":0,"Errore":false}""");
        UscitaViewModel vm = new UscitaViewModel();
        await vm.Caricamento;

        Exception apertura = await Assert.ThrowsAnyAsync<Exception>(() => Sul(avvio, () => vm.AggiungiDettaglioOrizzontaleCommand.ExecuteAsync(null)));
        Assert.Contains("UscitaCreazioneOrdinePage", apertura.ToString());
        UscitaCreazioneOrdineViewModel nuovo = new UscitaCreazioneOrdineViewModel("USC") { Riporta = vm.RiportaOrdine };
        await nuovo.BarCodeRilevato("RIF1");
        await Sul(avvio, () => nuovo.AzioneCommand.ExecuteAsync(null));
        avvio.Dispositivo.Aggiorna();
        ((SelezioneNumericaViewModel)avvio.Pagina!.BindingContext).Riporta(42);
        await avvio.Dispositivo.Ui.Invoca(() => Shell.Current.Navigation.PopAsync());
        server.Risponde("CD_GetDatiMagOrdini", Ordini);
        await Sul(avvio, () => nuovo.GestisciSequenza(Costanti.ENTERS));

        Assert.Contains("\"Causale\":\"USC\",\"Descrizione\":\"\",\"Riferimento\":\"RIF1\",\"Cliente\":42,\"ProvenienzaTipo\":\"\",\"ProvenienzaAnno\":0", Richiesta(server, "ws_odl_carico_scarico.asmx/OdlCaricoScaricoInserisci"));
        Assert.Contains("\"OdlNumero\":9", Richiesta(server, "40102"));
        Assert.Equal(2, vm.DettagliOrizzontale.Count);
    }

    [Fact]
    public async Task AnUnknownOrderARefusedCheckAndAFailedSendAreReported()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", """{"Dati":{"CausaleUscita":"USC"},"Errore":false}""").Risponde("CD_GetDatiMagOrdini", Ordini)
              .Risponde(Decodifica, """{"Dati":{"DocumentoAnno":2024,"DocumentoFiliale":"F1","DocumentoNumero":8},"Errore":false}""")
              .Risponde("40102", """{"Errore":true,"ErroreDescrizione":"Ordine bloccato","ErroreComando":"CHK"}""")
              .Risponde("57681", """{"Errore":true,"ErroreDescrizione":"Invio fallito","ErroreComando":"SEND"}""")
              .Risponde("ListareOrdiniDiUscitaPerIdentificativo", """{"Dati":[],"Errore":false}""");
        UscitaViewModel vm = new UscitaViewModel();
        await vm.Caricamento;

        Task ignoto = vm.BarCodeRilevato("ORD8");
        Assert.Contains("ORD8", Avviso(avvio));
        await ignoto;
        server.Risponde(Decodifica, """{"Dati":{"DocumentoAnno":2024,"DocumentoFiliale":"F1","DocumentoNumero":9},"Errore":false}""");
        Task bloccato = vm.BarCodeRilevato("ORD9");
        Assert.Equal("Ordine bloccato37523CHK", Avviso(avvio));
        await bloccato;
        await Sul(avvio, () => vm.EseguiCommand.ExecuteAsync(null));
        Assert.DoesNotContain(server.Richieste, r => r.Percorso is "57681" or "ListareOrdiniDiUscitaPerIdentificativo");

        server.Risponde("40102", Ok);
        await vm.BarCodeRilevato("ORD9");
        Task invio = Sul(avvio, () => vm.MettiInPausaCommand.ExecuteAsync(null));
        Assert.Equal("Invio fallito57551SEND", Avviso(avvio));
        await invio;
        Assert.Equal(2, vm.DettagliOrizzontale.Count);
    }

    [Fact]
    public async Task TheOtherMenuOpensTheLabelsByShortcutAndAScannedUdmsLabelIsPrinted()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        Globale.OperatoreStampante = "PRN1";
        server.Risponde(Decodifica, Udm55).Risponde("udm/StampaEtichettaUnitaLogistica", Ok);
        AltroViewModel altro = new AltroViewModel();

        Exception apertura = await Assert.ThrowsAnyAsync<Exception>(() => Sul(avvio, () => altro.ExecuteFromShortcut("1")));
        Assert.Contains("StampeUdmPage", apertura.ToString());
        StampeUdmViewModel vm = new StampeUdmViewModel();
        await vm.BarCodeRilevato("U55");
        vm.Pulsante3Command.Execute(null);
        await Sul(avvio, () => vm.Pulsante9Command.ExecuteAsync(null));

        Assert.Contains("\"Stampante\":\"PRN1\",\"Udm\":{\"Anno\":2024,\"Gruppo\":\"G\",\"Numero\":55},\"Selezionamento\":true", Richiesta(server, "udm/StampaEtichettaUnitaLogistica"));
        Assert.Empty(vm.ListaInfo);
        Assert.False(vm.Pulsante9Enabled);
    }

    [Fact]
    public async Task AScannedPrinterIsUsedAndAPrintErrorKeepsTheUdm()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        Globale.OperatoreStampante = "PRN1";
        server.Risponde(Decodifica, """{"Dati":{"Tipo":0,"Stampante":"PRN2"},"Errore":false}""")
              .Risponde("udm/StampaEtichettaUnitaLogistica", """{"Errore":true,"ErroreDescrizione":"Stampante spenta","ErroreComando":"PRINT"}""");
        StampeUdmViewModel vm = new StampeUdmViewModel();

        await vm.BarCodeRilevato("PRN2");
        server.Risponde(Decodifica, Udm55);
        await vm.BarCodeRilevato("U55");
        Task stampa = Sul(avvio, () => vm.Pulsante9Command.ExecuteAsync(null));
        Assert.Equal("Stampante spenta - PRINT", Avviso(avvio));
        await stampa;

        Assert.Contains("\"Stampante\":\"PRN2\"", Richiesta(server, "udm/StampaEtichettaUnitaLogistica"));
        Assert.Single(vm.ListaInfo);
    }

    [Fact]
    public async Task AUdmsCharacteristicsAreFetchedForTheChosenCauseShownEditedAndSent()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", """{"Dati":{"CausaleEntrata":"ENT","CausaleUscita":"USC"},"Errore":false}""")
              .Risponde("59155", """{"Dati":{"Anno":2024,"Gruppo":"G","Numero":3},"Errore":false}""")
              .Risponde("CvRecuperaCaratteristicheUdm", """{"Dati":{},"Errore":false}""")
              .Risponde("40389", """{"Dati":{"ElementItems":[{"Descrizione":"Colore","Valore":"Rosso"}]},"Errore":false}""")
              .Risponde("CwRecuperaCaratteristiche", Ok);
        UdmCaratteristicheSelezioneViewModel vm = new UdmCaratteristicheSelezioneViewModel();
        await vm.Caricamento;

        Task lettura = vm.BarCodeRilevato("U3");
        avvio.Dispositivo.Ui.AttendiQuiete();
        Assert.Equal(new[] { "ENT", "USC" }, avvio.Dispositivo.AvvisoAperto!.Pulsanti.Take(2));
        avvio.Dispositivo.Esegui("tap 2");
        Exception apertura = await Assert.ThrowsAnyAsync<Exception>(() => lettura);
        Assert.Contains("UdmCaratteristichePage", apertura.ToString());
        UdmCaratteristicheViewModel caratteristiche = new UdmCaratteristicheViewModel(new UdmCompleto(2024, "G", 3, ""));
        await caratteristiche.Caricamento;
        UdmCaratteristicheModificaViewModel modifica = new UdmCaratteristicheModificaViewModel(new List<UdmCompleto> { new UdmCompleto(2024, "G", 3, "") });
        await modifica.ScansioneEseguita("SRC1");
        await Sul(avvio, () => modifica.RiportaCommand.ExecuteAsync(null));

        Assert.Contains("\"Causale\":\"USC\",\"Udm\":{\"Anno\":2024,\"Gruppo\":\"G\",\"Numero\":3", Richiesta(server, "CvRecuperaCaratteristicheUdm"));
        Assert.Contains("\"Anno\":2024,\"Gruppo\":\"G\",\"Numero\":3", Richiesta(server, "40389"));
        Assert.Equal(("Colore", "Rosso"), (caratteristiche.Caratteristiche[0].Descrizione, caratteristiche.Caratteristiche[0].Valore));
        Assert.Contains("\"ListaUdmCaratteristiche\":[{\"Anno\":2024,\"Gruppo\":\"G\",\"Numero\":3,\"CodiceEsterno\":\"SRC1\"}]", Richiesta(server, "CwRecuperaCaratteristiche"));
    }

    [Fact]
    public async Task TheCharacteristicsScanOpensTheBarcodePageAndTheCodeTypedThereIsReadAsAScan()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        UdmCaratteristicheModificaViewModel modifica = new UdmCaratteristicheModificaViewModel(new List<UdmCompleto> { new UdmCompleto(2024, "G", 3, "") });
        // The page holds a CustomLoader: its scan handler is joined here as the page joins it on appearing.
        Action<string, string> lettura = (codice, tipo) => modifica.ScansioneEseguita(codice);
        BarcodeReceiver.OnScann += lettura;
        try
        {
            await Sul(avvio, () => modifica.ScanCommand.ExecuteAsync(null));
            avvio.Dispositivo.Esegui("show");
            Assert.IsType<BarcodeSupportoPage>(avvio.Pagina);
            avvio.Dispositivo.Esegui("type 1 SRC7");
            avvio.Dispositivo.Esegui("tap " + Labels.Riporta);
        }
        finally
        {
            BarcodeReceiver.OnScann -= lettura;
        }

        Assert.Equal("SRC7", modifica.ListaCaratteristiche[1].Valore);
    }

    [Fact]
    public async Task AnUnknownUdmAsksNoCauseAndARefusedSendIsReported()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", """{"Dati":{"CausaleUscita":"USC"},"Errore":false}""")
              .Risponde("59155", """{"Errore":true,"ErroreDescrizione":"Udm sconosciuta","ErroreComando":"UDM"}""")
              .Risponde("CwRecuperaCaratteristiche", """{"Errore":true,"ErroreDescrizione":"Dati non validi","ErroreComando":"CAR"}""");
        UdmCaratteristicheSelezioneViewModel vm = new UdmCaratteristicheSelezioneViewModel();
        await vm.Caricamento;
        UdmCaratteristicheModificaViewModel modifica = new UdmCaratteristicheModificaViewModel(new List<UdmCompleto> { new UdmCompleto(2024, "G", 3, "") });

        Task lettura = vm.BarCodeRilevato("U9");
        Assert.StartsWith("Udm sconosciuta", Avviso(avvio));
        await lettura;
        Task invio = Sul(avvio, () => modifica.RiportaCommand.ExecuteAsync(null));
        Assert.Equal("Dati non validi" + Environment.NewLine + "CAR", Avviso(avvio));
        await invio;

        Assert.DoesNotContain(server.Richieste, r => r.Percorso == "CvRecuperaCaratteristicheUdm");
    }
}
