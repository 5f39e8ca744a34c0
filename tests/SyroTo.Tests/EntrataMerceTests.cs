using CyreNia.Magazzino.Mobile.Library.Base.Structs;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using SyroTo.Classi;
using SyroTo.View.Comuni;
using SyroTo.View.CrossDocking.VerificaEntrataMerce;
using SyroTo.ViewModel.Comuni;
using SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci;

namespace SyroTo.Tests;

/// <summary>
/// Cross-docking goods entry: the work-order documents, the check of a document, its goods and
/// references, a new work order from scanned documents, the check of an order with no lines.
/// </summary>
public class EntrataMerceTests
{
    private const string Documenti = """{"Dati":[{"OdlDettagliDefiniti":true,"OdlAnno":2024,"OdlFiliale":"F1","OdlNumero":7,"OdlNumeroRiga":1,"OdlDescrizione":"Arrivo Rossi","Vettore":"Rossi","Elemento":{"Anno":2024,"Filiale":"F1","Numero":100}},{"OdlDettagliDefiniti":false,"OdlAnno":2024,"OdlFiliale":"F1","OdlNumero":8,"OdlDescrizione":"Arrivo Bianchi","Vettore":"Bianchi","Elemento":{"Anno":2024,"Filiale":"F1","Numero":200}}],"Errore":false}""";
    private const string Decodifica = "CrossDocking/DecodificaBarcode";
    private const string Previsti = "wm/scaricomateriale/aggiungiscaricomateriale";
    private const string OdlDati = """{"Dati":{"Codice":41,"OdlDati":[]},"Errore":false}""";

    private static Avvio AvvioConServer(out WebService server)
    {
        Avvio avvio = new Avvio(preferenze: new Dictionary<string, string> { ["Url"] = "http://127.0.0.1:5080/", ["Societa"] = "1" });
        server = new WebService();
        Globale.SuonoEsatto = Globale.SuonoErrato = false;
        return avvio;
    }

    private static Task Sul(Avvio avvio, Func<Task> azione) => avvio.Dispositivo.Ui.Invoca(azione);

    /// <summary>Runs the call on the UI thread, reads the alert it opens and answers it with the given button.</summary>
    private static async Task<string?> Avviso(Avvio avvio, Func<Task> azione, int pulsante = 1)
    {
        Task chiamata = Sul(avvio, azione);
        avvio.Dispositivo.Ui.AttendiQuiete();
        string? testo = avvio.Dispositivo.AvvisoAperto?.Messaggio ?? avvio.Dispositivo.AvvisoAperto?.Titolo;
        avvio.Dispositivo.Esegui($"tap {pulsante}");
        await chiamata;
        return testo;
    }

    private static string Richiesta(WebService server, string percorso) => server.Richieste.Last(r => r.Percorso == percorso).Corpo.Request;

    private static OrdineDiLavoroDocumento Documento(bool righe) => new OrdineDiLavoroDocumento { OdlDettagliDefiniti = righe, OdlAnno = 2024, OdlFiliale = "F1", OdlNumero = 7, OdlNumeroRiga = 1, OdlDescrizione = "Arrivo Rossi", Segnacolli = new List<Barcode> { new Barcode(0, "", "COLLO1", 2024, "", 501) } };

