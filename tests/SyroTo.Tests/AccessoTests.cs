using CommunityToolkit.Mvvm.Input;
using Plugin.Maui.Audio;
using SyroTo.Classi;
using SyroTo.DataLayer.Base;
using SyroTo.View.Base;
using SyroTo.View.Base.Utility;
using SyroTo.View.Comuni;
using SyroTo.ViewModel.Base;
using SyroTo.ViewModel.Base.Utility;

namespace SyroTo.Tests;

/// <summary>
/// The jobs before any other: settings, login, language, warehouse and equipment, menus, logout;
/// the app runs on the device stand-in and the web service is answered by WebService.
/// </summary>
public class AccessoTests
{
    private const string Accesso = """{"Dati":{"Operatore":"OP01","OperatoreTipo":"MAG","OperatoreLingua":"IT","MagazzinoAbilitato":true,"CrossDockingAbilitato":true,"SpedizioniAbilitato":true,"SuonoEsatto":true,"AttivazioneModuliMagazzinoLogistica":true,"AttivazioneModuliCrossDocking":false,"AttivazioneModuliSpedizioniDeposito":true,"UtenteServerComandi":"OP01","IdSessioneServerComandi":"S-1"},"Errore":false}""";
    private const string DatiGlobali = """{"Dati":{"Reports":[],"Settori":[{"Codice":"S1","Descrizione":"Settore 1","Servizio":"CD"}],"Ubicazioni":[],"Codici":[{"Tipo":"Anomalie","Codice":"AN1","Descrizione":"Collo danneggiato"}]},"Errore":false}""";
    private const string Magazzini = """{"Dati":{"AttrezzaturaAbilitata":true,"ListaMagazzini":[{"Codice":"M1","Descrizione":"Centrale"},{"Codice":"M2","Descrizione":"Esterno"}],"ListaAttrezzature":[{"Codice":"CAR1","Descrizione":"Carrello"}]},"Errore":false}""";

    private static Avvio AvvioConServer(out WebService server)
    {
        Avvio avvio = new Avvio(preferenze: new Dictionary<string, string> { ["Url"] = "http://127.0.0.1:5080/", ["Societa"] = "1" });
        server = new WebService();
        return avvio;
    }

    private static Task Sul(Avvio avvio, Func<Task> azione) => avvio.Dispositivo.Ui.Invoca(azione);

    [Fact]
    public async Task SettingsAreSavedAndReadBackAtTheNextStart()
    {
        string file;
        using (Avvio primo = new Avvio())
        {
            file = primo.FilePreferenze;
            ConfigurazioneInizialeViewModel vm = (ConfigurazioneInizialeViewModel)primo.Pagina!.BindingContext;
            vm.IndirizzoServer = "http://127.0.0.1:5099/";
            vm.ChiaveProxy = "chiave";
            vm.Societa = "7";
            await Sul(primo, () => vm.ConfermaCommand.ExecuteAsync(null));
            primo.Dispositivo.Aggiorna();
            Assert.IsType<LoginPage>(primo.Pagina);
        }
        Globale.Url = "";
        using Avvio secondo = new Avvio(file: file);
        Assert.IsType<LoginPage>(secondo.Pagina);
        Assert.Equal(("http://127.0.0.1:5099/", "chiave", (short)7), (Globale.Url, Globale.ProxyKey, Globale.Societa));
    }

    [Fact]
    public async Task SettingsWithoutAnHttpAddressOrANumericCompanyAreRefused()
    {
        using Avvio avvio = new Avvio();
        ConfigurazioneInizialeViewModel vm = (ConfigurazioneInizialeViewModel)avvio.Pagina!.BindingContext;
        vm.IndirizzoServer = "server";
        vm.Societa = "uno";
        Task conferma = Sul(avvio, () => vm.ConfermaCommand.ExecuteAsync(null));
        avvio.Dispositivo.Ui.AttendiQuiete();
        Assert.NotNull(avvio.Dispositivo.AvvisoAperto);
        avvio.Dispositivo.Esegui("tap 1");
        await conferma;
        Assert.False(Preferences.Default.ContainsKey("Url"));
        Assert.IsType<ConfigurazioneInizialePage>(avvio.Pagina);
    }

    [Fact]
    public async Task LoginFillsGlobaleAndLoadsTheGlobalData()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("59491", Accesso).Risponde("v1/DatiGlobali", DatiGlobali).Risponde("v1/MagazziniAttrezzature", Magazzini);
        LoginViewModel vm = (LoginViewModel)avvio.Pagina!.BindingContext;
        vm.Utente = "mario";
        vm.Password = "segreto";

