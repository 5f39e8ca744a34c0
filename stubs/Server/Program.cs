// Stand-in of the warehouse web service (not the real server): answers each POST with the JSON
// file named after the request path in the data folder given on the command line, and logs each
// request. It holds no business logic; a path with no data file answers 404.
// Usage: dotnet run --project stubs/Server -- <data folder> [port, default 5080]
using System.Net;
using System.Text;

string cartella = Path.GetFullPath(args.Length > 0 ? args[0] : "data");
int porta = args.Length > 1 ? int.Parse(args[1]) : 5080;

using HttpListener listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{porta}/");
listener.Start();
Console.WriteLine($"server stand-in on http://127.0.0.1:{porta}/ answering from {cartella}");

while (true)
{
    HttpListenerContext contesto = await listener.GetContextAsync();
    HttpListenerRequest richiesta = contesto.Request;
    using HttpListenerResponse risposta = contesto.Response;
    risposta.KeepAlive = false;
    string corpo = await new StreamReader(richiesta.InputStream, Encoding.UTF8).ReadToEndAsync();
    string percorso = string.Join('/', Uri.UnescapeDataString(richiesta.Url!.AbsolutePath).Split('/', StringSplitOptions.RemoveEmptyEntries));
    string file = Path.Combine(cartella, percorso + ".json");

    if (richiesta.HttpMethod == "POST" && File.Exists(file))
    {
        byte[] dati = await File.ReadAllBytesAsync(file);
        risposta.ContentType = "application/json";
        await risposta.OutputStream.WriteAsync(dati);
        Console.WriteLine($"{richiesta.HttpMethod} /{percorso} 200 {corpo}");
    }
    else
    {
        risposta.StatusCode = (int)HttpStatusCode.NotFound;
        Console.WriteLine($"{richiesta.HttpMethod} /{percorso} 404 (no {percorso}.json) {corpo}");
    }
    Console.Out.Flush();
}
