namespace SyroTo;

/// <summary>
/// Scanner integrato Honeywell: attesa del servizio e simbologie abilitate.
/// </summary>
public class HoneywellScanner
{
    /// <summary>
    /// Simbologie abilitate.
    /// </summary>
    private readonly HashSet<string> decoder = new HashSet<string>();

    public Task WaitForHoneywellServiceAsync() => Task.CompletedTask;

    public void EnableC39Decoder() => decoder.Add("Code39");
    public void EnableC128Decoder() => decoder.Add("Code128");
    public void EnableC93Decoder() => decoder.Add("Code93");
    public void EnableGS1128Decoder() => decoder.Add("GS1-128");
    public void EnableI25Decoder() => decoder.Add("Interleaved2of5");
    public void EnableQRCodeDecoder() => decoder.Add("QRCode");
    public void EnableNativeCode128() => decoder.Add("NativeCode128");

    public void Shutdown() => decoder.Clear();
}