        await Sul(avvio, () => vm.AccediCommand.ExecuteAsync(null));

        Assert.Equal(("OP01", "MAG", "mario", "S-1"), (Globale.Operatore, Globale.OperatoreTipo, Globale.Utente, Globale.IdSessioneServerComandi));
        Assert.True(Globale.Accesso.MagazzinoAbilitato && Globale.SuonoEsatto && !Globale.SuonoErrato);
        Assert.Equal("Settore 1", Assert.Single(Globale.Settori).Descrizione);
        Assert.Contains("\"Utente\":\"mario\"", server.Richieste.Single(r => r.Percorso == "59491").Corpo.Request);
    }

    [Fact]
    public async Task ARefusedLoginShowsTheReplyAndEmptyFieldsAreRefusedBeforeAnyCall()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("59491", """{"Errore":true,"ErroreDescrizione":"Password errata","ErroreComando":"LOGIN"}""");
        LoginViewModel vm = (LoginViewModel)avvio.Pagina!.BindingContext;
        Globale.Operatore = "";

        Task vuoto = Sul(avvio, () => vm.AccediCommand.ExecuteAsync(null));
        avvio.Dispositivo.Ui.AttendiQuiete();
        avvio.Dispositivo.Esegui("tap 1");
        await vuoto;
        Assert.DoesNotContain(server.Richieste, r => r.Percorso == "59491");

        vm.Utente = "mario";
        vm.Password = "x";
        Task rifiutato = Sul(avvio, () => vm.AccediCommand.ExecuteAsync(null));
        avvio.Dispositivo.Ui.AttendiQuiete();
        Assert.Equal("Password errata58911LOGIN", avvio.Dispositivo.AvvisoAperto!.Messaggio);
        avvio.Dispositivo.Esegui("tap 1");
        await rifiutato;
        Assert.Equal("", Globale.Operatore);
        Assert.IsType<LoginPage>(avvio.Pagina);
    }

    [Fact]
    public void ABadgeScanLogsIn()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("59475", Accesso).Risponde("v1/DatiGlobali", DatiGlobali).Risponde("v1/MagazziniAttrezzature", Magazzini);
        Globale.Operatore = "";

        avvio.Dispositivo.Esegui("scan BADGE7");

        Assert.Equal("OP01", Globale.Operatore);
        Assert.Contains("\"Barcode\":[\"B\",\"A\",\"D\",\"G\",\"E\",\"7\"]", server.Richieste.Single(r => r.Percorso == "59475").Corpo.Request);
    }

    [Fact]
    public async Task TheChosenLanguageLoadsItsVocabularyIntoLabels()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("59115", """{"Items":["IT","EN"],"Errore":false}""").Risponde("v1/Traduzioni", """{"Traduzioni":{"Fine":"End"},"Errore":false}""");
        LoginViewModel vm = new LoginViewModel();
        await vm.Caricamento;
        avvio.Dispositivo.Schermo();
        avvio.Dispositivo.Esegui("tap 3");
        VisualElement lingue = avvio.Pagina!.FindByName<VisualElement>("LoadingView");
        Assert.Equal((true, 1.0), (lingue.IsVisible, lingue.Opacity));

        await Sul(avvio, () => vm.ScegliLinguaCommand.ExecuteAsync(vm.Lingue[1]));

        Assert.Equal(new[] { "IT", "EN" }, vm.Lingue.Select(l => l.Codice));
        Assert.Equal("End", Labels.Fine);
        Assert.Equal("Magazzino", Labels.Magazzino);
        Assert.Contains("\"Lingua\":\"EN\"", server.Richieste.Last().Corpo.Request);
    }

    [Fact]
    public async Task TheWarehouseIsPickedByScanAndContinueSavesItAndOpensTheMenu()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("v1/MagazziniAttrezzature", Magazzini).Risponde("59595", """{"Dati":{"MagazzinoFiliale":"F01","AttrezzaturaTipo":"CAR","OperatoreStampante":"PRN1","OperatoreCrDkUbicazione":"TMP"},"Errore":false}""");
        SelezioneMagazzinoAttrezzaturaViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new SelezioneMagazzinoAttrezzaturaViewModel());
        await vm.Caricamento;
        Assert.Equal("M1", vm.MagazzinoSelezionato.Codice);
        Globale.SuonoEsatto = true;
        int suoni = AudioManager.Played;

        await vm.ScannaFisicoBarcode("M2");
        await vm.ScannaFisicoBarcode("CAR1");
        Assert.Equal(suoni + 2, AudioManager.Played);
        await Sul(avvio, vm.btnContinua_Click);
        avvio.Dispositivo.Aggiorna();

        Assert.Equal(("M2", "Esterno", "F01", "CAR1", "PRN1", "TMP"), (Globale.MagazzinoCodice, Globale.MagazzinoDescrizione, Globale.MagazzinoFiliale, Globale.AttrezzaturaCodice, Globale.OperatoreStampante, Globale.OperatoreCrDkUbicazione));
        Assert.Contains("\"Magazzino\":\"M2\",\"Attrezzatura\":\"CAR1\"", server.Richieste.Last().Corpo.Request);
        Assert.IsType<MenuPage>(avvio.Pagina);
    }

    [Fact]
    public async Task AScanOfAnUnknownCodeChangesNothingAndIsReported()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("v1/MagazziniAttrezzature", Magazzini);
        Globale.MagazzinoCodice = "";
        SelezioneMagazzinoAttrezzaturaViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new SelezioneMagazzinoAttrezzaturaViewModel());
        await vm.Caricamento;

        Task lettura = Sul(avvio, () => vm.ScannaFisicoBarcode("M9"));
        avvio.Dispositivo.Ui.AttendiQuiete();

        Assert.Contains("M9", avvio.Dispositivo.AvvisoAperto!.Messaggio);
        avvio.Dispositivo.Esegui("tap 1");
        await lettura;
        Assert.Equal(("M1", "CAR1"), (vm.MagazzinoSelezionato.Codice, vm.AttrezzaturaSelezionata.Codice));
    }

    [Fact]
    public void TheMenuOffersOnlyTheModulesTheLoginEnablesAndActivates()
    {
        Globale.Accesso = new Login.Content { MagazzinoAbilitato = true, AttivazioneModuliMagazzinoLogistica = true, CrossDockingAbilitato = true, AttivazioneModuliCrossDocking = false, SpedizioniAbilitato = false, AttivazioneModuliSpedizioniMare = true };

        MenuViewModel vm = new MenuViewModel();

        Assert.Equal(new[] { "Magazzino", nameof(MenuUtilityPage) }, vm.Voci.Select(v => v.Codice));
    }

    [Fact]
    public void TheMenuOpensAModuleByItsDigitAndByItsFunctionBarcode()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        Globale.Accesso = new Login.Content { MagazzinoAbilitato = true, AttivazioneModuliMagazzinoLogistica = true };
        MenuViewModel vm = avvio.Dispositivo.Ui.Invoca(() => new MenuViewModel());

        avvio.Dispositivo.Ui.Invoca(() => vm.GestisciSequenza("1"));
        avvio.Dispositivo.Aggiorna();
        MenuBottoniPage sottomenu = Assert.IsType<MenuBottoniPage>(avvio.Pagina);
        Assert.Equal(Labels.Magazzino, sottomenu.Title);

        avvio.Dispositivo.Esegui("back");
        Globale.SuonoEsatto = true;
        int suoni = AudioManager.Played;
        avvio.Dispositivo.Ui.Invoca(() => vm.BarCodeRilevato("magazzino"));
        avvio.Dispositivo.Aggiorna();
        Assert.IsType<MenuBottoniPage>(avvio.Pagina);
        Assert.Equal(suoni + 1, AudioManager.Played);
    }

    [Fact]
    public void TheUtilityShortcutsOpenTheUtilityPages()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        MenuUtilityViewModel vm = new MenuUtilityViewModel();

        avvio.Dispositivo.Ui.Invoca(() => vm.OnSequenceDetected("2"));
        avvio.Dispositivo.Aggiorna();

        Assert.IsType<SuoniPage>(avvio.Pagina);
    }

    [Fact]
    public async Task LogoutEndsTheSessionOnTheServerAndGoesBackToLogin()
    {
        using Avvio avvio = AvvioConServer(out WebService server);
        server.Risponde("57916", """{"Dati":false,"Errore":false}""");
        Globale.Operatore = "OP01";
        Globale.UtenteServerComandi = "OP01";
        Globale.IdSessioneServerComandi = "S-1";
        await avvio.Dispositivo.Ui.Invoca(() => Shell.Current.GoToAsync("//Menu"));

        await App.LogoutEsegui();
        avvio.Dispositivo.Aggiorna();

        Assert.Contains("\"IdSessione\":\"S-1\"", server.Richieste.Single(r => r.Percorso == "57916").Corpo.Request);
        Assert.Equal(("", ""), (Globale.Operatore, Globale.IdSessioneServerComandi));
        Assert.IsType<LoginPage>(avvio.Pagina);
    }
}
