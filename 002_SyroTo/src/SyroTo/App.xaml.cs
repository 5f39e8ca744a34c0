using SyroTo.Classi;
using SyroTo.Classi.Helpers;

namespace SyroTo;

public partial class App : Application
{
    public App()
    {
        InitializeComponent();
        // Impostazioni salvate dalla pagina di configurazione iniziale.
        Tools.CaricaPreferenze();
    }

    protected override Window CreateWindow(IActivationState? activationState)
    {
        AppShell shell = new AppShell();
        Window finestra = new Window(shell);
        finestra.SizeChanged += (s, e) => Globale.SchermoOrientamento = finestra.Width > finestra.Height ? nameof(Globale.enumOrientamentoSchermo.Orizzontale) : Globale.OrientamentoVerticale;
        // Con l'indirizzo del server già impostato si parte dall'accesso.
        if (StringChecks.HasValue(Globale.Url))
            shell.Dispatcher.Dispatch(async () => await shell.GoToAsync("//Login"));
        return finestra;
    }

    /// <summary>
    /// Chiude la sessione dell'operatore sul server e torna alla pagina di accesso.
    /// </summary>
    public static async Task LogoutEsegui()
    {
        if (StringChecks.HasValue(Globale.IdSessioneServerComandi))
            await new TerminationChecker().CheckTermination();
        Globale.Operatore = "";
        Globale.Utente = "";
        Globale.UtenteServerComandi = "";
        Globale.IdSessioneServerComandi = "";
        Current?.Dispatcher.Dispatch(() => Shell.Current?.GoToAsync("//Login"));
    }
}
