// Stand-in of the handheld and of the program's start: a console program that starts the app as
// Android does and takes typed commands (tap, type, select, scan, key, press, back, show, quit).
// Usage: dotnet run --project stubs/Device -- [--brand Honeywell|Zebra|Datalogic|Urovo]
//        [--preferences FILE] [--pref Key=Value ...] [--photo FILE]
using Terminale;

string marca = "Honeywell";
string filePreferenze = Path.Combine(Path.GetTempPath(), "syroto-device-preferences.json");
Dictionary<string, string> preferenze = new();
for (int i = 0; i < args.Length - 1; i++)
{
    switch (args[i])
    {
        case "--brand": marca = args[++i]; break;
        case "--preferences": filePreferenze = args[++i]; break;
        case "--photo": Fotocamera.Immagine = args[++i]; break;
        case "--pref":
            string[] coppia = args[++i].Split('=', 2);
            preferenze[coppia[0]] = coppia.Length > 1 ? coppia[1] : "";
            break;
    }
}

Dispositivo dispositivo = Dispositivo.Avvia(marca, filePreferenze, preferenze);
Console.WriteLine(dispositivo.Schermo());
while (true)
{
    Console.Write("> ");
    string? riga = Console.ReadLine();
    if (riga == null || riga.Trim() == "quit")
        break;
    Console.WriteLine(dispositivo.Esegui(riga));
}
dispositivo.Chiudi();
