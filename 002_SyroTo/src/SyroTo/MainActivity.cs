/*
 * Hosts the app's single Android activity and adapts it to the handheld scanner it runs on. At
 * creation it hashes the installed APK and reads the manufacturer. From that it picks the
 * broadcast action, extra names and scanner setup for Datalogic, Honeywell, Zebra or Urovo
 * devices, and it fixes portrait mode on screens up to 11 inches. The chosen intent filter is
 * registered for the barcode receiver on each resume and released on each pause, so broadcast
 * scans arrive only while the activity is in front. DispatchKeyEvent rebuilds keyboard-wedge scans
 * from fast key bursts and feeds digit or mapped keys to the shortcut detector.
 */
using AndroidX.Core.View;
using Android.App;
using Honeywell.AIDC.CrossPlatform;
using Microsoft.Maui.Storage;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using SyroTo.Classi;
using System.Security.Cryptography;
using System.Text;
using Android.Views;

namespace SyroTo
{
    [Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, LaunchMode = LaunchMode.SingleTop, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
    public partial class MainActivity : MauiAppCompatActivity
    {
        /// <summary>
        /// Barcode broadcast filter built in OnCreate and registered in OnResume; on Urovo devices
        /// it is replaced by a filter for a different action.
        /// </summary>
        IntentFilter intent;
        BarcodeReader barcodeReader;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            var windowInsetsController = ViewCompat.GetWindowInsetsController(Window.DecorView);
            if(windowInsetsController!=null)
            {
                windowInsetsController.Hide(WindowInsetsCompat.Type.SystemBars());
                windowInsetsController.SystemBarsBehavior = (int)WindowInsetsControllerBehavior.ShowTransientBarsBySwipe;
            }
            // The MD5 of the installed APK file is read through the stream and stored as an
            // uppercase hex string.
            string apkPath = Android.App.Application.Context.PackageCodePath;
            using (var fstream = System.IO.File.OpenRead(apkPath))
            {
                using (MD5 md5 = MD5.Create())
                {
                    Globale.HashCode = Convert.ToHexString(md5.ComputeHash(fstream));
                }
                intent = new IntentFilter("android.intent.action.DECODE_DATA");
                intent.Priority = (int)IntentFilterPriority.HighPriority;
                barcodeReader = new BarcodeReader();
                // The brand checks below use Contains on the uppercased manufacturer, so they
                // match any name that includes the brand text.
                Globale.MarcaDispositivo = Microsoft.Maui.Devices.DeviceInfo.Manufacturer.ToUpper();
                if (Globale.MarcaDispositivo.Contains("DATALOGIC"))
                {
                    //questa modifica fa andar bene lo zoom su Memor 20 UC, e anche su Skorpio X4
                    this.SetScreenDensity(2.75f);
                    IntentFilter configFilter = new IntentFilter("android.intent.action.ASSISTANT");
                    configFilter.AddCategory("android.intent.category.DEFAULT");
                    configFilter.AddCategory("android.intent.category.DEFAULT");
                    // From API 33 the exported flag is passed explicitly so the receiver can take
                    // broadcasts from other apps; older versions use the overload without flags.
                    if ((int)Android.OS.Build.VERSION.SdkInt >= 33)
                        RegisterReceiver(Globale.ConfigReceiver, configFilter, ReceiverFlags.Exported);
                    else
                        RegisterReceiver(Globale.ConfigReceiver, configFilter);
                    ScannerController.ConfigDataWedge();
                }
                if (Globale.MarcaDispositivo.Contains("HONEYWELL"))
                {
                    Globale.BarcodeDataString = "DATA";
                    Globale.BarcodeTypeString = "LABEL_TYPE";
                }
                if (Globale.MarcaDispositivo.Contains("ZEBRA"))
                {
                    ScannerController.ConfigZebra();
                    intent.AddCategory("android.intent.category.DEFAULT");
                }
                if (Globale.MarcaDispositivo.Contains("UROVO"))
                {
                    intent = new IntentFilter("com.rfid.SCAN");
                    intent.AddCategory("android.intent.category.DEFAULT");
                    intent.Priority = (int)IntentFilterPriority.HighPriority;
                    Globale.BarcodeDataString = "value";
                    Globale.BarcodeTypeString = "codeId";
                }
                DisplayMetrics schermo = this.Resources.DisplayMetrics;
                // Screen diagonal in inches from pixels over dpi: 1080x2160 px at 420 dpi gives
                // sqrt(2.571² + 5.143²) ≈ 5.75, which is at most 11, so the screen is locked to
                // portrait.
                Globale.SchermoPollici = Math.Sqrt(Math.Pow(schermo.WidthPixels / schermo.Xdpi, 2) + Math.Pow(schermo.HeightPixels / schermo.Ydpi, 2));
                if (Globale.SchermoPollici <= 11)
                    RequestedOrientation = ScreenOrientation.Portrait;
                // base.OnCreate runs after the density, filter and orientation changes above, so
                // they are already in place when the base class builds its content.
                base.OnCreate(savedInstanceState);
            }
            // Because OnCreate is async void, Android regains control at this await, and later
            // lifecycle calls can run before the wait completes.
            await honeywell.WaitForHoneywellServiceAsync();
        }
        protected override void OnResume()
        {
            base.OnResume();
            // Registered here and unregistered in OnPause, so each resume/pause pair adds and
            // removes exactly one registration of the barcode receiver.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 33)
                RegisterReceiver(Globale.BarcodeReceiver, intent, ReceiverFlags.Exported);
            else
                RegisterReceiver(Globale.BarcodeReceiver, intent);
            if (Globale.MarcaDispositivo.Contains("HONEYWELL"))
            {
                ScannerController.HoneyCategoryIntent(barcodeReader);
            }
        }
        protected override void OnPause()
        {
            base.OnPause();
            UnregisterReceiver(Globale.BarcodeReceiver);
            if (Globale.MarcaDispositivo.Contains("ZEBRA"))
            {
                ScannerController.ZebraCategorIntent(barcodeReader);   //serve per far andare i bottoni
            }
        }
        protected override void OnDestroy()
        {
            // Blocks the UI thread until the logout task finishes, so logout completes before
            // receivers are released and the base activity is destroyed.
            Task.Run(() => App.LogoutEsegui()).Wait();
            // The receiver registered in OnCreate is released with the activity.
            if (Globale.MarcaDispositivo.Contains("DATALOGIC"))
                UnregisterReceiver(Globale.ConfigReceiver);
            base.OnDestroy();
            SaracinescaBarcode.DrainOpen();
            honeywell.Shutdown();
            DataCollectionEmulatorScanner.Shutdown();
        }

        public static event Action<string> BarcodeScanned;

        /// <summary>
        /// Collects the characters of one key burst; it is emptied when a scan ends or when the gap
        /// between presses grows too long.
        /// </summary>
        StringBuilder buffer = new StringBuilder();
        /// <summary>
        /// Static, so the last press time is shared by every instance of the activity.
        /// </summary>
        static DateTime lastKeyTime;
        const int TIMEOUT_MS = 50;
        const int MIN_LENGTH = 4;

        public override bool DispatchKeyEvent(KeyEvent? e)
        {
            // 2) Fine sequenza barcode: ENTER o TAB a fine stringa
            if (e.Action == KeyEventActions.Down)
            {
                var now = DateTime.Now;
                // Example: keys A, B, C, D pressed 10 ms apart and then Enter give "ABCD" and fire
                // BarcodeScanned. A press 80 ms after the previous one first clears the buffer and
                // is then itself appended, so it starts the next scan.
                if ((now - lastKeyTime).TotalMilliseconds > TIMEOUT_MS)
                    buffer.Clear();
                lastKeyTime = now;

                if (e.KeyCode == Keycode.Enter || e.KeyCode == Keycode.Tab)
                {
                    var code = buffer.ToString();
                    buffer.Clear();
                    // Codes shorter than MIN_LENGTH, such as "123" followed by Enter, are dropped,
                    // and that Enter or Tab goes on to the checks below and the base dispatcher.
                    if (code.Length >= MIN_LENGTH)
                    {
                        // Raggiunto ENTER/TAB → abbiamo tutto il payload, nessun "rimasuglio"
                        BarcodeScanned?.Invoke(code);
                        // 3) Consuma l'evento per bloccare il Tab globale di Android:
                        return true;
                    }
                }
                else
                {
                    // Carattere barcode (cifra, lettera, simbolo)
                    char c = (char)e.UnicodeChar;
                    // I tasti modificatori (Shift) non hanno carattere
                    if (c != '\0')
                        buffer.Append(c);
                }
            }
            // L1 and R1 presses start a read on the emulator scanner; the event is not consumed
            // here.
            if (e.Action == KeyEventActions.Down && (e.KeyCode == Keycode.ButtonL1 || e.KeyCode == Keycode.ButtonR1))
            {
                DataCollectionEmulatorScanner.StartRead();
            }
            if (e.Action == KeyEventActions.Down)
            {
                // Digit keys reach this check even after they were appended to the scan buffer
                // above.
                string digit = keycodeToDigitString(e.KeyCode);
                if (digit != null)
                {
                    // 3) Questo tasto è un driver di uno shortcut?
                    Globale.ShortcutDetector.PressDigit(digit);

                    // 4) Se non sta componendo, lasciamo scorrere normalmente
                    if (!Globale.ShortcutDetector.SoloShortcutAttivi)
                        return base.DispatchKeyEvent(e);

                    // 5) Altrimenti consumiamo l'evento per bloccare il Tab globale
                    return true;
                }
            }
            return base.DispatchKeyEvent(e);
        }

        /// <summary>
        /// Top-row and numpad digits map to the same string, a few other keys map to single Greek
        /// letters, and every other key returns null so the caller ignores it.
        /// </summary>
        private string? keycodeToDigitString(Android.Views.Keycode keyCode)
        {
            return keyCode switch
            {
                Keycode.Num0 => "0",
                Keycode.Num1 => "1",
                Keycode.Num2 => "2",
                Keycode.Num3 => "3",
                Keycode.Num4 => "4",
                Keycode.Num5 => "5",
                Keycode.Num6 => "6",
                Keycode.Num7 => "7",
                Keycode.Num8 => "8",
                Keycode.Num9 => "9",

                Keycode.Numpad0 => "0",
                Keycode.Numpad1 => "1",
                Keycode.Numpad2 => "2",
                Keycode.Numpad3 => "3",
                Keycode.Numpad4 => "4",
                Keycode.Numpad5 => "5",
                Keycode.Numpad6 => "6",
                Keycode.Numpad7 => "7",
                Keycode.Numpad8 => "8",
                Keycode.Numpad9 => "9",

                Keycode.CtrlLeft => "Δ",
                Keycode.Escape => "Λ",
                Keycode.B => "Β",
                Keycode.R => "Ρ",

                Keycode.W => "Ω",
                Keycode.DpadLeft => "ε",
                Keycode.DpadRight => "ζ",

                _ => null
            };
        }

        /// <summary>
        /// Only lowers density: a device at 3.0 is set to 2.75 for both density and scaled density,
        /// while one at 2.625 is left unchanged.
        /// </summary>
        void SetScreenDensity(float densityValue)
        {
            DisplayMetrics metrics = this.Resources.DisplayMetrics;
            if (metrics.Density > densityValue)
            {
                metrics.Density = densityValue;
                metrics.ScaledDensity = densityValue;
                this.Resources.DisplayMetrics.SetTo(metrics);
            }
        }
    }
}
