using Android.Content;
using SyroTo.Classi;

namespace SyroTo.Platforms.Receiver;

/// <summary>
/// Riceve le letture dello scanner del terminale (broadcast dell'intent impostato da MainActivity) e
/// le passa alla pagina attiva con OnScann(barcode, tipo).
/// </summary>
public class BarcodeReceiver : BroadcastReceiver
{
    public static event Action<string, string> OnScann;

    public override void OnReceive(Context? context, Intent? intent)
    {
        string barcode = intent.GetStringExtra(Globale.BarcodeDataString);
        string tipo = intent.GetStringExtra(Globale.BarcodeTypeString);
        // Con la saracinesca alzata (applicazione in pausa) la lettura è trattenuta.
        if (barcode != null && !SaracinescaBarcode.Trattieni(barcode, tipo))
            Invia(barcode, tipo);
    }

    internal static void Invia(string barcode, string tipo) => OnScann?.Invoke(barcode, tipo);
}
