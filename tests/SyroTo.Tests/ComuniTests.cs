using CommunityToolkit.Mvvm.Input;
using Plugin.Maui.Audio;
using SyroTo.Classi;
using SyroTo.Classi.Structs;
using SyroTo.View.Base;
using SyroTo.View.Base.Utility;
using SyroTo.View.Comuni;
using SyroTo.ViewModel.Base.Utility;
using SyroTo.ViewModel.Comuni;
using Terminale;
using Report = CyreNia.Magazzino.Mobile.Library.Base.Structs.Report;

namespace SyroTo.Tests;

/// <summary>
/// The utility pages (barcodes to support, printer) and the shared input pages (barcode by hand,
/// number, date, text, report and copies, photos), driven as their pages and callers drive them.
/// </summary>
public class ComuniTests
{
    private const string Flexlog = "_Worker_/ws/ws_flexlog";
    private const string Traccia = "Magazzino/Movimenti/Service1.svc/Traccia";

    private static Avvio AvvioConServer(out WebService server)
    {
        Avvio avvio = new Avvio(preferenze: new Dictionary<string, string> { ["Url"] = "http://127.0.0.1:5080/", ["Societa"] = "1" });
        server = new WebService();
        Globale.SuonoEsatto = Globale.SuonoErrato = true;
        return avvio;
    }

    private static Task Sul(Avvio avvio, Func<Task> azione) => avvio.Dispositivo.Ui.Invoca(azione);

    private static void Apri(Avvio avvio, Func<Page> pagina)
    {
        avvio.Dispositivo.Ui.Invoca(() => Shell.Current.Navigation.PushAsync(pagina())).Wait();
        avvio.Dispositivo.Esegui("show");
    }

    /// <summary>Runs the command on the UI thread, answers the alert it opens and returns its text.</summary>
    private static string Avviso(Avvio avvio, Func<Task> azione)
    {
        Task esecuzione = Sul(avvio, azione);
        avvio.Dispositivo.Ui.AttendiQuiete();
        string messaggio = avvio.Dispositivo.AvvisoAperto!.Messaggio!;
        avvio.Dispositivo.Esegui("tap 1");
        esecuzione.Wait();
        return messaggio;
    }

