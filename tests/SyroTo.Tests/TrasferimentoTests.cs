using CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using Plugin.Maui.Audio;
using SyroTo.Classi;
using SyroTo.DataLayer.Base;
using SyroTo.View.Base;
using SyroTo.View.Comuni;
using SyroTo.View.CrossDocking.Altro;
using SyroTo.View.CrossDocking.Trasferimento;
using SyroTo.View.CrossDocking.Visualizzazione;
using SyroTo.ViewModel.Base;
using SyroTo.ViewModel.CrossDocking.Altro;
using SyroTo.ViewModel.CrossDocking.Trasferimento;
using SyroTo.ViewModel.CrossDocking.Visualizzazione;
using SyroTo.ViewModel.Magazzino.Comuni;

namespace SyroTo.Tests;

/// <summary>
/// Cross-docking transfers and views: transfer, mass transfer, UDM list, location choice; the web
/// service is answered by WebService.
/// </summary>
public class TrasferimentoTests
{
    private const string Parametri = """{"Dati":{"CausaleTrasferimento":"TR"},"Errore":false}""";
    private const string Movimenti = "ws_odl_carico_scarico.asmx/OdlCaricoScaricoRigenerazioneLista";
    private const string Decodifica = "CrossDocking/DecodificaBarcode";
    private const string Nessuna = """{"Dati":[],"Errore":false}""";
    private const string Ok = """{"Errore":false}""";

    private static string Udm(params int[] numeri) => "{\"Dati\":[" + string.Join(",", numeri.Select(n => $$"""{"Anno":2024,"Gruppo":"G","Numero":{{n}},"ElementoTipo":"V","ProvenienzaSettore":"S1"}""")) + "],\"Errore\":false}";

    private static string Ubicazione(string magazzino, string settore, string codice) => $$$"""{"Dati":{"Tipo":2,"Ubicazione":{"Magazzino":"{{{magazzino}}}","Settore":"{{{settore}}}","Codice":"{{{codice}}}"}},"Errore":false}""";

    private static Avvio AvvioConServer(out WebService server)
    {
        Avvio avvio = new Avvio(preferenze: new Dictionary<string, string> { ["Url"] = "http://127.0.0.1:5080/", ["Societa"] = "1" });
        server = new WebService();
        Globale.MagazzinoCodice = "M1";
        (Globale.OperatoreCrDkMagazzino, Globale.OperatoreCrDkSettore, Globale.OperatoreCrDkUbicazione) = ("M1", "TMP", "T01");
        Globale.SuonoEsatto = Globale.SuonoErrato = false;
        return avvio;
    }

    private static void Attendi(Func<bool> condizione) => Assert.True(SpinWait.SpinUntil(condizione, 5000));

    private static Task Sul(Avvio avvio, Func<Task> azione) => avvio.Dispositivo.Ui.Invoca(azione);

    /// <summary>As DI builds it for the menu's route: new TrasferimentoViewModel(false), loading in the background.</summary>
    private static TrasferimentoViewModel Trasferimento()
    {
        TrasferimentoViewModel vm = new TrasferimentoViewModel(false);
        Attendi(() => vm.LstInfo != null);
        return vm;
    }

    private static IEnumerable<string> Invii(WebService server) => server.Richieste.Where(r => r.Percorso == "59382").Select(r => r.Corpo.Request);

    private static string Messaggio(Avvio avvio)
    {
        Attendi(() => avvio.Dispositivo.AvvisoAperto != null);
        string messaggio = avvio.Dispositivo.AvvisoAperto!.Messaggio!;
        avvio.Dispositivo.Esegui("tap 1");
        return messaggio;
    }

    [Fact]
    public async Task AScannedUdmGoesToTheTemporaryLocationAndALocationScanDepositsIt()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", Parametri).Risponde(Movimenti, Nessuna).Risponde("59382", Ok)
              .Risponde(Decodifica, """{"Dati":{"Tipo":1,"CodicePulito":"U7","Udm":{"Anno":2024,"Gruppo":"G","Numero":7}},"Errore":false}""");
        TrasferimentoViewModel vm = Trasferimento();
        Assert.False(vm.IsCenterVisible);

