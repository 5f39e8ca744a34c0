using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Honeywell.AIDC.CrossPlatform;
using System.Collections.Concurrent;

namespace SyroTo
{
    [Activity(
    Theme = "@style/Maui.SplashTheme",
    MainLauncher = true,
    ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density
)]
    public class MainActivity : MauiAppCompatActivity
    {
        /// <summary>
        /// Last known window focus; it tells a real loss of focus apart from a repeated false, so
        /// the barcode shutter opens only on a true-to-false transition.
        /// </summary>
        private bool mHasFocus = false;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Awaited after base.OnCreate because the view must exist first; as async void, any
            // exception here is not observed by the caller.
            await honeywell.WaitForHoneywellServiceAsync();
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);

            // se c'e' stata una transizione da focus attivo a non focus alzo la saracinesca siamo andati in pausa
            if (!hasFocus && mHasFocus) SaracinescaBarcode.SetOpen(true);
            // altrimenti se ho ripreso il fuoco e la saracinesca era alzata la riabbasso
            else if (hasFocus && !SaracinescaBarcode.IsOpen()) SaracinescaBarcode.SetOpen(false);

            mHasFocus = hasFocus;
            // Decoders are re-enabled on every focus change, gained or lost.
            honeywell.EnableC38Decoder();
            honeywell.EnableC128Decoder();
            honeywell.EnableC93Decoder();
            honeywell.EnableGS1128Decoder();
            honeywell.EnableI25Decoder();
            honeywell.EnableQRCodeDecoder();
            honeywell.EnableNativeCode128();
        }

        /// To listen for the scanned data in Hardware Buttons.
        public override bool DispatchKeyEvent(KeyEvent e)
        {
            // The shortcut detector sees every key event, up and down, before the L1/R1 check, so
            // sequences are tracked even while scanning.
            bool shortcutResult = s.InvokeShortcutDetector(e);
            if (e.Action == KeyEventActions.Down)
            {
                if (e.KeyCode == Keycode.ButtonL1 || e.KeyCode == Keycode.ButtonR1)
                {
                    DataCollectionEmulatorScanner.StartRead();
                }
            }
            // The base dispatch is skipped when the detector reports it handled the key.
            return shortcutResult || base.DispatchKeyEvent(e);
        }

        /// Stop Hw Scanning When the App is Closed
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Drained after base.OnDestroy and before the readers shut down.
            SaracinescaBarcode.DrainOpen();
            honeywell.Shutdown();
            DataCollectionEmulatorScanner.Shutdown();
        }

        public static event Action<string>? BarcodeScanned;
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