    [Fact]
    public async Task ScannedBarcodesAreNumberedAndSentToSupportWithTheOperator()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Flexlog, """{"Errore":false}""");
        Globale.Utente = "mario";
        InvioBarcodeAssistenzaViewModel vm = new InvioBarcodeAssistenzaViewModel();
        int suoni = AudioManager.Played;

        await vm.AggiungiBarcode("OLD1");
        Avviso(avvio, () => vm.SvuotaListaCommand.ExecuteAsync(null));
        await vm.AggiungiBarcode("0101\u001d10L1");
        await vm.AggiungiBarcode("ABC");
        Assert.Equal(new[] { (1, "0101<29>10L1"), (2, "ABC") }, vm.ListaBarcodes.Select(b => (b.NumeroBarcode, b.BarCodeAddInString)));
        await Sul(avvio, () => vm.InviaCommand.ExecuteAsync(null));

        Assert.Equal(suoni + 3, AudioManager.Played);
        Assert.Empty(vm.ListaBarcodes);
        Assert.Equal("""{"Societa":1,"Utente":"mario","Testo":"1 0101<29>10L1\n2 ABC"}""", server.Richieste.Single(r => r.Percorso == Flexlog).Corpo.Request);
    }

    [Fact]
    public async Task AnEmptyListIsNotSentAndAFailedSendShowsTheReplyAndKeepsTheList()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Flexlog, """{"Errore":true,"ErroreDescrizione":"Log pieno","ErroreComando":"LOG"}""");
        InvioBarcodeAssistenzaViewModel vm = new InvioBarcodeAssistenzaViewModel();

        await Sul(avvio, () => vm.InviaCommand.ExecuteAsync(null));
        Assert.Empty(server.Richieste);

        await vm.AggiungiBarcode("ABC");
        Assert.Equal("Log pieno - Comando LOG", Avviso(avvio, () => vm.InviaCommand.ExecuteAsync(null)));
        Assert.Single(vm.ListaBarcodes);
    }

    [Fact]
    public async Task AScannedPrinterBecomesTheOperatorsPrinter()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Traccia, """{"Dati":{"Stampante":"PRN7"},"Errore":false}""");
        Globale.OperatoreStampante = "PRN1";
        await Sul(avvio, () => Shell.Current.GoToAsync(nameof(AssociaStampantePage)));
        avvio.Dispositivo.Aggiorna();
        AssociaStampanteViewModel vm = (AssociaStampanteViewModel)avvio.Pagina!.BindingContext;

        avvio.Dispositivo.Esegui("scan P7");

        Assert.Equal(("PRN7", "PRN7"), (Globale.OperatoreStampante, vm.StampanteSelezionata.Codice));
        Assert.Equal(new[] { "PRN1", "PRN7" }, vm.ListaStampanti.Select(s => s.Codice));
        Assert.Contains("\"Barcode\":[\"P\",\"7\"]", server.Richieste.Single().Corpo.Request);
        avvio.Dispositivo.Esegui("tap " + Labels.Conferma);
        Assert.IsType<LoginPage>(avvio.Pagina);
    }

    [Fact]
    public void ARefusedLookupAndACodeThatNamesNoPrinterAreRefusedWithASound()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde(Traccia, """{"Errore":true,"ErroreDescrizione":"Rifiutato","ErroreComando":"CMD"}""");
        Globale.OperatoreStampante = "PRN1";
        AssociaStampanteViewModel vm = new AssociaStampanteViewModel();
        int suoni = AudioManager.Played;

        Assert.Contains("Rifiutato", Avviso(avvio, () => vm.AssociaStampante("P7")));
        server.Risponde(Traccia, """{"Dati":{"Stampante":""},"Errore":false}""");
        Assert.Contains("X9", Avviso(avvio, () => vm.AssociaStampante("X9")));

        Assert.Equal("PRN1", Globale.OperatoreStampante);
        Assert.Equal(suoni + 2, AudioManager.Played);
    }

    [Fact]
    public void ABarcodeTypedByHandReachesThePageBelowAsAScan()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("59475", """{"Dati":{"Operatore":"OP01"},"Errore":false}""");
        Apri(avvio, () => new BarcodeSupportoPage(new BarcodeSupportoViewModel()));

        avvio.Dispositivo.Esegui("type 1 BADGE7");
        avvio.Dispositivo.Esegui("tap " + Labels.Riporta);

        Assert.IsType<LoginPage>(avvio.Pagina);
        Assert.Contains("\"Barcode\":[\"B\",\"A\",\"D\",\"G\",\"E\",\"7\"]", server.Richieste.Single(r => r.Percorso == "59475").Corpo.Request);
    }

    [Fact]
    public void AnEmptyBarcodeIsNotHandedBackAndTheDebugListChoiceIs()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        BarcodeSupportoViewModel vm = new BarcodeSupportoViewModel();
        Apri(avvio, () => new BarcodeSupportoPage(vm));

        avvio.Dispositivo.Esegui("tap " + Labels.Riporta);
        Assert.IsType<BarcodeSupportoPage>(avvio.Pagina);

        vm.ListaBarcodeDebug = new[] { "D1", "BADGE9" };
        avvio.Dispositivo.Esegui("press W");
        avvio.Dispositivo.Esegui("select 1 2");

        Assert.IsType<LoginPage>(avvio.Pagina);
        Assert.Contains("\"Barcode\":[\"B\",\"A\",\"D\",\"G\",\"E\",\"9\"]", server.Richieste.Single().Corpo.Request);
    }

    [Fact]
    public void TheNumberPadBuildsTheValueFromKeysAndTerminalDigitsAndHandsItBack()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        decimal? riportato = null;
        SelezioneNumericaViewModel vm = new SelezioneNumericaViewModel(Labels.Format(Labels.Quantita_Udm), 5m, 2, false) { Riporta = valore => riportato = valore };
        Apri(avvio, () => new SelezioneNumericaPage(vm));

        avvio.Dispositivo.Esegui("press 1");
        foreach (string tasto in new[] { ",", "2", "5" })
            vm.CercaLettoreCodiceCommand.Execute(tasto);
        avvio.Dispositivo.Esegui("press CTRL");
        Assert.Equal("1,2", vm.ValoreTesto);
        avvio.Dispositivo.Esegui("press R");

        Assert.Equal(1.2m, riportato);
        Assert.IsType<LoginPage>(avvio.Pagina);
    }

    [Fact]
    public void KeysGivingAValueTheConstructorDoesNotAllowAreRefused()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        SelezioneNumericaViewModel intero = new SelezioneNumericaViewModel("", 0m, 0, false);
        SelezioneNumericaViewModel conSegno = new SelezioneNumericaViewModel("", 0m, 1, true);
        int suoni = AudioManager.Played;

        foreach (string tasto in new[] { "4", ",", "-" })
            intero.CercaLettoreCodice(tasto);
        foreach (string tasto in new[] { "-", "4", ",", "5", "6" })
            conSegno.CercaLettoreCodice(tasto);

        Assert.Equal((4m, -4.5m), (intero.Valore, conSegno.Valore));
        Assert.Equal(suoni + 3, AudioManager.Played);
    }

    [Fact]
    public void TheDateAndTextPadsHandBackTheirValue()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        DateTime? data = null;
        string? testo = null;
        SelezioneDataNumericaViewModel date = new SelezioneDataNumericaViewModel("", DateTime.Today) { Riporta = valore => data = valore };
        Apri(avvio, () => new SelezioneDataNumericaPage(date));
        foreach (char tasto in "01/02/2024")
            date.CercaLettoreCodice(tasto.ToString());
        avvio.Dispositivo.Esegui("press R");

        Apri(avvio, () => new SelezioneAlfaNumericaPage(new SelezioneAlfaNumericaViewModel("", "") { Riporta = valore => testo = valore }));
        avvio.Dispositivo.Esegui("type 1 LOTTO 7");
        avvio.Dispositivo.Esegui("tap " + Labels.Riporta);

        Assert.Equal((new DateTime(2024, 2, 1), "LOTTO 7"), (data, testo));
        Assert.IsType<LoginPage>(avvio.Pagina);
    }

    [Fact]
    public void ATextThatIsNoDateIsRefused()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        bool riportato = false;
        SelezioneDataNumericaViewModel vm = new SelezioneDataNumericaViewModel("Data", DateTime.Today) { Riporta = valore => riportato = true };
        foreach (char tasto in "32/13")
            vm.CercaLettoreCodice(tasto.ToString());

        Assert.Equal("Data: 32/13 ?", Avviso(avvio, vm.BtnRiporta_Click));
        Assert.False(riportato);
    }

    [Fact]
    public async Task TheReportFromTheSliderAndTheCopiesFromTheKeypadAreHandedBack()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        Globale.Reports = new List<Report> { new Report { Codice = 10, PersonalizzatoNome = "Bolla" }, new Report { Codice = 20, PersonalizzatoNome = "Etichetta" } };
        (int, int)? riportato = null;
        SelezioneReportViewModel vm = new SelezioneReportViewModel { Riporta = (report, copie) => riportato = (report, copie) };
        Apri(avvio, () => new SelezioneReportPage(vm));
        Assert.Equal(("10", "Etichetta"), (vm.ReportSelezionato.Codice, vm.Reports[1].Descrizione));

        avvio.Dispositivo.Ui.Invoca(() => avvio.Pagina!.FindByName<SyroTo.Classi.CustomControls.SliderSelection>("sliderReports").ImageButtonSuccessivo_Clicked(null!, null!));
        await Sul(avvio, () => vm.BtnTastiera_ClickCommand.ExecuteAsync(null));
        avvio.Dispositivo.Aggiorna();
        avvio.Dispositivo.Esegui("press 3");
        avvio.Dispositivo.Esegui("press R");
        Assert.Equal(3, vm.NumeroCopie);
        await Sul(avvio, vm.BtnRiporta_Click);
        avvio.Dispositivo.Aggiorna();

        Assert.Equal((20, 3), riportato);
        Assert.IsType<LoginPage>(avvio.Pagina);
    }

    [Fact]
    public void NoReportChosenOrZeroCopiesAreRefused()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        Globale.Reports = new List<Report>();
        bool riportato = false;
        SelezioneReportViewModel vm = new SelezioneReportViewModel { Riporta = (report, copie) => riportato = true };

        Assert.Equal(Labels.Report, Avviso(avvio, vm.BtnRiporta_Click));
        vm.ReportSelezionato = new Model.Comune.CodiceDescrizione("10", "Bolla");
        vm.NumeroCopie = 0;
        Assert.Equal(Labels.Numero_Copie, Avviso(avvio, vm.BtnRiporta_Click));
        Assert.False(riportato);
    }

    [Fact]
    public async Task PhotosAreTakenAndLoadedOpenedRemovedAndHandedBack()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        Fotocamera.Immagine = Path.Combine(Path.GetTempPath(), "syroto-foto.png");
        File.WriteAllBytes(Fotocamera.Immagine, new byte[] { 137, 80, 78, 71 });
        List<ArcDocImmagineFile>? riportate = null;
        AcquisizioneFotoViewModel vm = new AcquisizioneFotoViewModel("Foto") { SelezioneEseguita = foto => riportate = foto };
        Apri(avvio, () => new AcquisizioneFotoPage(vm));

        await Sul(avvio, () => vm.ScattaFotoCommand.ExecuteAsync(null));
        await Sul(avvio, () => vm.CaricaFotoCommand.ExecuteAsync(null));
        Image riga = (Image)avvio.Dispositivo.Ui.Invoca(() => avvio.Pagina!.FindByName<CollectionView>("collectionView_foto").ItemTemplate.CreateContent());
        riga.BindingContext = vm.LstFoto[0];
        Assert.IsType<StreamImageSource>(riga.Source);

        await Sul(avvio, () => vm.ApriFotoCommand.ExecuteAsync(vm.LstFoto[0]));
        avvio.Dispositivo.Esegui("show");
        Assert.Equal("syroto-foto.png", avvio.Pagina!.Title);
        avvio.Dispositivo.Esegui("tap 1");
        Assert.IsType<AcquisizioneFotoPage>(avvio.Pagina);
        await Sul(avvio, () => vm.ScattaFotoCommand.ExecuteAsync(null));
        await Sul(avvio, () => vm.RiportaCommand.ExecuteAsync(null));
        avvio.Dispositivo.Aggiorna();

        Assert.Equal(new[] { 2, 3 }, riportate!.Select(f => f.Progressivo));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, riportate[0].Data);
        Assert.IsType<LoginPage>(avvio.Pagina);
    }
}
