using System.Reflection;
using Plugin.Maui.Audio;
using SyroTo.Classi;
using SyroTo.Model.Spedizioni.ListeCaricoScarico;
using SyroTo.View.Base;
using SyroTo.View.Spedizioni.ListeCaricoScarico;
using SyroTo.ViewModel.Spedizioni.ListeCaricoScarico;

namespace SyroTo.Tests;

/// <summary>
/// Shipping load/unload lists: the submenu, the trips to load or unload and their shipments, the
/// pickups from a correspondent; the web service is answered by WebService.
/// </summary>
public class SpedizioniTests
{
    private const string Viaggi = """{"Dati":[{"ViaggioAnno":2024,"ViaggioFiliale":"TO","ViaggioNumero":15,"Barcode":"V15","StatoOperativoDescrizione":"Aperto","VettoreRagioneSociale":"Trasporti Rossi","AutomezzoTarga":"AB123CD","RimorchioTarga":"XY987","DataOraArrivoPrevista":"2024-03-15T08:30:00","DataOraArrivoPrevistaPresente":true,"TotSpedizioni":3,"TotPeso":1250.5,"TotVolume":8.25,"TotUdmsVerificate":4,"TotUdms":10,"PresenzaMerceAdr":true}],"Errore":false}""";
    private const string Spedizioni = """{"Dati":[{"SpedizioneAnno":2024,"SpedizioneFiliale":"TO","SpedizioneNumero":501,"MittenteRagioneSociale":"Alfa","DestinatarioRagioneSociale":"Beta","Peso":300.5,"Volume":1.2,"UdmsVerificate":1,"Udms":2,"Merce":"Ricambi"}],"Errore":false}""";

    private static Avvio AvvioConServer(out WebService server)
    {
        Avvio avvio = new Avvio(preferenze: new Dictionary<string, string> { ["Url"] = "http://127.0.0.1:5080/", ["Societa"] = "1" });
        server = new WebService();
        return avvio;
    }

    private static Task Sul(Avvio avvio, Func<Task> azione) => avvio.Dispositivo.Ui.Invoca(azione);

    private static string Avviso(Avvio avvio)
    {
        avvio.Dispositivo.Ui.AttendiQuiete();
        string messaggio = avvio.Dispositivo.AvvisoAperto!.Messaggio!;
        avvio.Dispositivo.Esegui("tap 1");
        return messaggio;
    }

    [Fact]
    public void TheSubmenuShortcutsOpenLoadUnloadAndPickupsOnTheSmallScreenAndEndGoesBack()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("v1/ViaggiCaricoScarico", Viaggi);
        MenuSpListeCaricoScaricoViewModel vm = new MenuSpListeCaricoScaricoViewModel();

        avvio.Dispositivo.Ui.Invoca(() => vm.OnSequenceDetected("1"));
        avvio.Dispositivo.Ui.Invoca(() => vm.OnSequenceDetected("2"));
        avvio.Dispositivo.Ui.AttendiQuiete();
        avvio.Dispositivo.Ui.Invoca(() => vm.OnSequenceDetected("3"));
        avvio.Dispositivo.Aggiorna();

