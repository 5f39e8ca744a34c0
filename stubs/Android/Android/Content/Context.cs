// Stand-in of Android.Content (Mono.Android): contexts, intents and broadcast receivers. A broadcast
// sent through any context reaches every registered receiver whose filter matches its action and
// categories, as the Android system does.
namespace Android.Content;

public class Context
{
    private static readonly List<(Context Contesto, BroadcastReceiver Ricevitore, IntentFilter Filtro)> registrati = new();

    /// <summary>Path of the installed package file.</summary>
    public virtual string PackageCodePath { get; set; } = "";

    public Intent? RegisterReceiver(BroadcastReceiver? receiver, IntentFilter? filter) => RegisterReceiver(receiver, filter, 0);

    public Intent? RegisterReceiver(BroadcastReceiver? receiver, IntentFilter? filter, ReceiverFlags flags)
    {
        lock (registrati)
            registrati.Add((this, receiver!, filter!));
        return null;
    }

    public void UnregisterReceiver(BroadcastReceiver? receiver)
    {
        lock (registrati)
        {
            int indice = registrati.FindIndex(r => r.Contesto == this && r.Ricevitore == receiver);
            if (indice < 0)
                throw new ArgumentException("Receiver not registered");
            registrati.RemoveAt(indice);
        }
    }

    public virtual void SendBroadcast(Intent? intent)
    {
        List<(Context Contesto, BroadcastReceiver Ricevitore, IntentFilter Filtro)> destinatari;
        lock (registrati)
            destinatari = registrati.Where(r => r.Filtro.Matches(intent!)).OrderByDescending(r => r.Filtro.Priority).ToList();
        foreach (var r in destinatari)
            r.Ricevitore.OnReceive(r.Contesto, intent);
    }
}

public class ContextWrapper : Context
{
}

public abstract class BroadcastReceiver
{
    public abstract void OnReceive(Context? context, Intent? intent);
}

public class Intent
{
    private readonly Dictionary<string, string?> extras = new();

    public Intent(string? action) => Action = action;

    public string? Action { get; set; }

    public ICollection<string> Categories { get; } = new List<string>();

    public Intent AddCategory(string? category)
    {
        Categories.Add(category!);
        return this;
    }

    public Intent PutExtra(string? name, string? value)
    {
        extras[name!] = value;
        return this;
    }

    public string? GetStringExtra(string? name) => name != null && extras.TryGetValue(name, out string? valore) ? valore : null;
}

public class IntentFilter
{
    private readonly List<string> categorie = new();

    public IntentFilter(string? action) => Action = action;

    public string? Action { get; }

    public int Priority { get; set; }

    public IEnumerable<string> Categories => categorie;

    public void AddCategory(string? category)
    {
        if (!categorie.Contains(category!))
            categorie.Add(category!);
    }

    /// <summary>The action is the same and every category of the intent is in the filter.</summary>
    public bool Matches(Intent intent) => intent.Action == Action && intent.Categories.All(categorie.Contains);
}

public enum IntentFilterPriority
{
    LowPriority = -1000,
    HighPriority = 1000
}

[Flags]
public enum ReceiverFlags
{
    VisibleToInstantApps = 1,
    Exported = 2,
    NotExported = 4
}
