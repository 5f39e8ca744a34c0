using SyroTo.Classi;
using SyroTo.Platforms.Receiver;
using SyroTo.View.Base;

namespace SyroTo.Tests;

public class AvvioTests
{
    [Fact]
    public void StartShowsTheFirstStartPageUntilTheServerIsSet()
    {
        using (Avvio senzaServer = new Avvio())
        {
            Assert.IsType<AppShell>(Application.Current!.Windows[0].Page);
            Assert.IsType<ConfigurazioneInizialePage>(senzaServer.Pagina);
        }
        using Avvio conServer = new Avvio(preferenze: new Dictionary<string, string> { ["Url"] = "http://127.0.0.1:5080/" });
        Assert.IsType<LoginPage>(conServer.Pagina);
        Assert.Equal("http://127.0.0.1:5080/", Globale.Url);
    }

    [Theory]
    [InlineData("Honeywell", "DATA")]
    [InlineData("Zebra", "com.symbol.datawedge.data_string")]
    [InlineData("Datalogic", "com.datalogic.decode.intentwedge.barcode_string")]
    [InlineData("Urovo", "value")]
    public void TheBrandsScannerBroadcastReachesOnScann(string marca, string extra)
    {
        using Avvio avvio = new Avvio(marca);
        List<(string, string)> letture = new();
        Action<string, string> lettura = (barcode, tipo) => letture.Add((barcode, tipo));
        BarcodeReceiver.OnScann += lettura;
        try
        {
            avvio.Dispositivo.Esegui("scan 8001234567890 EAN13");
        }
        finally
        {
            BarcodeReceiver.OnScann -= lettura;
        }
        Assert.Equal(extra, Globale.BarcodeDataString);
        Assert.Equal(("8001234567890", "EAN13"), Assert.Single(letture));
    }

    [Fact]
    public void WedgeKeysEndingInEnterRaiseBarcodeScannedAndShortOnesDoNot()
    {
        using Avvio avvio = new Avvio();
        List<string> letture = new();
        Action<string> lettura = letture.Add;
        MainActivity.BarcodeScanned += lettura;
        try
        {
            avvio.Dispositivo.Esegui("key ABC123");
            avvio.Dispositivo.Esegui("key AB1");
        }
        finally
        {
            MainActivity.BarcodeScanned -= lettura;
        }
        Assert.Equal("ABC123", Assert.Single(letture));
    }

    [Fact]
    public void DigitAndSpecialKeysReachTheShortcutDetector()
    {
        using Avvio avvio = new Avvio();
        List<string> sequenze = new();
        EventHandler<string> sequenza = (s, e) => sequenze.Add(e);
        Globale.ShortcutDetector.SequenceDetected += sequenza;
        try
        {
            avvio.Dispositivo.Esegui("press 3");
            avvio.Dispositivo.Esegui("press ESC");
            avvio.Dispositivo.Esegui("press RIGHT");
        }
        finally
        {
            Globale.ShortcutDetector.SequenceDetected -= sequenza;
        }
        Assert.Equal(new[] { "3", Costanti.SCANS, Costanti.DOWN }, sequenze);
    }
}