    [Fact]
    public async Task TheDocumentsAreBrowsedFilteredAndOpenedByTapOrScanAccordingToTheirLines()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("40455", Documenti).Risponde(Decodifica, """{"Dati":{"DocumentoAnno":2024,"DocumentoFiliale":"F1","DocumentoNumero":200},"Errore":false}""").Risponde(Previsti, """{"Errore":false}""");
        SceltaOrdineDiLavoroDocumentiViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new SceltaOrdineDiLavoroDocumentiViewModel());
        await vm.Caricamento;

        await Sul(avvio, () => vm.ControlloShortcutTastiera(Costanti.DOWN));
        Assert.Equal("Bianchi", vm.ListaDocumenti.Last().Valore);
        await Sul(avvio, () => vm.InputCommand.ExecuteAsync(null));
        Assert.Contains(nameof(SceltaOrdineDiLavoroDocumentiFiltriPage), avvio.Dispositivo.Esegui("show"));
        avvio.Dispositivo.Esegui("type 1 ross");
        Assert.Equal("Rossi", vm.ListaDocumenti.Last().Valore);
        avvio.Dispositivo.Esegui("back");
        vm.InputLungoCommand.Execute(null);

        Exception aperta = await Assert.ThrowsAnyAsync<Exception>(() => vm.ControlloBarCodeScansionato("DDT200"));
        Assert.Contains(nameof(EseguiEntrataNonDefinitaPage), aperta.ToString());
        Assert.Contains("\"OdlNumero\":8", Richiesta(server, Previsti));

        Task scelta = Sul(avvio, () => vm.SelezioneCommand.ExecuteAsync(null));
        avvio.Dispositivo.Ui.AttendiQuiete();
        Assert.Equal(2, avvio.Dispositivo.AvvisoAperto!.Pulsanti.Count - 1);
        avvio.Dispositivo.Esegui("tap 1");
        aperta = await Assert.ThrowsAnyAsync<Exception>(() => scelta);
        Assert.Contains(nameof(EseguiEntrataDocumentoPage), aperta.ToString());
        Assert.Contains("\"OdlNumero\":7", Richiesta(server, "57606"));
    }

    [Fact]
    public async Task AFailedLoadShowsTheReplyAndAnUnknownDocumentScanIsRefused()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("40455", """{"Errore":true,"ErroreDescrizione":"Magazzino chiuso","ErroreComando":"ODL"}""").Risponde(Decodifica, """{"Dati":{"DocumentoAnno":2024,"DocumentoFiliale":"F1","DocumentoNumero":999},"Errore":false}""");
        SceltaOrdineDiLavoroDocumentiViewModel vm = null!;

        Assert.Equal("Magazzino chiuso40758ODL", await Avviso(avvio, () => (vm = new SceltaOrdineDiLavoroDocumentiViewModel()).Caricamento));
        Assert.Empty(vm.ListaDocumenti);
        Assert.False(vm.IsInputAbilitato);

        server.Risponde("40455", Documenti);
        await Sul(avvio, () => vm.AggiornaCommand.ExecuteAsync(null));
        Assert.Contains("DDT999", await Avviso(avvio, () => vm.ControlloBarCodeScansionato("DDT999")));
        Assert.DoesNotContain(server.Richieste, r => r.Percorso == "57606" || r.Percorso == Previsti);
    }

    private static EseguiEntrataDocumentoViewModel Verifica(Avvio avvio, WebService server, string settore = "S1")
    {
        server.Risponde("57606", $$"""{"Dati":{"Ubicazione":"U1","Settore":"{{settore}}","PrimaMerceCodice":"M1"},"Errore":false}""").Risponde("58632", OdlDati).Risponde("40301", """{"Dati":[],"Errore":false}""");
        EseguiEntrataDocumentoViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new EseguiEntrataDocumentoViewModel(Documento(true)));
        vm.Caricamento.Wait();
        return vm;
    }

    [Fact]
    public async Task TheReadingsOfADocumentGetTheirQuantityAndAnomalyAndAreSavedAsUdms()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        Globale.Codifiche = new List<TipoCodiceDescrizione> { new TipoCodiceDescrizione { Tipo = "Anomalie", Codice = "AN1", Descrizione = "Collo danneggiato" } };
        EseguiEntrataDocumentoViewModel vm = Verifica(avvio, server);
        await vm.BarCodeRilevato("COLLO1");
        await vm.BarCodeRilevato("ESTERNO9");

        await Sul(avvio, () => vm.GestisciSequenza(Costanti.ENTERS));
        avvio.Dispositivo.Aggiorna();
        ((SelezioneNumericaViewModel)Assert.IsType<SelezioneNumericaPage>(avvio.Pagina).BindingContext).Riporta(2);
        await Sul(avvio, () => vm.GestisciSequenza(Costanti.DOWN));
        Assert.Equal("Selezione_Anomalia", await Avviso(avvio, () => vm.GestisciSequenza(Costanti.ENTERS), 2));
        await Sul(avvio, () => vm.GestisciSequenza("3"));

        string udm = Richiesta(server, "40301");
        Assert.Contains("\"OdlDatiCodice\":41", udm);
        Assert.Contains("\"CodiceEsterno\":\"COLLO1\",\"UdmAnno\":2024,\"Sorgente\":\"\",\"UdmNumero\":501", udm);
        Assert.Contains("\"CodiceEsterno\":\"ESTERNO9\"", udm);
        Assert.Contains("\"Ubicazione\":\"U1\",\"Settore\":\"S1\",\"Anomalia\":\"AN1\",\"Deposito\":null,\"QuantitaUdm\":2", udm);
        Assert.Equal(2, server.Richieste.Count(r => r.Percorso == "58632"));
        await Sul(avvio, () => vm.GestisciSequenza("3"));
        Assert.Contains("\"Merci\":[{\"Codice\":\"M1\"", Richiesta(server, "40301"));
        Assert.Contains(nameof(EseguiEntrataDocumentoRiferimentiPage), (await Assert.ThrowsAnyAsync<Exception>(() => Sul(avvio, () => vm.GestisciSequenza("1")))).ToString());
        Assert.Contains(nameof(EseguiEntrataDocumentoMerciPage), (await Assert.ThrowsAnyAsync<Exception>(() => Sul(avvio, () => vm.GestisciSequenza("2")))).ToString());
    }

    [Fact]
    public async Task ClosingWithTheLineSectorEndsTheCheckAndWithoutOneTheChosenSectorIsSaved()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataDocumentoViewModel vm = Verifica(avvio, server);
        bool chiusa = false;
        vm.Chiusura = () => chiusa = true;
        await Sul(avvio, () => Shell.Current.Navigation.PushAsync(new ContentPage()));
        for (int i = 0; i < 5; i++)
            await Sul(avvio, () => vm.GestisciSequenza(Costanti.DOWN));
        await Sul(avvio, () => vm.GestisciSequenza(Costanti.ENTERS));
        Assert.True(chiusa);
        Assert.IsNotType<ContentPage>(avvio.Pagina, exactMatch: true);

        Globale.Settori = new List<Settore> { new Settore { Codice = "S2", Descrizione = "Banchina", Servizio = "46938" }, new Settore { Codice = "S3", Servizio = "MAG" } };
        vm = Verifica(avvio, server, "");
        await vm.BarCodeRilevato("COLLO1");
        await Sul(avvio, () => vm.GestisciSequenza(Costanti.UP));
        await Sul(avvio, () => vm.GestisciSequenza(Costanti.UP));
        Assert.Equal("Selezione_Settore", await Avviso(avvio, () => vm.GestisciSequenza(Costanti.ENTERS)));
        Assert.Contains("\"Settore\":\"S2\"", Richiesta(server, "40301"));
    }

    [Fact]
    public async Task ARepeatedReadingIsRefusedAndErrorRepliesKeepTheReadingsAndThePage()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataDocumentoViewModel vm = Verifica(avvio, server);
        await vm.BarCodeRilevato("COLLO1");
        Assert.Equal("Barcode: COLLO1 ?", await Avviso(avvio, () => vm.BarCodeRilevato("COLLO1")));

        Assert.Equal("Eliminare_Tutte_Letture_Effettuate", await Avviso(avvio, () => vm.GestisciSequenza("{TASTO_CANCELLA}"), 2));
        server.Risponde("59077", """{"Errore":true,"ErroreDescrizione":"Odl chiuso","ErroreComando":"CHK"}""");
        Assert.Equal("Eliminare_Tutte_Letture_Effettuate", await Avviso(avvio, () => vm.GestisciSequenza("{TASTO_CANCELLA}")));
        Assert.Single(server.Richieste, r => r.Percorso == "59077");

        server.Risponde("40301", """{"Errore":true,"ErroreDescrizione":"Udm non create","ErroreComando":"INS"}""");
        Assert.Equal("Udm non create40589INS", await Avviso(avvio, () => vm.GestisciSequenza("3")));
        Assert.Contains("COLLO1", Richiesta(server, "40301"));
        Assert.Equal(1, server.Richieste.Count(r => r.Percorso == "58632"));

        ContentPage documento = new ContentPage();
        await Sul(avvio, () => Shell.Current.Navigation.PushAsync(documento));
        avvio.Dispositivo.Aggiorna();
        await Sul(avvio, () => vm.GestisciSequenza(Costanti.UP));
        Assert.Equal("Udm non create40589INS", await Avviso(avvio, () => vm.GestisciSequenza(Costanti.ENTERS)));
        server.Risponde("59077", """{"Errore":false}""");
        Assert.Equal("Eliminare_Tutte_Letture_Effettuate", await Avviso(avvio, () => vm.GestisciSequenza("{TASTO_CANCELLA}")));
        Assert.Same(documento, avvio.Pagina);
    }

    private static Task Riporta(Avvio avvio, Func<Task> riporta) => Sul(avvio, async () =>
    {
        await Shell.Current.Navigation.PushAsync(new ContentPage());
        await riporta();
    });

    [Fact]
    public async Task TheGoodsThenTheirPackagingAndPalletsAreEditedAndHandedBack()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        List<Merce> riportate = null!;
        EseguiEntrataDocumentoMerciViewModel merci = new EseguiEntrataDocumentoMerciViewModel("Arrivo Rossi", Documento(true), new List<Merce> { new Merce { Codice = "M1" } }, false, false, false, false, false, false, false, false, false) { Riporta = m => riportate = m };
        await merci.Scansiona("M2");
        await merci.Scansiona("M3");
        merci.EliminaCommand.Execute(null);
        Exception aperta = await Assert.ThrowsAnyAsync<Exception>(() => Sul(avvio, () => merci.GestisciSequenza("1")));
        Assert.Contains(nameof(EseguiEntrataDocumentoMerciImballiPage), aperta.ToString());
        await Riporta(avvio, () => merci.RiportaCommand.ExecuteAsync(null));
        Assert.Equal(new[] { "M1", "M2" }, riportate.Select(m => m.Codice));

        EseguiEntrataDocumentoMerciImballiViewModel imballi = new EseguiEntrataDocumentoMerciImballiViewModel("Arrivo Rossi", new List<Merce>(riportate)) { Riporta = m => riportate = m };
        await imballi.TrovaMerceBarcode("M2");
        await imballi.TrovaMerceBarcode("CARTONE");
        aperta = await Assert.ThrowsAnyAsync<Exception>(() => Sul(avvio, () => imballi.GestisciShortcut("1")));
        Assert.Contains(nameof(EseguiEntrataDocumentoMerciPalettePage), aperta.ToString());
        await Riporta(avvio, () => imballi.GestisciShortcut(Costanti.ENTERS));

        EseguiEntrataDocumentoMerciPaletteViewModel palette = new EseguiEntrataDocumentoMerciPaletteViewModel("Arrivo Rossi", new List<Merce>(riportate)) { Riporta = m => riportate = m };
        await palette.ScanEventBarcode("EPAL");
        palette.AttesaCommand.Execute(null);
        await palette.ScanEventBarcode("IND");
        palette.EliminaCommand.Execute(null);
        await Riporta(avvio, () => palette.RiportaCommand.ExecuteAsync(null));
        Assert.Equal(new[] { ("M1", "", "EPAL"), ("M2", "CARTONE", "") }, riportate.Select(m => (m.Codice, m.ImballoCodice ?? "", m.PaletteCodice)));
    }

    [Fact]
    public async Task TheDocumentReferencesAreScannedRemovedAndHandedBack()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        List<Riferimenti> riportati = null!;
        EseguiEntrataDocumentoRiferimentiViewModel vm = new EseguiEntrataDocumentoRiferimentiViewModel("Arrivo Rossi", new List<Riferimenti> { new Riferimenti { Riferimento = "ORD-1" } }) { Riporta = r => riportati = r };

        vm.CercoOggetto("ORD-2");
        vm.CercoOggetto("ORD-3");
        await vm.GestisciSequenza(Costanti.UP);
        await vm.GestisciSequenza("{TASTO_CANCELLA}");
        await Riporta(avvio, () => vm.GestisciSequenza(Costanti.ENTERS));

        Assert.Equal(new[] { "ORD-1", "ORD-3" }, riportati.Select(r => r.Riferimento));
    }

    private const string Destinazione = "EvasioneOrdini/TrasferimentoCliente/Numero";
    private const string Inserimento = "ws_odl_carico_scarico.asmx/OdlCaricoScaricoInserisci";

    private static string DocumentoLetto(int numero) => $$"""{"Dati":{"DocumentoAnno":2024,"DocumentoFiliale":"F1","DocumentoNumero":{{numero}}},"Errore":false}""";

    [Fact]
    public async Task TheScannedDocumentsOpenANewWorkOrderForTheFirstRecipient()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Destinazione, """{"Destinatario":55,"Destinazione":3,"Errore":false}""").Risponde("38994", """{"Dati":{"CausaleEntrata":"ENT"},"Errore":false}""").Risponde(Inserimento, """{"Dati":{"Anno":2024,"Filiale":"F1","Numero":9},"Errore":false}""");
        SceltaOrdineDiLavoroDocumentiNuovoViewModel vm = new SceltaOrdineDiLavoroDocumentiNuovoViewModel();
        foreach (int numero in new[] { 100, 200, 300 })
        {
            server.Risponde(Decodifica, DocumentoLetto(numero));
            await vm.ManageScann($"DDT{numero}");
        }
        await Sul(avvio, () => vm.GestisciSequenza("{TASTO_CANCELLA}"));
        Assert.Equal(2, vm.Documenti.Count);
        Assert.True(vm.ActionButtonVisible);

        Exception aperta = await Assert.ThrowsAnyAsync<Exception>(() => Sul(avvio, () => vm.ActionCommand.ExecuteAsync(null)));

        Assert.Contains(nameof(EseguiEntrataNonDefinitaPage), aperta.ToString());
        Assert.Contains("\"Causale\":\"ENT\"", Richiesta(server, Inserimento));
        Assert.Contains("\"Cliente\":55,\"ProvenienzaTipo\":\"\",\"ProvenienzaAnno\":2024,\"ProvenienzaFiliale\":\"F1\",\"ProvenienzaNumero\":100", Richiesta(server, Inserimento));
        Assert.Contains("\"OdlNumero\":9", Richiesta(server, Previsti));
    }

    [Fact]
    public async Task ACodeThatIsNoNewDocumentIsRefusedAndARefusedInsertIsShown()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Destinazione, """{"Destinatario":55,"Errore":false}""").Risponde("38994", """{"Dati":{"CausaleEntrata":"ENT"},"Errore":false}""").Risponde(Inserimento, """{"Errore":true,"ErroreDescrizione":"Causale chiusa","ErroreComando":"INS"}""");
        SceltaOrdineDiLavoroDocumentiNuovoViewModel vm = new SceltaOrdineDiLavoroDocumentiNuovoViewModel();
        server.Risponde(Decodifica, DocumentoLetto(0));
        Assert.Contains("UDM1", await Avviso(avvio, () => vm.ManageScann("UDM1")));
        server.Risponde(Decodifica, DocumentoLetto(100));
        await vm.ManageScann("DDT100");
        Assert.Contains("DDT100", await Avviso(avvio, () => vm.ManageScann("DDT100")));
        Assert.Single(vm.Documenti);

        Assert.Equal("Causale chiusa\r\nComando:\r\nINS", await Avviso(avvio, () => vm.GestisciSequenza(Costanti.ENTERS)));
        Assert.DoesNotContain(server.Richieste, r => r.Percorso == Previsti);
    }

    private const string NuovaRiga = "wm/scaricomateriale/addnumerorigascaricomateriale";
    private const string Ricevimento = "wm/scaricomateriale/verificaentratamerci";

    private static EseguiEntrataNonDefinitaViewModel VerificaPerEan(Avvio avvio, WebService server)
    {
        server.Risponde(Previsti, """{"TipoUdm":"PAL","Dati":{"8001":{"Elemento":{"Tipo":"ART","Anno":2024,"Filiale":"F1","Numero":11},"BarcodeTotali":2},"8002":{"Elemento":{"Tipo":"ART","Anno":2024,"Filiale":"F1","Numero":12},"BarcodeTotali":1}},"Errore":false}""")
            .Risponde(NuovaRiga, """{"Dati":3,"Errore":false}""").Risponde(Ricevimento, """{"Errore":false}""").Risponde("58632", OdlDati);
        EseguiEntrataNonDefinitaViewModel vm = new EseguiEntrataNonDefinitaViewModel(Documento(false));
        vm.Caricamento.Wait();
        return vm;
    }

    [Fact]
    public async Task TheEansOfAnOrderWithNoLinesBecomeArticlesWithTheirLineAndAreReceived()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataNonDefinitaViewModel vm = VerificaPerEan(avvio, server);
        foreach (string ean in new[] { "8001", "8002", "8001" })
            await vm.InserisciArticoliDaEan(ean);
        Assert.Equal(2, vm.ListaArticoli.Count);
        Assert.Equal(2, server.Richieste.Count(r => r.Percorso == NuovaRiga));
        Assert.Contains("\"Destinazione\":{\"Tipo\":\"ART\",\"Anno\":2024,\"Filiale\":\"F1\",\"Numero\":12", Richiesta(server, NuovaRiga));

        await Sul(avvio, async () =>
        {
            await Shell.Current.Navigation.PushAsync(new ContentPage());
            await vm.GestisciSequenza(Costanti.ENTERS);
        });

        string ricevuti = Richiesta(server, Ricevimento);
        Assert.Contains("\"OdlNumero\":7,\"OdlDatiCodice\":41", ricevuti);
        Assert.Contains("{\"Ele\":{\"Tipo\":\"ART\",\"Anno\":2024,\"Filiale\":\"F1\",\"Numero\":11,\"NumeroRiga\":3},\"Barcode\":[\"8001\",\"8001\"]", ricevuti);
        Assert.Contains("\"Tipo\":\"PAL\",\"CodiceEsterno\":\"8002\"", ricevuti);
        Assert.IsNotType<ContentPage>(avvio.Pagina, exactMatch: true);
    }

    [Fact]
    public async Task AnUnexpectedEanIsRefusedAndTheLineAndReceiptErrorsAreShown()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        EseguiEntrataNonDefinitaViewModel vm = VerificaPerEan(avvio, server);
        Assert.Equal("Barcode: 9999 ?", await Avviso(avvio, () => vm.InserisciArticoliDaEan("9999")));

        server.Risponde(NuovaRiga, """{"Errore":true,"ErroreDescrizione":"Odl chiuso","ErroreComando":"RIGA"}""");
        Assert.Equal("Odl chiuso - RIGA", await Avviso(avvio, () => vm.InserisciArticoliDaEan("8001")));
        Assert.Empty(vm.ListaArticoli ?? new());
        Assert.False(vm.IsMemorizzaAbilitato);

        server.Risponde(NuovaRiga, """{"Dati":3,"Errore":false}""").Risponde(Ricevimento, """{"Errore":true,"ErroreDescrizione":"Non ricevibile","ErroreComando":"RIC"}""");
        await vm.InserisciArticoliDaEan("8001");
        Assert.Equal("Non ricevibile - RIC", await Avviso(avvio, () => vm.MemorizzaCommand.ExecuteAsync(null)));
        Assert.Single(vm.ListaArticoli);
    }
}
