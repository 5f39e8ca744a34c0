using Android.Content;

namespace SyroTo.Platforms.Receiver;

/// <summary>
/// Riceve la richiesta di configurazione dei terminali Datalogic e riapplica la configurazione
/// dello scanner.
/// </summary>
public class ConfigReceiver : BroadcastReceiver
{
    public override void OnReceive(Context? context, Intent? intent)
    {
        ScannerController.ConfigDataWedge();
    }
}
