using Android.Content;
using Honeywell.AIDC.CrossPlatform;
using SyroTo.Classi;

namespace SyroTo;

/// <summary>
/// Configurazione degli scanner dei terminali che inviano le letture come intent.
/// </summary>
public static class ScannerController
{
    /// <summary>
    /// Datalogic: le letture arrivano con gli extra dell'intent wedge.
    /// </summary>
    public static void ConfigDataWedge()
    {
        Globale.BarcodeDataString = "com.datalogic.decode.intentwedge.barcode_string";
        Globale.BarcodeTypeString = "com.datalogic.decode.intentwedge.barcode_type";
    }

    /// <summary>
    /// Zebra: le letture arrivano con gli extra di DataWedge.
    /// </summary>
    public static void ConfigZebra()
    {
        Globale.BarcodeDataString = "com.symbol.datawedge.data_string";
        Globale.BarcodeTypeString = "com.symbol.datawedge.label_type";
    }

    /// <summary>
    /// Honeywell: l'applicazione riprende lo scanner, che invia le letture come intent.
    /// </summary>
    public static void HoneyCategoryIntent(BarcodeReader lettore)
    {
        Android.App.Application.Context.SendBroadcast(new Intent("com.honeywell.aidc.action.ACTION_CLAIM_SCANNER"));
    }

    /// <summary>
    /// Rilascia lo scanner quando l'applicazione va in pausa, così i tasti tornano al sistema.
    /// </summary>
    public static void ZebraCategorIntent(BarcodeReader lettore)
    {
        Android.App.Application.Context.SendBroadcast(new Intent("com.honeywell.aidc.action.ACTION_RELEASE_SCANNER"));
    }
}
