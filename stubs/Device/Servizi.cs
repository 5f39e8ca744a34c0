// Stand-ins of what MAUI cannot supply on net10.0 and the Android platform supplies on the
// handheld: the UI thread and its dispatcher, Preferences (kept in a JSON file), DeviceInfo (the
// brand given at start) and the platform's named font sizes.
using System.Collections.Concurrent;
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;

namespace Terminale;

/// <summary>
/// The handheld's UI thread: one thread running queued work, with its own synchronization context
/// so awaits resume on it.
/// </summary>
public sealed class ThreadInterfaccia : IDispatcher, IDispatcherProvider
{
    private readonly BlockingCollection<Action> coda = new();
    private readonly Thread thread;
    private int inCorso;

    public ThreadInterfaccia()
    {
        thread = new Thread(Esegui) { IsBackground = true, Name = "UI" };
        thread.Start();
    }

    public bool IsDispatchRequired => Thread.CurrentThread != thread;

    /// <summary>No work is queued or running.</summary>
    public bool Inattivo => coda.Count == 0 && Volatile.Read(ref inCorso) == 0;

    public bool Dispatch(Action action)
    {
        coda.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => coda.Add(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new Timer(this);

    public IDispatcher? GetForCurrentThread() => this;

    /// <summary>Runs the function on the UI thread and waits for its task.</summary>
    public T Invoca<T>(Func<T> funzione)
    {
        if (!IsDispatchRequired)
            return funzione();
        TaskCompletionSource<T> esito = new();
        Dispatch(() =>
        {
            try { esito.SetResult(funzione()); }
            catch (Exception ex) { esito.SetException(ex); }
        });
        return esito.Task.GetAwaiter().GetResult();
    }

    public void Invoca(Action azione) => Invoca(() => { azione(); return true; });

    /// <summary>Waits until the UI has had no work for the given time (network replies included).</summary>
    public void AttendiQuiete(int millisecondi = 400, int massimo = 15000)
    {
        DateTime limite = DateTime.Now.AddMilliseconds(massimo);
        DateTime quieteDa = DateTime.Now;
        while (DateTime.Now < limite)
        {
            Thread.Sleep(20);
            if (!Inattivo)
                quieteDa = DateTime.Now;
            else if ((DateTime.Now - quieteDa).TotalMilliseconds >= millisecondi)
                return;
        }
    }

    private void Esegui()
    {
        SynchronizationContext.SetSynchronizationContext(new Contesto(this));
        foreach (Action azione in coda.GetConsumingEnumerable())
        {
            Interlocked.Increment(ref inCorso);
            try { azione(); }
            catch (Exception ex)
            {
                for (Exception? e = ex; e != null; e = e.InnerException)
                    Console.WriteLine($"[errore] {e.GetType().Name}: {e.Message}");
            }
            finally { Interlocked.Decrement(ref inCorso); }
        }
    }

    private sealed class Contesto(ThreadInterfaccia ui) : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object? state) => ui.Dispatch(() => d(state));
        public override void Send(SendOrPostCallback d, object? state) => ui.Invoca(() => d(state));
    }

    private sealed class Timer(ThreadInterfaccia ui) : IDispatcherTimer
    {
        private System.Threading.Timer? timer;
        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;
        public event EventHandler? Tick;

        public void Start()
        {
            timer = new System.Threading.Timer(_ => ui.Dispatch(() =>
            {
                Tick?.Invoke(this, EventArgs.Empty);
                if (!IsRepeating)
                    Stop();
            }), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }
    }
}

/// <summary>Preferences kept in a JSON file, so they are there at the next start.</summary>
public sealed class Preferenze(string file) : IPreferences
{
    private readonly Dictionary<string, JsonElement> valori = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))! : new();

    public bool ContainsKey(string key, string? sharedName = null) => valori.ContainsKey(key);

    public void Remove(string key, string? sharedName = null)
    {
        valori.Remove(key);
        Salva();
    }

    public void Clear(string? sharedName = null)
    {
        valori.Clear();
        Salva();
    }

    public void Set<T>(string key, T value, string? sharedName = null)
    {
        valori[key] = JsonSerializer.SerializeToElement(value);
        Salva();
    }

    public T Get<T>(string key, T defaultValue, string? sharedName = null) => valori.TryGetValue(key, out JsonElement valore) ? valore.Deserialize<T>()! : defaultValue;

    private void Salva() => File.WriteAllText(file, JsonSerializer.Serialize(valori));
}

/// <summary>The handheld's identity: the brand given at start.</summary>
public sealed class InfoDispositivo(string marca) : IDeviceInfo
{
    public string Model => "Handheld";
    public string Manufacturer => marca;
    public string Name => "SyroTo device";
    public string VersionString => "14";
    public Version Version => new(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Physical;
}

/// <summary>Named font sizes, as the Android platform gives them.</summary>
public sealed class DimensioniFont : IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small => 14,
        NamedSize.Medium => 17,
        NamedSize.Large => 22,
        _ => 14
    };
}

public static class Installazione
{
    /// <summary>Installs the services above where MAUI keeps its own (their setters are internal).</summary>
    public static void Installa(ThreadInterfaccia ui, string filePreferenze, string marca)
    {
        DispatcherProvider.SetCurrent(ui);
        Imposta(typeof(Preferences), "SetDefault", new Preferenze(filePreferenze));
        Imposta(typeof(DeviceInfo), "SetCurrent", new InfoDispositivo(marca));
        Imposta(typeof(MediaPicker), "SetDefault", new Fotocamera());
        DependencyService.RegisterSingleton<IFontNamedSizeService>(new DimensioniFont());
    }

    private static void Imposta(Type tipo, string metodo, object valore) =>
        tipo.GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [valore]);
}
