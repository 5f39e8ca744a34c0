using Android.Content;

namespace SyroTo;

/// <summary>
/// Lettura comandata dai tasti L1/R1: chiede allo scanner di DataWedge una lettura software.
/// </summary>
public static class DataCollectionEmulatorScanner
{
    private static bool chiuso;

    public static void StartRead()
    {
        if (chiuso)
            return;
        Intent intent = new Intent("com.symbol.datawedge.api.ACTION");
        intent.PutExtra("com.symbol.datawedge.api.SOFT_SCAN_TRIGGER", "START_SCANNING");
        Android.App.Application.Context.SendBroadcast(intent);
    }

    public static void Shutdown()
    {
        chiuso = true;
    }
}