        server.Risponde(Movimenti, Udm(7));
        await vm.HandleBarcodeAsync("U7");
        Assert.Contains("\"Settore\":\"TMP\",\"Causale\":\"TR\",\"Ubicazione\":\"T01\"", Assert.Single(Invii(server)));
        Assert.True(vm.IsCenterVisible);

        server.Risponde(Decodifica, Ubicazione("M1", "S2", "U9")).Risponde(Movimenti, Nessuna);
        await vm.HandleBarcodeAsync("LOC");

        Assert.Contains("\"Settore\":\"S2\",\"Causale\":\"TR\",\"Ubicazione\":\"U9\",\"Operatore\"", Invii(server).Last());
        Assert.Contains("\"Numero\":7", Invii(server).Last());
        Assert.False(vm.IsCenterVisible);
    }

    [Fact]
    public async Task ALocationScannedWhileAUdmIsAwaitedIsRefused()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", Parametri).Risponde(Movimenti, Nessuna).Risponde(Decodifica, Ubicazione("M1", "S2", "U9"));
        TrasferimentoViewModel vm = Trasferimento();
        Globale.SuonoErrato = true;
        int suoni = AudioManager.Played;

        await vm.HandleBarcodeAsync("LOC");

        Assert.Equal(suoni + 1, AudioManager.Played);
    }

    [Fact]
    public async Task TheUdmReloadedAfterADepositShowsItsRowsAndType()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", Parametri).Risponde(Movimenti, Udm(7)).Risponde("59382", Ok).Risponde(Decodifica, Ubicazione("M1", "S2", "U9"));
        TrasferimentoViewModel vm = Trasferimento();

        server.Risponde(Movimenti, Udm(8));
        await vm.HandleBarcodeAsync("LOC");

        Assert.Contains(vm.LstInfo, r => r.Descrizione == Labels.Tipo && r.Valore == nameof(TipoDato.Udm));
    }

    [Fact]
    public void DeleteTakesAwayTheCurrentItemAndLeftTheLastOne()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", Parametri).Risponde(Movimenti, Udm(7, 8, 9));
        TrasferimentoViewModel vm = Trasferimento();

        vm.NextCommand.Execute(null);
        vm.DeleteCommand.Execute(null);
        Assert.Equal(FormatHelper.FormatOffsetLabel(2024, "G", 7), vm.LstInfo[1].Valore);
        vm.LeftCommand.Execute(null);
        vm.NextCommand.Execute(null);
        Assert.Equal(FormatHelper.FormatOffsetLabel(2024, "G", 7), vm.LstInfo[1].Valore);
    }

    [Fact]
    public async Task DepositAllMovesEveryUdmToTheScannedLocationInOneRequest()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", Parametri).Risponde(Movimenti, Udm(7, 8)).Risponde("59382", Ok).Risponde(Decodifica, Ubicazione("M1", "S2", "U9"));
        TrasferimentoViewModel vm = Trasferimento();
        Attendi(() => vm.IsDepositAllVisible);

        vm.DepositAllCommand.Execute(null);
        Assert.True(vm.IsDepositAllSelected && !vm.IsDeleteVisible);
        server.Risponde(Movimenti, Nessuna);
        await vm.HandleBarcodeAsync("LOC");

        string invio = Assert.Single(Invii(server));
        Assert.Contains("\"Settore\":\"S2\",\"Causale\":\"TR\",\"Ubicazione\":\"U9\"", invio);
        Assert.Contains("\"Numero\":7", invio);
        Assert.Contains("\"Numero\":8", invio);
    }

    [Fact]
    public async Task TheCalculatedLocationChosenIsProposedAndConfirmedThroughAllocazione()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        string calcolate = "{\"Dati\":[" + string.Join(",", Enumerable.Range(1, 11).Select(i => $$"""{"Settore":"S{{i}}","Ubicazione":"U{{i}}"}""")) + "],\"Errore\":false}";
        server.Risponde("38994", Parametri).Risponde(Movimenti, Udm(7)).Risponde("59382", Ok).Risponde("DettagliosPickingUbicazioneCreaDinamica", calcolate);
        TrasferimentoViewModel vm = Trasferimento();
        Assert.Equal(Labels.Calcola_Ubicazione, vm.CenterText);

        await Sul(avvio, () => vm.CenterCommand.ExecuteAsync(null));
        avvio.Dispositivo.Aggiorna();
        SelezioneUbicazioneViewModel scelta = (SelezioneUbicazioneViewModel)Assert.IsType<SelezioneUbicazionePage>(avvio.Pagina).BindingContext;
        await scelta.Caricamento;
        Assert.True(scelta.Pulsante10Visibile);
        Assert.Equal("S1063306U10", scelta.Pulsante10Testo);
        Assert.Contains("\"OdlCausaleCodice\":\"TR\"", server.Richieste.Last().Corpo.Request);
        await Sul(avvio, () => scelta.Pulsante2Command.ExecuteAsync(null));
        Assert.Contains(vm.LstInfo, r => r.Descrizione == Labels.Depositare && r.Valore == "S263306U2");

        // AllocazionePage cannot be built here: its view model hands the location back as the page would.
        Exception apertura = await Assert.ThrowsAnyAsync<Exception>(() => Sul(avvio, () => vm.FirstActionCommand.ExecuteAsync(null)));
        Assert.Contains("AllocazionePage", apertura.ToString());
        AllocazioneViewModel allocazione = new AllocazioneViewModel(new(), "", vm.LstInfo) { SelezioneEseguita = vm.OnSelezioneEseguita };
        allocazione.SelezioneEseguita("M1", "S3", "U3");
        Assert.Equal("Ubicazione non ammessa", Messaggio(avvio));
        Assert.Empty(Invii(server));

        server.Risponde(Movimenti, Nessuna);
        allocazione.SelezioneEseguita("M1", "S2", "U2");
        Attendi(() => Invii(server).Any());
        Assert.Contains("\"Settore\":\"S2\",\"Causale\":\"TR\",\"Ubicazione\":\"U2\"", Invii(server).Single());
    }

    [Fact]
    public async Task AUdmScannedWhileAwaitingTheLocationDepositsNextToIt()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", Parametri).Risponde(Movimenti, Udm(7)).Risponde("59382", Ok).Risponde("57984", """{"Dati":{"Magazzino":"M1","Settore":"S3","Codice":"U3"},"Errore":false}""")
              .Risponde(Decodifica, """{"Dati":{"Tipo":1,"CodicePulito":"U9","Udm":{"Anno":2024,"Gruppo":"G","Numero":9}},"Errore":false}""");
        TrasferimentoViewModel vm = Trasferimento();

        await vm.HandleBarcodeAsync("U9");

        Assert.Contains("\"Numero\":9", server.Richieste.Single(r => r.Percorso == "57984").Corpo.Request);
        Assert.Contains("\"Settore\":\"S3\",\"Causale\":\"TR\",\"Ubicazione\":\"U3\"", Assert.Single(Invii(server)));
    }

    [Fact]
    public async Task AnUnknownBarcodeSelectsTheUdmTheServiceFindsForIt()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", Parametri).Risponde(Movimenti, Udm(7, 8)).Risponde(Decodifica, """{"Dati":{"Tipo":0,"CodicePulito":"X8"},"Errore":false}""")
              .Risponde("CtUdmUbicazioneEvasaBarcode", Nessuna).Risponde("59155", """{"Dati":{"Anno":2024,"Gruppo":"G","Numero":8},"Errore":false}""");
        TrasferimentoViewModel vm = Trasferimento();

        await vm.HandleBarcodeAsync("X8");

        Assert.Contains("\"Barcode\":[\"X\",\"8\"]", server.Richieste.Single(r => r.Percorso == "59155").Corpo.Request);
        Assert.Equal(Labels.Format(Labels.Nr_Di_Totale, "2", "2"), vm.LstInfo[0].Valore);
        Assert.Empty(Invii(server));
    }

    [Fact]
    public void TheTransferStopsWithAMessageWithoutItsCausalOrTheOperatorsTemporaryLocation()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", """{"Dati":{},"Errore":false}""").Risponde(Movimenti, Nessuna);
        TrasferimentoViewModel fermo = new TrasferimentoViewModel(false);
        Assert.Equal(Labels.Causale_Trasferimento_Non_Valorizzata_Configurazione, Messaggio(avvio));
        fermo.Next();
        Assert.NotNull(fermo.LstInfo);

        server.Risponde("38994", Parametri);
        Globale.OperatoreCrDkUbicazione = "";
        _ = new TrasferimentoViewModel(false);
        Assert.Equal(Labels.Format(Labels.Ubicazione_Temporanea_Non_Impostata, Globale.Operatore, Globale.MagazzinoDescrizione), Messaggio(avvio));
        Assert.DoesNotContain(server.Richieste, r => r.Percorso == Movimenti);
    }

    [Fact]
    public async Task ALocationOfAnotherWarehouseIsRefusedAndARefusedDepositKeepsTheUdm()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", Parametri).Risponde(Movimenti, Udm(7)).Risponde(Decodifica, Ubicazione("M2", "S2", "U9"))
              .Risponde("59382", """{"Errore":true,"ErroreDescrizione":"Ubicazione piena","ErroreComando":"DEPOSITO"}""");
        TrasferimentoViewModel vm = Trasferimento();

        await vm.HandleBarcodeAsync("ALTRO");
        Assert.Empty(Invii(server));

        server.Risponde(Decodifica, Ubicazione("M1", "S2", "U9"));
        await vm.HandleBarcodeAsync("LOC");
        Assert.Equal("Ubicazione piena59163DEPOSITO", Messaggio(avvio));
        Assert.Single(Invii(server));
        Assert.Single(server.Richieste, r => r.Percorso == Movimenti);
        Assert.True(vm.IsCenterVisible);
    }

    [Fact]
    public async Task MassTransferMovesTheUdmsOfTheFirstLocationToTheSecond()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("38994", Parametri).Risponde("59382", Ok).Risponde("CtUdmUbicazione", Udm(7, 8)).Risponde(Decodifica, Ubicazione("M1", "S1", "A1"));
        TrasferimentoMassivoViewModel vm = new TrasferimentoMassivoViewModel();

        await vm.BarCodeRilevato("A1");
        Assert.Contains("\"Ubicazione\":{\"Magazzino\":\"M1\",\"Settore\":\"S1\",\"Codice\":\"A1\"}", server.Richieste.Last().Corpo.Request);
        vm.Elabora(Costanti.DOWN);
        Assert.Equal(Labels.Format(Labels.Nr_Di_Totale, "2", "2"), vm.Position);
        server.Risponde(Decodifica, Ubicazione("M1", "S2", "B2"));
        await vm.BarCodeRilevato("B2");
        await vm.RiportaCommand.ExecuteAsync(null);

        string invio = Assert.Single(Invii(server));
        Assert.Contains("\"Magazzino\":\"M1\",\"Settore\":\"S2\",\"Causale\":\"TR\",\"Ubicazione\":\"B2\"", invio);
        Assert.Contains("\"Numero\":7", invio);
        Assert.Contains("\"Numero\":8", invio);
    }

    [Fact]
    public async Task MassTransferTakesOnlyLocationsAndShowsAFailedSearch()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Decodifica, """{"Dati":{"Tipo":1,"CodicePulito":"U7"},"Errore":false}""")
              .Risponde("CtUdmUbicazione", """{"Errore":true,"ErroreDescrizione":"Ubicazione sconosciuta","ErroreComando":"X"}""");
        TrasferimentoMassivoViewModel vm = new TrasferimentoMassivoViewModel();

        await vm.BarCodeRilevato("U7");
        await vm.RiportaCommand.ExecuteAsync(null);
        Assert.DoesNotContain(server.Richieste, r => r.Percorso != Decodifica);

        server.Risponde(Decodifica, Ubicazione("M1", "S1", "A1"));
        Task lettura = vm.BarCodeRilevato("A1");
        Assert.Equal("Ubicazione sconosciuta" + Environment.NewLine + "X", Messaggio(avvio));
        await lettura;
    }

    [Fact]
    public async Task TheCrossDockingMenuOpensTheMassTransferAndTheUdmListRoutes()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        Globale.Accesso = new Login.Content { CrossDockingAbilitato = true, AttivazioneModuliCrossDocking = true };
        MenuViewModel modulo = avvio.Dispositivo.Ui.Invoca(() => new MenuViewModel("Cross docking", new MenuViewModel().Voci.Single(v => v.Codice == "CrossDocking").Sottomenu));

        // Both pages hold a CustomLoader: DI builds each route's view model, then the page's constructor throws here.
        foreach (string rotta in new[] { nameof(TrasferimentoMassivoPage), nameof(UdmsPage) })
        {
            Exception apertura = await Assert.ThrowsAnyAsync<Exception>(() => Sul(avvio, () => modulo.ApriCommand.ExecuteAsync(modulo.Voci.Single(v => v.Codice == rotta))));
            Assert.Contains(rotta + "..ctor", apertura.ToString());
        }
    }

    [Fact]
    public async Task TheMassTransferScanOpensTheBarcodePageAndTheUdmListBackClosesIt()
    {
        using Avvio avvio = AvvioConServer(out WebService server);

        await Sul(avvio, () => new TrasferimentoMassivoViewModel().ScanCommand.ExecuteAsync(null));
        avvio.Dispositivo.Aggiorna();
        Assert.IsType<BarcodeSupportoPage>(avvio.Pagina);

        await Sul(avvio, () => new UdmsViewModel().BackCommand.ExecuteAsync(null));
        avvio.Dispositivo.Aggiorna();
        Assert.IsType<LoginPage>(avvio.Pagina);
    }

    [Fact]
    public async Task TheUdmListShowsTheUdmsOfAScannedLocationAPageAtATime()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Decodifica, Ubicazione("M1", "S1", "A1")).Risponde("CtUdmUbicazione", Udm(Enumerable.Range(1, 12).ToArray()));
        UdmsViewModel vm = new UdmsViewModel();

        await vm.BarCodeEvent("A1");
        Assert.Equal(10, vm.Udms.Count);
        Assert.True(vm.CanGoNext && !vm.CanGoPrevious);
        await vm.GestisciSequenza(Costanti.DOWN);

        Assert.Equal(2, vm.Udms.Count);
        Assert.True(vm.CanGoPrevious && !vm.CanGoNext);
    }

    [Fact]
    public async Task TheUdmListSearchesByOrderOrExternalCodeAndShowsAFailedSearch()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Decodifica, """{"Dati":{"Tipo":0,"DocumentoAnno":2024,"DocumentoFiliale":"F1","DocumentoNumero":5},"Errore":false}""").Risponde("CtOrdineUdm", Udm(3))
              .Risponde("CtUdmUbicazioneEvasaBarcode", """{"Errore":true,"ErroreDescrizione":"Codice sconosciuto","ErroreComando":"X"}""");
        UdmsViewModel vm = new UdmsViewModel();

        await vm.BarCodeEvent("ORD5");
        Assert.Contains("\"Anno\":2024,\"Filiale\":\"F1\",\"Numero\":5", server.Richieste.Last().Corpo.Request);
        Assert.Single(vm.Udms);

        server.Risponde(Decodifica, """{"Dati":{"Tipo":0,"CodicePulito":"EXT9"},"Errore":false}""");
        Task lettura = vm.BarCodeEvent("EXT9");
        Assert.Equal("Codice sconosciuto" + Environment.NewLine + "X", Messaggio(avvio));
        await lettura;
        Assert.Contains("\"CodiceEsterno\":\"EXT9\"", server.Richieste.Last().Corpo.Request);
        Assert.Single(vm.Udms);
    }

    [Fact]
    public async Task AFailedLocationCalculationIsShownAndOffersNoLocation()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("DettagliosPickingUbicazioneCreaDinamica", """{"Errore":true,"ErroreDescrizione":"Nessuna regola","ErroreComando":"CALCOLO"}""");

        SelezioneUbicazioneViewModel vm = new SelezioneUbicazioneViewModel(new Elemento(), "TR");

        Assert.Equal("Nessuna regola | CALCOLO", Messaggio(avvio));
        await vm.Caricamento;
        Assert.False(vm.Pulsante1Visibile);
    }
}
