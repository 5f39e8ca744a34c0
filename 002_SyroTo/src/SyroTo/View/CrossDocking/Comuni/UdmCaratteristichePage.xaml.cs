/*
 * Page that shows a view model's data grid, sized to the page height, and forwards barcode and
 * scanner-shortcut events to that view model while the page is visible; events are subscribed on
 * appearing and unsubscribed on disappearing.
 */
using CommunityToolkit.Mvvm.Input;
using static SyroTo.Classi.Globale;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.CrossDocking.Comuni;
using System.Runtime.CompilerServices;

namespace SyroTo.View.CrossDocking.Comuni
{
    public partial class UdmCaratteristichePage : ContentPage
    {
        private readonly UdmCaratteristicheViewModel _vm;

        public UdmCaratteristichePage(UdmCaratteristicheViewModel Vm)
        {
            InitializeComponent();
            // The XAML bindings and the event handlers use the same view model instance.
            this.BindingContext = _vm = Vm;
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            // Non-positive heights are skipped, so the request never goes negative; for example, a
            // height of 600 gives the grid 550.
            if (height > 0)
                DataGrid_Info.HeightRequest = height - 50;
            base.OnSizeAllocated(width, height);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each subscription here is removed in OnDisappearing, so returning to the page does
            // not add duplicate handlers.
            BarcodeReceiver.OnScann += OnBarcodeReader;
            MainActivity.BarcodeScanned += OnBarcodeScanner;
            ShortcutDetector.SequenceDetected += OnScannerShortcutDetected;
        }
        protected override void OnDisappearing()
        {
            BarcodeReceiver.OnScann -= OnBarcodeReader;
            MainActivity.BarcodeScanned -= OnBarcodeScanner;
            ShortcutDetector.SequenceDetected -= OnScannerShortcutDetected;
            base.OnDisappearing();
        }
        private void OnBarcodeScanner(string barcode)
        {
             // The processing runs on a thread-pool task and is not awaited, so the callback
             // returns at once.
             Task.Run(async () =>await  _vm.ElaboraProvenienzaScannerizzata(barcode));
        }

        private void OnBarcodeReader(string barcode, string tipo)
        {
            // The type argument is ignored, so both scan sources go through the same view-model
            // method.
            Task.Run(async () => await _vm.ElaboraProvenienzaScannerizzata(barcode));
        }
        private void OnScannerShortcutDetected(object sender, string args)
        {
            // Unlike scans, shortcuts run synchronously on the thread that raised the event.
            _vm.Shortcut(args);
        }
    }
}
