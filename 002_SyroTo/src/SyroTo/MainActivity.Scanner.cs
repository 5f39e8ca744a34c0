using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Honeywell.AIDC.CrossPlatform;
using System.Collections.Concurrent;

namespace SyroTo
{
    public partial class MainActivity : MauiAppCompatActivity
    {
        /// <summary>
        /// Last known window focus; it tells a real loss of focus apart from a repeated false, so
        /// the barcode shutter opens only on a true-to-false transition.
        /// </summary>
        private bool mHasFocus = false;

        private readonly HoneywellScanner honeywell = new HoneywellScanner();

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);

            // se c'e' stata una transizione da focus attivo a non focus alzo la saracinesca siamo andati in pausa
            if (!hasFocus && mHasFocus) SaracinescaBarcode.SetOpen(true);
            // altrimenti se ho ripreso il fuoco e la saracinesca era alzata la riabbasso
            else if (hasFocus && SaracinescaBarcode.IsOpen()) SaracinescaBarcode.SetOpen(false);

            mHasFocus = hasFocus;
            // Decoders are re-enabled on every focus change, gained or lost.
            honeywell.EnableC39Decoder();
            honeywell.EnableC128Decoder();
            honeywell.EnableC93Decoder();
            honeywell.EnableGS1128Decoder();
            honeywell.EnableI25Decoder();
            honeywell.EnableQRCodeDecoder();
            honeywell.EnableNativeCode128();
        }

        /// <summary>
        /// Handlers are static, so a page that fails to unsubscribe stays reachable from here.
        /// </summary>
        public void OnBarcodeScanned(string barcode)
        {
            // se a qualcuno è registrato all'evento di MainActivity, allora gli passo il bar
            BarcodeScanned?.Invoke(barcode);
        }
    }
}