        Assert.Contains(server.Richieste, r => r.Corpo.Request.Contains("\"Carico\":true"));
        Assert.Contains(server.Richieste, r => r.Corpo.Request.Contains("\"Carico\":false"));
        Assert.IsType<RitiriDaCorrispondentePiccolaPage>(avvio.Pagina);
        avvio.Dispositivo.Ui.Invoca(() => vm.OnSequenceDetected(Costanti.SCANS));
        avvio.Dispositivo.Aggiorna();
        Assert.Equal(Labels.Scarico, Assert.IsType<ViaggiPerCaricoScaricoPiccolaPage>(avvio.Pagina).Title);
    }

    [Fact]
    public async Task TheTripsOfTheModeAreListedOnTheSmallPageAndADoubleTapOpensTheTripsShipments()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("v1/ViaggiCaricoScarico", Viaggi).Risponde("v1/SpedizioniViaggio", Spedizioni);
        Globale.OperatoreSpFiliale = "TO";
        avvio.Dispositivo.Ui.Invoca(() => new MenuSpListeCaricoScaricoViewModel().OnSequenceDetected("2"));
        avvio.Dispositivo.Aggiorna();
        ViaggiPerCaricoScaricoPiccolaPage pagina = Assert.IsType<ViaggiPerCaricoScaricoPiccolaPage>(avvio.Pagina);
        ViaggiPerCaricoScaricoViewModel vm = (ViaggiPerCaricoScaricoViewModel)pagina.BindingContext;
        await vm.Caricamento;

        Viaggio viaggio = Assert.Single(vm.LstViaggi);
        Assert.Equal((Labels.Scarico, "Aperto", "Trasporti Rossi", "AB123CD", "XY987"), (pagina.Title, viaggio.StatoOperativoDescrizione, viaggio.VettoreRagioneSociale, viaggio.AutomezzoTarga, viaggio.RimorchioTarga));
        Assert.Equal((new DateTime(2024, 3, 15, 8, 30, 0), true, false, 3, 1250.5m, 8.25m, 4, 10, true, false), (viaggio.DataOraArrivoPrevista, viaggio.DataOraArrivoPrevistaPresente, viaggio.DataOraArrivoEffettivaPresente, viaggio.TotSpedizioni, viaggio.TotPeso, viaggio.TotVolume, viaggio.TotUdmsVerificate, viaggio.TotUdms, viaggio.PresenzaMerceAdr, viaggio.PresenzaOperazioniDoganali));
        Assert.Contains("\"Filiale\":\"TO\",\"Carico\":false", server.Richieste.Single().Corpo.Request);

        // The platform shows the first card and sends the double tap on it; the stand-in's carousel has no platform view.
        CarouselView schede = pagina.FindByName<CarouselView>("itemsCarousel");
        avvio.Dispositivo.Ui.Invoca(() =>
        {
            schede.CurrentItem = viaggio;
            Microsoft.Maui.Controls.View scheda = (Microsoft.Maui.Controls.View)schede.ItemTemplate.CreateContent();
            typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(scheda.GestureRecognizers[0], new object?[] { scheda, null });
        });
        // The small trip page holds a CustomLoader, so opening it throws here.
        Assert.Contains(nameof(ViaggiPerCaricoScaricoDettaglioPiccolaPage), (await Assert.ThrowsAnyAsync<Exception>(() => vm.Item_ClickCommand.ExecutionTask!)).ToString());
        ViaggiPerCaricoScaricoDettaglioViewModel dettaglio = new ViaggiPerCaricoScaricoDettaglioViewModel(viaggio);
        await dettaglio.Caricamento;

        Spedizione spedizione = Assert.Single(dettaglio.LstSpedizioni);
        Assert.Equal((501, "Alfa", "Beta", 300.5m, 1.2m, 1, 2, "Ricambi"), (spedizione.SpedizioneNumero, spedizione.MittenteRagioneSociale, spedizione.DestinatarioRagioneSociale, spedizione.Peso, spedizione.Volume, spedizione.UdmsVerificate, spedizione.Udms, spedizione.Merce));
        Assert.Contains("\"Anno\":2024,\"Filiale\":\"TO\",\"Numero\":15", server.Richieste.Last().Corpo.Request);
    }

    [Fact]
    public async Task AScannedTripBarcodeOpensTheTripAnUnknownOneIsRefusedWithTheFailureSoundAndEndGoesBack()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("v1/ViaggiCaricoScarico", Viaggi).Risponde("v1/SpedizioniViaggio", Spedizioni);
        Globale.SchermoPollici = 15;
        Globale.SuonoErrato = true;
        ViaggiPerCaricoScaricoViewModel vm = new ViaggiPerCaricoScaricoViewModel(true);
        await vm.Caricamento;
        int suoni = AudioManager.Played;

        Task lettura = vm.OnScann("X9");
        Assert.Equal($"{Labels.Viaggio}: X9 ?", Avviso(avvio));
        await lettura;
        Assert.Equal(suoni + 1, AudioManager.Played);

        await vm.OnScann("V15");
        avvio.Dispositivo.Aggiorna();
        Assert.IsType<ViaggiPerCaricoScaricoDettaglioPage>(avvio.Pagina);
        avvio.Dispositivo.Ui.Invoca(() => vm.EndCommand.Execute(null));
        avvio.Dispositivo.Aggiorna();
        Assert.IsType<LoginPage>(avvio.Pagina);
    }

    [Fact]
    public async Task TripAndShipmentErrorRepliesAreShown()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("v1/ViaggiCaricoScarico", """{"Errore":true,"ErroreDescrizione":"Filiale non abilitata","ErroreComando":"VIAGGI"}""")
            .Risponde("v1/SpedizioniViaggio", """{"Errore":true,"ErroreDescrizione":"Viaggio chiuso","ErroreComando":"SPEDIZIONI"}""");

        ViaggiPerCaricoScaricoViewModel vm = new ViaggiPerCaricoScaricoViewModel(true);
        Assert.Equal("Filiale non abilitata = VIAGGI", Avviso(avvio));
        await vm.Caricamento;
        ViaggiPerCaricoScaricoDettaglioViewModel dettaglio = new ViaggiPerCaricoScaricoDettaglioViewModel(new Viaggio { ViaggioFiliale = "TO" });
        Assert.Equal("Viaggio chiuso = SPEDIZIONI", Avviso(avvio));
        await dettaglio.Caricamento;

        Assert.Empty(vm.LstViaggi);
        Assert.Empty(dettaglio.LstSpedizioni);
    }

    [Fact]
    public async Task PickupsOfThePickedCorrespondentAreSearchedBrowsedAndOpenedOnTheSmallPage()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("Banche/ElencoBanche", """{"Dati":[{"Codice":7,"RagioneSociale":"Corriere Nord"},{"Codice":9,"RagioneSociale":"Corriere Sud"}],"Errore":false}""")
            .Risponde("v1/RitiriCorrispondente", """{"Dati":[{"Campo1A":"2024","Campo1B":"TO","Campo1C":"88","DesAnagrCorr":"Corriere Sud","RagSocMitt":"Merci Srl","RagSocDest":"Negozio Spa","Peso":12.5,"IdSydalorUM":"PAL"}],"Errore":false}""");
        RitiriDaCorrispondenteViewModel vm = new RitiriDaCorrispondenteViewModel { TxtCorrispondenteCerca = "Corriere" };
        RitiriDaCorrispondentePiccolaPage pagina = avvio.Dispositivo.Ui.Invoca(() => new RitiriDaCorrispondentePiccolaPage(vm));
        await Sul(avvio, () => Shell.Current.Navigation.PushAsync(pagina));
        avvio.Dispositivo.Aggiorna();

        Task ricerca = Sul(avvio, () => vm.CercaCorrispondenteCommand.ExecuteAsync(null));
        avvio.Dispositivo.Ui.AttendiQuiete();
        avvio.Dispositivo.Esegui("tap 9 - Corriere Sud");
        await ricerca;
        Assert.Equal(("9", "Corriere Sud"), (vm.Corrispondente.Codice, vm.Corrispondente.Descrizione));
        Assert.Contains("\"RagioneSocialeLike\":\"%Corriere%\"", server.Richieste[0].Corpo.Request);

        vm.TxtCercaDa = "2024-03-01";
        vm.TxtCercaA = "2024-03-31";
        vm.TxtCercaItnRif = "R1";
        await Sul(avvio, () => vm.CercaRitiriCorrispondenteCommand.ExecuteAsync(null));
        Assert.Contains("\"Corrispondente\":9,\"DataDa\":20240301,\"DataA\":20240331,\"Riferimento\":\"R1\"", server.Richieste[1].Corpo.Request);
        Assert.Equal("Merci Srl", Assert.Single(vm.LstRitiri!).RagSocMitt);

        // The platform shows the first card; the stand-in's carousel has no platform view.
        avvio.Dispositivo.Ui.Invoca(() => pagina.FindByName<CarouselView>("CarouselRitiri").CurrentItem = vm.LstRitiri![0]);
        avvio.Dispositivo.Esegui("show");
        avvio.Dispositivo.Esegui("tap " + Labels.Ritiro);
        Assert.Contains("Merci Srl", Avviso(avvio));
    }

    [Fact]
    public async Task AReversedDateRangeAnEmptyCorrespondentAndAServiceErrorAreShownAndListNothing()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("v1/RitiriCorrispondente", """{"Errore":true,"ErroreDescrizione":"Corrispondente bloccato","ErroreComando":"RITIRI"}""");
        RitiriDaCorrispondenteViewModel vm = new RitiriDaCorrispondenteViewModel { TxtCercaDa = "2024-03-31", TxtCercaA = "2024-03-01" };
        vm.Corrispondente.Codice = "9";

        await Sul(avvio, () => vm.CercaRitiriCorrispondenteCommand.ExecuteAsync(null));
        Assert.Equal("La data iniziale è successiva alla data finale", Avviso(avvio));
        (vm.TxtCercaDa, vm.TxtCercaA, vm.Corrispondente.Codice) = ("2024-03-01", "2024-03-31", "");
        await Sul(avvio, () => vm.CercaRitiriCorrispondenteCommand.ExecuteAsync(null));
        Avviso(avvio);
        Assert.Empty(server.Richieste);

        vm.Corrispondente.Codice = "9";
        await Sul(avvio, () => vm.CercaRitiriCorrispondenteCommand.ExecuteAsync(null));
        Assert.Equal("Corrispondente bloccato = RITIRI", Avviso(avvio));
        Assert.Null(vm.LstRitiri);
    }
}
