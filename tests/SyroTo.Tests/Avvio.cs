using Terminale;

namespace SyroTo.Tests;

/// <summary>
/// Starts the app on the device stand-in, as stubs/Device does, with its own preferences file;
/// closing it pauses and destroys the activity.
/// </summary>
public sealed class Avvio : IDisposable
{
    private readonly string filePreferenze = Path.GetTempFileName();

    public Avvio(string marca = "Honeywell", IDictionary<string, string>? preferenze = null, string? file = null)
    {
        if (file != null)
            filePreferenze = file;
        else
            File.Delete(filePreferenze);
        Dispositivo = Dispositivo.Avvia(marca, filePreferenze, preferenze);
    }

    public Dispositivo Dispositivo { get; }

    public string FilePreferenze => filePreferenze;

    public Page? Pagina => Dispositivo.Pagina;

    public void Dispose() => Dispositivo.Chiudi();
}
