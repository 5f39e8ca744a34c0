using System.Collections.Concurrent;
using SyroTo.Platforms.Receiver;

namespace SyroTo;

/// <summary>
/// Saracinesca delle letture: alzata quando l'applicazione perde il fuoco; le letture che arrivano
/// intanto sono trattenute e consegnate quando la saracinesca si riabbassa.
/// </summary>
public static class SaracinescaBarcode
{
    private static volatile bool aperta;
    private static readonly ConcurrentQueue<(string Barcode, string Tipo)> trattenute = new();

    public static bool IsOpen() => aperta;

    public static void SetOpen(bool valore)
    {
        aperta = valore;
        if (!aperta)
        {
            while (trattenute.TryDequeue(out var lettura))
                BarcodeReceiver.Invia(lettura.Barcode, lettura.Tipo);
        }
    }

    /// <summary>
    /// Scarta le letture trattenute e riabbassa la saracinesca.
    /// </summary>
    public static void DrainOpen()
    {
        trattenute.Clear();
        aperta = false;
    }

    /// <summary>
    /// Trattiene la lettura se la saracinesca è alzata.
    /// </summary>
    public static bool Trattieni(string barcode, string tipo)
    {
        if (!aperta)
            return false;
        trattenute.Enqueue((barcode, tipo));
        return true;
    }
}
