// Stand-in of the handheld: starts the app as Android does (MainApplication, then MainActivity
// OnCreate, OnResume and window focus), gives the window and the pages it shows plain stand-in
// handlers, answers alerts, action sheets and prompts from typed commands, sends scanner
// broadcasts and key events, and describes the page on screen.
using System.Reflection;
using System.Text;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Handlers;
using View = Microsoft.Maui.Controls.View;
using Window = Microsoft.Maui.Controls.Window;

namespace Terminale;

public sealed class Dispositivo
{
    /// <summary>Scanner broadcast of each brand: action, category, extra of the code, extra of its type.</summary>
    private static readonly Dictionary<string, (string Azione, string? Categoria, string Dati, string Tipo)> scanner = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Honeywell"] = ("android.intent.action.DECODE_DATA", null, "DATA", "LABEL_TYPE"),
        ["Zebra"] = ("android.intent.action.DECODE_DATA", "android.intent.category.DEFAULT", "com.symbol.datawedge.data_string", "com.symbol.datawedge.label_type"),
        ["Datalogic"] = ("android.intent.action.DECODE_DATA", null, "com.datalogic.decode.intentwedge.barcode_string", "com.datalogic.decode.intentwedge.barcode_type"),
        ["Urovo"] = ("com.rfid.SCAN", "android.intent.category.DEFAULT", "value", "codeId"),
    };

    private static readonly Dictionary<string, Keycode> tasti = new(StringComparer.OrdinalIgnoreCase)
    {
        ["ESC"] = Keycode.Escape, ["LEFT"] = Keycode.DpadLeft, ["RIGHT"] = Keycode.DpadRight, ["CTRL"] = Keycode.CtrlLeft,
        ["L1"] = Keycode.ButtonL1, ["R1"] = Keycode.ButtonR1, ["ENTER"] = Keycode.Enter, ["TAB"] = Keycode.Tab,
    };

    private readonly string marca;
    private Page? paginaMostrata;
    private Avviso? avviso;
    private IServiceProvider servizi = null!;
    private List<object> pulsanti = new();
    private List<Entry> campi = new();
    private List<SelectableItemsView> liste = new();

    private Dispositivo(string marca, ThreadInterfaccia ui)
    {
        this.marca = marca;
        Ui = ui;
    }

    public ThreadInterfaccia Ui { get; }

    public SyroTo.MainActivity Activity { get; private set; } = null!;

    /// <summary>The page on screen (the top modal page, else the Shell's page).</summary>
    public Page? Pagina => Ui.Invoca(() => PaginaCorrente ?? Application.Current?.Windows.FirstOrDefault()?.Page);

    /// <summary>The top modal page, else the Shell's page (read on the UI thread).</summary>
    private static Page? PaginaCorrente => Shell.Current?.Navigation.ModalStack.LastOrDefault() ?? Shell.Current?.CurrentPage;

    /// <summary>The alert, action sheet or prompt waiting for an answer, if any.</summary>
    public Avviso? AvvisoAperto => avviso;

    /// <summary>Starts the app on a handheld of the given brand; the preferences file keeps the settings between starts.</summary>
    public static Dispositivo Avvia(string marca, string filePreferenze, IDictionary<string, string>? preferenze = null)
    {
        ThreadInterfaccia ui = new ThreadInterfaccia();
        Installazione.Installa(ui, filePreferenze, marca);
        foreach (var (chiave, valore) in preferenze ?? new Dictionary<string, string>())
        {
            if (int.TryParse(valore, out int numero))
                Preferences.Default.Set(chiave, numero);
            else
                Preferences.Default.Set(chiave, valore);
        }
        Dispositivo dispositivo = new Dispositivo(marca, ui);
        ui.Invoca(dispositivo.AvviaApp);
        ui.AttendiQuiete();
        dispositivo.Aggiorna();
        return dispositivo;
    }

    private void AvviaApp()
    {
        SyroTo.MainApplication applicazione = new SyroTo.MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { PackageCodePath = typeof(SyroTo.App).Assembly.Location };
        applicazione.OnCreate();
        servizi = new Servizi(applicazione.Services, this);
        Activity = new SyroTo.MainActivity();
        CicloDiVita("OnCreate", new object?[] { null });
        Window finestra = Application.Current!.Windows[0];
        ((IElement)finestra).Handler = new Gestore<IWindow>(servizi);
        ((IWindow)finestra).FrameChanged(new Rect(0, 0, 400, 720));
        ((IWindow)finestra).Created();
        // As MAUI's platform code does on the handheld, the window's alert manager subscribes to
        // the alert answers of the window's services.
        object gestoreAvvisi = typeof(Window).GetProperty("AlertManager", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(finestra)!;
        Chiama(gestoreAvvisi, "Subscribe");
        CicloDiVita("OnResume");
        ((IWindow)finestra).Activated();
        ((IWindow)finestra).Resumed();
        Activity.OnWindowFocusChanged(true);
    }

    private void CicloDiVita(string metodo, object?[]? argomenti = null) =>
        typeof(SyroTo.MainActivity).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(Activity, argomenti);

    /// <summary>Gives the page on screen a handler and the appearing/disappearing calls, as the platform does.</summary>
    public void Aggiorna()
    {
        Ui.Invoca(() =>
        {
            // As the platform's Shell renderer does, the visible content's page is created on show.
            if (Shell.Current?.CurrentItem?.CurrentItem?.CurrentItem is IShellContentController contenuto)
                contenuto.GetOrCreateContent();
            Page? pagina = PaginaCorrente;
            if (pagina == null || pagina == paginaMostrata)
                return;
            if (paginaMostrata != null)
                Chiama(paginaMostrata, "SendDisappearing");
            pagina.Handler ??= new Gestore<IView>(servizi);
            paginaMostrata = pagina;
            Chiama(pagina, "SendAppearing");
        });
        Ui.AttendiQuiete();
    }

    private static void Chiama(object oggetto, string metodo) =>
        oggetto.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)!.Invoke(oggetto, null);

    /// <summary>Runs a command typed on the console and returns the screen after it.</summary>
    public string Esegui(string riga)
    {
        string[] parti = riga.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parti.Length == 0)
            return Schermo();
        string argomento = parti.Length > 1 ? parti[1] : "";
        switch (parti[0].ToLowerInvariant())
        {
            case "tap": Tocca(argomento); break;
            case "type": Scrivi(argomento); break;
            case "select": Seleziona(argomento); break;
            case "scan": Scansiona(argomento); break;
            case "key": Tastiera(argomento); break;
            case "press": Premi(argomento); break;
            case "back": Ui.Invoca(() => Shell.Current.SendBackButtonPressed()); break;
            case "show": break;
            default: return $"comandi: tap N|testo, type N testo, select N riga, scan CODICE [TIPO], key CODICE, press TASTO ({string.Join(' ', tasti.Keys)} o una cifra), back, show, quit\n" + Schermo();
        }
        Ui.AttendiQuiete();
        Aggiorna();
        return Schermo();
    }

    /// <summary>Pauses and closes the activity as Android does when the app is closed.</summary>
    public void Chiudi()
    {
        Ui.Invoca(() =>
        {
            CicloDiVita("OnPause");
            CicloDiVita("OnDestroy");
        });
        Ui.AttendiQuiete();
        // The window is gone: the page on screen (the login page, after the logout) disappears.
        Ui.Invoca(() =>
        {
            if ((Shell.Current?.CurrentPage ?? paginaMostrata) is Page pagina)
                Chiama(pagina, "SendDisappearing");
        });
    }

    #region Comandi

    private void Tocca(string quale)
    {
        if (avviso != null)
        {
            Avviso risposto = avviso;
            string? scelta = int.TryParse(quale, out int n) && n >= 1 && n <= risposto.Pulsanti.Count ? risposto.Pulsanti[n - 1] : risposto.Pulsanti.FirstOrDefault(p => string.Equals(p, quale, StringComparison.OrdinalIgnoreCase));
            if (scelta == null)
                return;
            avviso = null;
            risposto.Rispondi(scelta);
            return;
        }
        object? elemento = int.TryParse(quale, out int numero) && numero >= 1 && numero <= pulsanti.Count ? pulsanti[numero - 1]
            : pulsanti.FirstOrDefault(p => string.Equals(TestoDi(p), quale, StringComparison.OrdinalIgnoreCase));
        Ui.Invoca(() =>
        {
            switch (elemento)
            {
                case Button pulsante: pulsante.SendClicked(); break;
                case ImageButton immagine: immagine.SendClicked(); break;
                case View vista:
                    foreach (TapGestureRecognizer tocco in vista.GestureRecognizers.OfType<TapGestureRecognizer>())
                        typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(tocco, new object?[] { vista, null });
                    break;
            }
        });
    }

    private void Scrivi(string argomento)
    {
        string[] parti = argomento.Split(' ', 2);
        if (avviso is { Prompt: true })
        {
            Avviso risposto = avviso;
            avviso = null;
            risposto.Rispondi(argomento);
            return;
        }
        if (int.TryParse(parti[0], out int numero) && numero >= 1 && numero <= campi.Count)
            Ui.Invoca(() => campi[numero - 1].Text = parti.Length > 1 ? parti[1] : "");
    }

    private void Seleziona(string argomento)
    {
        string[] parti = argomento.Split(' ');
        if (parti.Length == 2 && int.TryParse(parti[0], out int lista) && int.TryParse(parti[1], out int riga) && lista >= 1 && lista <= liste.Count)
        {
            SelectableItemsView vista = liste[lista - 1];
            Ui.Invoca(() => vista.SelectedItem = vista.ItemsSource?.Cast<object>().ElementAtOrDefault(riga - 1));
        }
    }

    private void Scansiona(string argomento)
    {
        string[] parti = argomento.Split(' ', 2);
        var formato = scanner.TryGetValue(marca, out var f) ? f : ("android.intent.action.DECODE_DATA", null, "barcode_string", "barcode_type");
        Intent intent = new Intent(formato.Azione);
        if (formato.Categoria != null)
            intent.AddCategory(formato.Categoria);
        intent.PutExtra(formato.Dati, parti[0]);
        intent.PutExtra(formato.Tipo, parti.Length > 1 ? parti[1] : "CODE128");
        Ui.Invoca(() => Android.App.Application.Context.SendBroadcast(intent));
    }

    private void Tastiera(string testo)
    {
        foreach (char carattere in testo)
        {
            Keycode? codice = carattere switch
            {
                >= '0' and <= '9' => Keycode.Num0 + (carattere - '0'),
                >= 'A' and <= 'Z' => Keycode.A + (carattere - 'A'),
                >= 'a' and <= 'z' => Keycode.A + (carattere - 'a'),
                '.' => Keycode.Period,
                '-' => Keycode.Minus,
                '/' => Keycode.Slash,
                ' ' => Keycode.Space,
                _ => null
            };
            // As a scanner's keyboard wedge does: Shift before each upper-case letter.
            if (carattere is >= 'A' and <= 'Z')
                Tasto(Keycode.ShiftLeft);
            if (codice != null)
                Tasto(codice.Value);
        }
        Tasto(Keycode.Enter);
    }

    private void Premi(string nome)
    {
        if (tasti.TryGetValue(nome, out Keycode codice))
            Tasto(codice);
        else if (nome.Length == 1 && char.IsLetterOrDigit(nome[0]))
            Tasto(char.IsDigit(nome[0]) ? Keycode.Num0 + (nome[0] - '0') : Keycode.A + (char.ToUpperInvariant(nome[0]) - 'A'));
    }

    private void Tasto(Keycode codice) => Ui.Invoca(() =>
    {
        Activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, codice));
        Activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, codice));
    });

    #endregion

    #region Schermo

    /// <summary>Describes the page on screen: title, texts, fields, buttons, list rows and the open alert.</summary>
    public string Schermo() => Ui.Invoca(() =>
    {
        StringBuilder testo = new StringBuilder();
        pulsanti = new();
        campi = new();
        liste = new();
        Page? pagina = PaginaCorrente;
        testo.AppendLine($"== {pagina?.Title} == ({pagina?.GetType().Name})");
        if (pagina != null)
            Descrivi(pagina, testo, "  ");
        if (avviso != null)
        {
            testo.AppendLine($"[avviso] {avviso.Titolo}: {avviso.Messaggio}");
            for (int i = 0; i < avviso.Pulsanti.Count; i++)
                testo.AppendLine($"  ({i + 1}) {avviso.Pulsanti[i]}");
            if (avviso.Prompt)
                testo.AppendLine("  (type testo)");
        }
        return testo.ToString();
    });

    private void Descrivi(Element elemento, StringBuilder testo, string rientro)
    {
        if (elemento is VisualElement visuale && !visuale.IsVisible)
            return;
        if (elemento is View vista && vista.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
        {
            pulsanti.Add(vista);
            testo.AppendLine($"{rientro}[pulsante {pulsanti.Count}] {TestoDi(vista)}");
            return;
        }
        switch (elemento)
        {
            case Label etichetta when !string.IsNullOrEmpty(etichetta.Text):
                testo.AppendLine($"{rientro}{etichetta.Text}");
                return;
            case Entry campo:
                campi.Add(campo);
                testo.AppendLine($"{rientro}[campo {campi.Count}] {campo.Placeholder}: {(campo.IsPassword ? new string('*', campo.Text?.Length ?? 0) : campo.Text)}");
                return;
            case Button pulsante:
                pulsanti.Add(pulsante);
                testo.AppendLine($"{rientro}[pulsante {pulsanti.Count}] {pulsante.Text}{(pulsante.IsEnabled ? "" : " (disabilitato)")}");
                return;
            case ImageButton immagine:
                pulsanti.Add(immagine);
                testo.AppendLine($"{rientro}[pulsante {pulsanti.Count}] ({(immagine.Source as FileImageSource)?.File})");
                return;
            case SelectableItemsView elenco:
                liste.Add(elenco);
                testo.AppendLine($"{rientro}[lista {liste.Count}]");
                int riga = 0;
                foreach (object voce in elenco.ItemsSource?.Cast<object>() ?? [])
                    testo.AppendLine($"{rientro}  {++riga}. {TestoRiga(elenco, voce)}{(Equals(voce, elenco.SelectedItem) ? "  <" : "")}");
                return;
        }
        foreach (IVisualTreeElement figlio in ((IVisualTreeElement)elemento).GetVisualChildren())
        {
            if (figlio is Element figlioElemento)
                Descrivi(figlioElemento, testo, rientro);
        }
    }

    /// <summary>The row as its item template shows it, else the item's text.</summary>
    private static string TestoRiga(ItemsView elenco, object voce)
    {
        DataTemplate? modello = elenco.ItemTemplate is DataTemplateSelector selettore ? selettore.SelectTemplate(voce, elenco) : elenco.ItemTemplate;
        if (modello?.CreateContent() is not View contenuto)
            return voce.ToString() ?? "";
        contenuto.BindingContext = voce;
        return string.Join(" | ", Testi(contenuto).Where(t => !string.IsNullOrEmpty(t)));
    }

    private static IEnumerable<string?> Testi(Element elemento) => elemento switch
    {
        Label etichetta => [etichetta.Text],
        Button pulsante => [pulsante.Text],
        _ => ((IVisualTreeElement)elemento).GetVisualChildren().OfType<Element>().SelectMany(Testi)
    };

    private static string TestoDi(object elemento) => elemento switch
    {
        Button pulsante => pulsante.Text,
        ImageButton immagine => (immagine.Source as FileImageSource)?.File ?? "",
        Element vista => string.Join(" ", Testi(vista)),
        _ => ""
    };

    #endregion

    #region Avvisi

    /// <summary>An alert, action sheet or prompt, answered by one of its buttons (or, for a prompt, by typed text).</summary>
    public sealed class Avviso(string? titolo, string? messaggio, List<string> pulsanti, bool prompt, Action<string> rispondi)
    {
        public string? Titolo { get; } = titolo;
        public string? Messaggio { get; } = messaggio;
        public List<string> Pulsanti { get; } = pulsanti;
        public bool Prompt { get; } = prompt;
        public void Rispondi(string scelta) => rispondi(scelta);
    }

    private Task<bool> Alert(Page pagina, AlertArguments argomenti)
    {
        TaskCompletionSource<bool> esito = new();
        List<string> pulsanti = new[] { argomenti.Accept, argomenti.Cancel }.Where(p => p != null).ToList()!;
        avviso = new Avviso(argomenti.Title, argomenti.Message, pulsanti, false, scelta => esito.TrySetResult(scelta == argomenti.Accept));
        return esito.Task;
    }

    private Task<string> ActionSheet(Page pagina, ActionSheetArguments argomenti)
    {
        TaskCompletionSource<string> esito = new();
        List<string> pulsanti = argomenti.Buttons.Concat(new[] { argomenti.Destruction, argomenti.Cancel }).Where(p => p != null).ToList()!;
        avviso = new Avviso(argomenti.Title, null, pulsanti, false, scelta => esito.TrySetResult(scelta));
        return esito.Task;
    }

    private Task<string> Prompt(Page pagina, PromptArguments argomenti)
    {
        TaskCompletionSource<string> esito = new();
        avviso = new Avviso(argomenti.Title, argomenti.Message, new List<string> { argomenti.Cancel }, true, scelta => esito.TrySetResult(scelta == argomenti.Cancel ? null! : scelta));
        return esito.Task;
    }

    #endregion

    #region Gestori

    /// <summary>The app's services plus the alert answers the window's alert manager asks for.</summary>
    private sealed class Servizi(IServiceProvider app, Dispositivo dispositivo) : IServiceProvider, IKeyedServiceProvider
    {
        public object? GetService(Type serviceType) => app.GetService(serviceType);

        public object? GetKeyedService(Type serviceType, object? serviceKey) => serviceKey switch
        {
            "Microsoft.Maui.Controls.DisplayAlert" => new Func<Page, AlertArguments, Task<bool>>(dispositivo.Alert),
            "Microsoft.Maui.Controls.DisplayActionSheet" => new Func<Page, ActionSheetArguments, Task<string>>(dispositivo.ActionSheet),
            "Microsoft.Maui.Controls.DisplayPrompt" => new Func<Page, PromptArguments, Task<string>>(dispositivo.Prompt),
            _ => (app as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey)
        };

        public object GetRequiredKeyedService(Type serviceType, object? serviceKey) => GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service {serviceType} {serviceKey}");
    }

    /// <summary>A plain handler with no platform view behind it.</summary>
    private sealed class Gestore<T> : ElementHandler<T, object>, IViewHandler where T : class, IElement
    {
        public Gestore(IServiceProvider servizi) : base(new PropertyMapper<T, Gestore<T>>())
        {
            SetMauiContext(new MauiContext(servizi));
        }

        protected override object CreatePlatformElement() => new object();

        public bool HasContainer { get; set; }
        public object? ContainerView => null;
        IView? IViewHandler.VirtualView => VirtualView as IView;
        public Size GetDesiredSize(double widthConstraint, double heightConstraint) => Size.Zero;
        public void PlatformArrange(Rect frame) { }
    }

    #endregion
}
