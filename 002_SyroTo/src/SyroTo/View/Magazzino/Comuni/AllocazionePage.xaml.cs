/*
 * Shows allocation data from the view model passed in, sizing its grid to the page height. While
 * visible, it forwards barcode scans from two sources and shortcut sequences to that view model.
 */
namespace SyroTo.View.Magazzino.Comuni {
    public partial class AllocazionePage : global::Microsoft.Maui.Controls.ContentPage {
        readonly global::SyroTo.ViewModel.Magazzino.Comuni.AllocazioneViewModel viewModel;
        public AllocazionePage (global::SyroTo.ViewModel.Magazzino.Comuni.AllocazioneViewModel Vm) {
            InitializeComponent ();
            BindingContext = viewModel = Vm;
        }
        protected override void OnSizeAllocated (double width, double height)
        {
            // Skipped for zero or negative heights before layout; otherwise the grid takes all but
            // 50 units, so a height of 800 gives 750.
            if (height > 0)
            {
                DataGrid_Info.HeightRequest = height - 50;
            }
            base.OnSizeAllocated (width, height);
        }
        protected override void OnAppearing () {
            base.OnAppearing ();
            // Handlers are attached on each appearance and removed in OnDisappearing. Without that
            // removal, repeated visits would stack handlers, and one scan would call
            // BarCodeRilevato several times.
            global::SyroTo.Platforms.Receiver.BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
            global::SyroTo.MainActivity.BarcodeScanned += OnBarcodeScanned;
            global::SyroTo.Classi.Globale.ShortcutDetector.SequenceDetected += OnShortcutSequence;
        }
        protected override void OnDisappearing () {
            global::SyroTo.Platforms.Receiver.BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
            global::SyroTo.MainActivity.BarcodeScanned -= OnBarcodeScanned;
            global::SyroTo.Classi.Globale.ShortcutDetector.SequenceDetected -= OnShortcutSequence;
            base.OnDisappearing ();
        }
        private void OnBarcodeScanned (string barcode)
        {
            // The lookup runs off the caller's thread and the task is discarded, so exceptions are
            // not observed here.
            _ = global::System.Threading.Tasks.Task.Run (async () => await viewModel.BarCodeRilevato (barcode));
        }
        private void BarcodeReceiver_OnScann(string barcode, string tipo)
        {
            // The scan type is ignored, so both sources take the same path.
            _ = global::System.Threading.Tasks.Task.Run (async () => await viewModel.BarCodeRilevato (barcode));
        }
        private void OnShortcutSequence(object sender, string seq)
        {
            viewModel.Shortcut_arrivato(seq);
        }
    }
}
