using System.Reflection;
using CommunityToolkit.Mvvm.Input;
using CyreNia.Magazzino.Mobile.Library.Base.Structs;
using SyroTo.Classi;
using SyroTo.Model;
using SyroTo.Model.Comune;
using SyroTo.View.Base;
using SyroTo.View.Magazzino.Altro.Contenitori;
using SyroTo.View.Magazzino.Comuni;
using SyroTo.ViewModel.Comuni;
using SyroTo.ViewModel.Magazzino.Altro;
using SyroTo.ViewModel.Magazzino.Altro.Contenitori;
using SyroTo.ViewModel.Magazzino.Azioni;
using SyroTo.ViewModel.Magazzino.Comuni;
using SyroTo.ViewModel.Magazzino.Manuale;
using Ubicazione = SyroTo.Classi.Structs.Ubicazione;

namespace SyroTo.Tests;

/// <summary>
/// The Magazzino jobs: activities, goods entry by barcode, put-away, new inbound work order, barcode
/// information, containers of a document, package labels. The view models run as their pages or
/// callers make them; the web service is answered by WebService.
/// </summary>
public class MagazzinoTests
{
    private const string Traccia = "Magazzino/Movimenti/Service1.svc/Traccia";
    private const string Parametri = "ParametriGenerali/Leggi";
    private const string Articoli = """{"Dati":[{"Barcode":"800123","Cliente":5,"Codice":"ART1","Descrizione":"Viti"}],"Errore":false}""";
    private const string Errore = """{"Errore":true,"ErroreDescrizione":"Rifiutato","ErroreComando":"CMD"}""";

    private static Avvio AvvioConServer(out WebService server)
    {
        Avvio avvio = new Avvio(preferenze: new Dictionary<string, string> { ["Url"] = "http://127.0.0.1:5080/", ["Societa"] = "1" });
        server = new WebService();
        return avvio;
    }

    private static Task Sul(Avvio avvio, Func<Task> azione) => avvio.Dispositivo.Ui.Invoca(azione);

    /// <summary>
    /// Reads the alert the work opened, answers it and waits for the work.
    /// </summary>
    private static async Task<string> Avviso(Avvio avvio, Task lavoro)
    {
        avvio.Dispositivo.Ui.AttendiQuiete();
        string messaggio = avvio.Dispositivo.AvvisoAperto!.Messaggio!;
        avvio.Dispositivo.Esegui("tap 1");
        await lavoro;
        return messaggio;
    }

    private static string Richiesta(WebService server, string percorso) => server.Richieste.Last(r => r.Percorso == percorso).Corpo.Request;

    [Fact]
    public async Task ActivitiesAreListedAndAScanExecutesOneThenTheListIsFilteredByItsReason()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Parametri, """{"Dati":{"MobileFiltraAttivitaPerCausale":true},"Errore":false}""")
            .Risponde("v1/AttivitaRichiesta", """{"LstAttivita":[{"Tipo":"ENT","Anno":2024,"Filiale":"F1","Numero":7},{"Tipo":"ENT","Anno":2024,"Filiale":"F1","Numero":8}],"LstAttivitaClienti":[{"Codice":5,"RagioneSociale":"Rossi"}],"Errore":false}""")
            .Risponde("ClienteScheda", """{"Cliente":5,"Causale":"CAU","Errore":false}""").Risponde("37235", Articoli);
        SelezioneAttivitaEseguiViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new SelezioneAttivitaEseguiViewModel());
        await vm.Caricamento;

        vm.GestioneShortcuts(Costanti.DOWN);
        Assert.Contains(vm.ListaInfo, r => r.Valore == FormatHelper.FormatOffsetLabel(2024, "F1", 8));
        // The execution page holds a CustomLoader, so opening it throws here.
        await Assert.ThrowsAsync<TargetInvocationException>(() => Sul(avvio, () => vm.BarCodeRilevato("7")));
        Assert.Contains("\"Attivita\":7", Richiesta(server, "ClienteScheda"));

        await vm.Inizializza();
        Assert.Contains("\"Causale\":\"CAU\"", Richiesta(server, "v1/AttivitaRichiesta"));
    }

    [Fact]
    public async Task AnActivityScanNotInTheListAndALoadErrorAreReported()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Parametri, """{"Dati":{},"Errore":false}""").Risponde("v1/AttivitaRichiesta", Errore);
        SelezioneAttivitaEseguiViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new SelezioneAttivitaEseguiViewModel());

        Assert.Equal("Rifiutato En: CMD", await Avviso(avvio, vm.Caricamento));
        Assert.Contains("99", await Avviso(avvio, vm.BarCodeRilevato("99")));
        Assert.DoesNotContain(server.Richieste, r => r.Percorso == "ClienteScheda");
    }

    [Fact]
    public async Task GoodsEntryTurnsScansIntoRowsChangesQuantitiesAndSavesThem()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("37235", Articoli).Risponde("36020", """{"Errore":false}""")
            .Risponde(Traccia, """{"Dati":{"Quantita":2,"Lotto":"L1","Articoli":[{"Codice":"ART1","Descrizione":"Viti"}]},"Errore":false}""");
        EntrataDaBarcodeViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new EntrataDaBarcodeViewModel(7, 5, "ODL"));
        await vm.CaricamentoArticoli;

        await vm.ElaboraBarcode("800123");
        vm.EseguiIncremento.Execute(null);
        vm.GestisciSequenza("2");
        Assert.Equal("2", vm.DatiTabella.Single().Valore);
        Assert.Contains("ART1", Richiesta(server, Traccia));

        await Sul(avvio, () => vm.ApriTastieraCommand.ExecuteAsync(null));
        avvio.Dispositivo.Aggiorna();
        ((SelezioneNumericaViewModel)avvio.Pagina!.BindingContext).Riporta(9);
        Assert.Equal("9", vm.DatiTabella.Single().Valore);

        await Sul(avvio, () => vm.TerminaMemorizzazioneLocazioneCommand.ExecuteAsync(null));
        Assert.Empty(vm.DatiTabella);
        Assert.Contains("\"Codice\":7", Richiesta(server, "36020"));
        Assert.Contains("\"Articolo\":\"ART1\",\"Descrizione\":\"Viti\",\"Lotto\":\"L1\",\"Quantita\":9", Richiesta(server, "36020"));
    }

    [Fact]
    public async Task AGoodsScanWithoutArticleIsRefusedAndARefusedSaveKeepsTheRows()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("37235", Articoli).Risponde("36020", Errore).Risponde(Traccia, """{"Dati":{"Articoli":[]},"Errore":false}""");
        EntrataDaBarcodeViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new EntrataDaBarcodeViewModel());
        await vm.CaricamentoArticoli;

        Assert.Contains("XYZ", await Avviso(avvio, vm.ElaboraBarcode("XYZ")));
        Assert.Empty(vm.DatiTabella);

        server.Risponde(Traccia, """{"Dati":{"Articoli":[{"Codice":"ART1"}]},"Errore":false}""");
        await vm.ElaboraBarcode("800123");
        Assert.Equal("Rifiutato - CMD", await Avviso(avvio, Sul(avvio, () => vm.TerminaMemorizzazioneLocazioneCommand.ExecuteAsync(null))));
        Assert.Single(vm.DatiTabella);
    }

    [Fact]
    public async Task TheContainerStepFollowsWhenTheEntryAsksForItAndGivesTheRowItsContainer()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("37235", Articoli).Risponde("Contenitori/Carica", """{"Dati":{"Codice":"C1","Descrizione":"Cassa"},"Errore":false}""")
            .Risponde(Traccia, """{"Dati":{"ContenitoreInternoGenerico":1,"Articoli":[{"Codice":"ART1"}]},"Errore":false}""");
        EntrataDaBarcodeViewModel entrata = avvio.Dispositivo.Ui.Invoca(() => new EntrataDaBarcodeViewModel());
        await entrata.CaricamentoArticoli;

        await entrata.ElaboraBarcode("800123");
        avvio.Dispositivo.Aggiorna();
        Assert.IsType<ContenitorePage>(avvio.Pagina);
        avvio.Dispositivo.Esegui("scan C1");
        avvio.Dispositivo.Esegui("tap " + Labels.Riporta);

        Assert.Contains("C1", entrata.DatiTabella.Single().Descrizione);
        Assert.Contains("\"Codice\":\"C1\"", Richiesta(server, "Contenitori/Carica"));
        Assert.IsType<LoginPage>(avvio.Pagina);
    }

    [Fact]
    public async Task PutAwayConfirmsAScannedProposedLocationHandsItBackAndCloses()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("36422", """{"Dati":"B-02","Errore":false}""");
        await Sul(avvio, () => Shell.Current.Navigation.PushAsync(new ContentPage()));
        string? scelta = null;
        AllocazioneViewModel vm = new AllocazioneViewModel(new List<Ubicazione> { new("M1", "S1", "A-01"), new("M1", "S2", "B-02") }, "", new List<RigaInfo>())
        {
            SelezioneEseguita = (magazzino, settore, ubicazione) => scelta = $"{magazzino}/{settore}/{ubicazione}"
        };

        vm.Shortcut_arrivato(Costanti.DOWN);
        Assert.Contains("B-02", vm.CIndex);
        await vm.BarCodeRilevato("B-02");

        Assert.Equal("M1/S2/B-02", scelta);
        Assert.Contains("\"Magazzino\":\"M1\",\"Settore\":\"S2\",\"Ubicazione\":\"B-02\"", Richiesta(server, "36422"));
        Assert.Single(avvio.Dispositivo.Ui.Invoca(() => Shell.Current.Navigation.NavigationStack));
    }

    [Fact]
    public async Task PutAwayRefusesALocationNotProposedAndKeepsThePageWhenTheServiceRefuses()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("36422", Errore);
        bool scelta = false;
        AllocazioneViewModel vm = new AllocazioneViewModel(new List<Ubicazione> { new("M1", "S1", "A-01") }, "", new List<RigaInfo>()) { SelezioneEseguita = (m, s, u) => scelta = true };

        await Avviso(avvio, vm.BarCodeRilevato("Z-99"));
        Assert.Empty(server.Richieste);
        Assert.Equal("Rifiutato37279CMD", await Avviso(avvio, vm.BarCodeRilevato("A-01")));
        Assert.False(scelta);
    }

    [Fact]
    public async Task ANewInboundWorkOrderTakesCustomerAndReasonFromTheScannedDocumentAndShowsItsKey()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Traccia, """{"Dati":{"CodicePulito":"DDT7","Documento":{"Anno":2024,"Filiale":"F1","Numero":7}},"Errore":false}""")
            .Risponde("EvasioneOrdini/Ricezione/Numero", """{"Cliente":5,"Causale":"ENT","CausaleDescrizione":"Entrata","Errore":false}""")
            .Risponde("ws_odl_carico_scarico.asmx/OdlCaricoScaricoInserisci", """{"Dati":{"Anno":2024,"Filiale":"F1","Numero":99},"Errore":false}""");
        NuovoOrdineDiLavoroEntrataViewModel vm = new NuovoOrdineDiLavoroEntrataViewModel();

        await vm.BarCodeRilevato("DDT7");
        avvio.Dispositivo.Ui.Invoca(() => vm.GestisciSequenza("1"));
        avvio.Dispositivo.Aggiorna();
        ((SelezioneAlfaNumericaViewModel)avvio.Pagina!.BindingContext).Riporta("RIF9");
        string chiave = await Avviso(avvio, Sul(avvio, async () => vm.GestisciSequenza(Costanti.ENTERS)));

        Assert.Contains(FormatHelper.FormatOffsetLabel(2024, "F1", 99), chiave);
        Assert.Contains("\"Anno\":2024,\"Filiale\":\"F1\",\"Numero\":7", Richiesta(server, "EvasioneOrdini/Ricezione/Numero"));
        Assert.Contains("\"Causale\":\"ENT\",\"Descrizione\":\"Entrata\",\"Riferimento\":\"RIF9\",\"Cliente\":5,\"ProvenienzaTipo\":\"\"", Richiesta(server, "ws_odl_carico_scarico.asmx/OdlCaricoScaricoInserisci"));
    }

    [Fact]
    public async Task ANewOrderScanThatIsNoDocumentIsRefusedAndAnInsertErrorIsShown()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Traccia, """{"Dati":{},"Errore":false}""").Risponde("ws_odl_carico_scarico.asmx/OdlCaricoScaricoInserisci", Errore);
        NuovoOrdineDiLavoroEntrataViewModel vm = new NuovoOrdineDiLavoroEntrataViewModel();

        Assert.Contains("XYZ", await Avviso(avvio, vm.BarCodeRilevato("XYZ")));
        Assert.DoesNotContain(server.Richieste, r => r.Percorso == "EvasioneOrdini/Ricezione/Numero");
        Assert.Equal("Rifiutato\r\nComando:\r\nCMD", await Avviso(avvio, Sul(avvio, async () => vm.GestisciSequenza(Costanti.ENTERS))));
    }

    [Fact]
    public async Task BarcodeInformationShowsArticleLotLocationContainerAndStock()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Traccia, """{"Dati":{"Lotto":"L1","Magazzino":"M1","Settore":"S1","Ubicazione":"A-01","ContenitoreEsterno":"PAL9","Quantita":12,"Articoli":[{"Codice":"ART1","Descrizione":"Viti"}]},"Errore":false}""");
        InformazioniViewModel vm = new InformazioniViewModel();

        string informazioni = await Avviso(avvio, vm.OnScann("800123"));

        Assert.All(new[] { "ART1", "L1", "A-01", "PAL9", "12" }, testo => Assert.Contains(testo, informazioni));
        Assert.Contains("\"Barcode\":[\"8\",\"0\",\"0\",\"1\",\"2\",\"3\"]", Richiesta(server, Traccia));

        server.Risponde(Traccia, Errore);
        vm.Barcode = "999";
        Assert.Equal("Rifiutato.\n\rCMD", await Avviso(avvio, Sul(avvio, () => vm.RiportaCommand.ExecuteAsync(null))));
    }

    [Fact]
    public async Task ContainersReadByScanAreListedAndRemovedOneOrAll()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Parametri, """{"Dati":{},"Errore":false}""").Risponde("Contenitori/Carica", """{"Dati":{"Codice":"C1","Descrizione":"Cassa"},"Errore":false}""");
        EseguiInserimentoContenitoriViewModel elenco = new EseguiInserimentoContenitoriViewModel(2024, "F1", 7);
        await elenco.Caricamento;
        await Sul(avvio, () => Shell.Current.Navigation.PushAsync(new ContentPage()));
        EseguiInserimentoContenitoriMerciContenitoriViewModel lettura = new EseguiInserimentoContenitoriMerciContenitoriViewModel { Riporta = elenco.RiportaContenitori };

        await lettura.ExecuteScanBarcode("C1");
        await lettura.ExecuteScanBarcode("C1");
        await Sul(avvio, () => lettura.EndCommand.ExecuteAsync(null));
        Assert.Equal(2, elenco.ContenitoriInseriti.Count);

        elenco.RimuoviArticoloNick.Execute(null);
        Assert.Single(elenco.ContenitoriInseriti);
        await Avviso(avvio, Sul(avvio, () => ((IAsyncRelayCommand)elenco.CancellaTuttiIContenitori).ExecuteAsync(null)));
        Assert.Empty(elenco.ContenitoriInseriti);
    }

    [Fact]
    public async Task WeightVolumePalletPlacesAndPackagesAreSavedOnceTheRequiredFieldsAreFilled()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("OperazioneInventario/TestCategoriaPallet", """{"Dati":3,"Errore":false}""").Risponde("38270", """{"Errore":false}""");
        ParametriGeneraliLoader.MobileParameters parametri = new() { CampiContenitoriRduPesoLordo = "Peso lordo", CampiContenitoriRduPesoLordoObbligatorio = true, CampiContenitoriRduColli = "Colli" };
        EseguiInserimentoContenitoriPesoVolumeViewModel vm = new EseguiInserimentoContenitoriPesoVolumeViewModel(2024, "F1", 7, new List<Contenitore> { new() { Codice = "C1" } }, parametri);
        await vm.Caricamento;
        Assert.True(vm.VisibilePeso && vm.VisibileColli && !vm.VisibileVolume);
        await Sul(avvio, () => Shell.Current.Navigation.PushAsync(new EseguiInserimentoContenitoriPesoVolumePage(vm)));
        avvio.Dispositivo.Esegui("show");

        avvio.Dispositivo.Esegui("tap " + Labels.Conferma);
        Assert.Equal("Peso lordo", avvio.Dispositivo.AvvisoAperto!.Messaggio);
        avvio.Dispositivo.Esegui("tap 1");
        Assert.DoesNotContain(server.Richieste, r => r.Percorso == "38270");
        avvio.Dispositivo.Esegui("type 1 12.5");
        avvio.Dispositivo.Esegui("tap " + Labels.Conferma);

        Assert.IsType<LoginPage>(avvio.Pagina);
        Assert.Contains("\"Anno\":2024,\"Filiale\":\"F1\",\"Numero\":7,\"Colli\":1,\"Peso\":12.5,\"Volume\":0.0,\"PostiPallet\":3,\"Contenitori\":[{\"Codice\":\"C1\"", Richiesta(server, "38270"));
    }

    [Fact]
    public async Task PackageLabelsOfTheScannedDocumentsArePrintedWithTheChosenReport()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Traccia, """{"Dati":{"Documento":{"Anno":2024,"Filiale":"F1","Numero":55}},"Errore":false}""")
            .Risponde("Documenti/DocumentoTrasporto/InfoTestata", """{"Dati":[{"Anno":2024,"Filiale":"F1","Numero":55,"ClienteCodice":5,"CausaleCodice":"VEN","NumeroSegnacolli":3}],"Errore":false}""")
            .Risponde("Vettore", """{"Dati":{"VettoreMagazzino":4,"VettoreRitiriConsegne":6},"Errore":false}""").Risponde("37427", """{"Errore":false}""").Risponde("StampaEtVettore", """{"Report":"12","Errore":false}""").Risponde("36604", """{"Errore":false}""");
        Globale.Reports = new List<Report> { new Report { Codice = 11, PersonalizzatoNome = "A4" }, new Report { Codice = 12, PersonalizzatoNome = "Segnacollo" } };
        Globale.OperatoreStampante = "PRN1";
        SegnacolliSelezioneViewModel selezione = new SegnacolliSelezioneViewModel();

        await selezione.ReadBarcodeAsync("DDT55");
        // SegnacolliStampaPage holds a CustomLoader, so opening it throws here.
        await Assert.ThrowsAsync<TargetInvocationException>(() => Sul(avvio, () => selezione.ConfermaCommand.ExecuteAsync(null)));
        Assert.Contains("\"NumeroSegnacolli\":3,\"VettoreMagazzino\":4,\"VettoreRitiriConsegne\":6,\"Selezionato\":true", Richiesta(server, "37427"));
        Assert.Contains("\"Anno\":2024,\"Filiale\":\"F1\",\"Numero\":55", Richiesta(server, "Vettore"));

        SegnacolliStampaViewModel stampa = new SegnacolliStampaViewModel(new List<ExitService.ExitDocument> { new() { Anno = 2024, Filiale = "F1", Numero = 55, Cliente = 5, Causale = "VEN" } });
        await Sul(avvio, () => stampa.Pulsante1Command.ExecuteAsync(null));
        avvio.Dispositivo.Aggiorna();
        SelezioneReportViewModel report = (SelezioneReportViewModel)avvio.Pagina!.BindingContext;
        Assert.Equal("12", report.ReportSelezionato.Codice);
        report.NumeroCopie = 2;
        await Sul(avvio, () => report.BtnRiporta_ClickCommand.ExecuteAsync(null));
        await Sul(avvio, () => stampa.Pulsante9Command.ExecuteAsync(null));

        Assert.Equal(2, server.Richieste.Count(r => r.Percorso == "36604"));
        Assert.Contains("\"Stampante\":\"PRN1\",\"Report\":12,\"Codice\":55", Richiesta(server, "36604"));
        Assert.Contains("\"Cliente\":5,\"Causale\":\"VEN\"", Richiesta(server, "StampaEtVettore"));
    }

    [Fact]
    public async Task PrintingWithoutAChosenReportIsRefused()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        SegnacolliStampaViewModel stampa = new SegnacolliStampaViewModel(new List<ExitService.ExitDocument> { new() { Numero = 55 } });

        Assert.Equal(Labels.Report, await Avviso(avvio, Sul(avvio, () => stampa.Pulsante9Command.ExecuteAsync(null))));
        Assert.Empty(server.Richieste);
    }
}
