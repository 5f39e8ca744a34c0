/*
 * Routes barcode scans and key sequences to the view model and swaps between portrait and
 * landscape grid layouts. The page attaches handlers to three static events when it appears and
 * removes them when it disappears, so input reaches the view model only while the page is shown.
 * Layout work runs from OnSizeAllocated through setAltezzaDataGrid, which records the orientation
 * it applied.
 */
using SyroTo.Platforms.Receiver;

namespace SyroTo.View.CrossDocking.UscitaMerce
{
    public partial class UscitaPage : ContentPage
    {
        readonly ViewModel.CrossDocking.UscitaMerce.UscitaViewModel Vm;
        string Orientamento;
        public UscitaPage(ViewModel.CrossDocking.UscitaMerce.UscitaViewModel Vm)
        {
            InitializeComponent();
            BindingContext = this.Vm = Vm;
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Skips the re-layout while the orientation is unchanged, because OnSizeAllocated
            // fires on every size pass. Orientamento starts null, so the first allocation with a
            // height always lays out.
            if (height <= 0 || Orientamento == Classi.Globale.SchermoOrientamento)
                return;
            setAltezzaDataGrid(height);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each += here is matched by a -= in OnDisappearing. Without that removal, every new
            // appearance would add another handler, and one scan would reach BarCodeRilevato
            // several times.
            BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
            MainActivity.BarcodeScanned += OnBarcodeScanned;
            Classi.Globale.ShortcutDetector.SequenceDetected += OnKeySequenceDetected;
        }
        protected override void OnDisappearing()
        {
            BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
            MainActivity.BarcodeScanned -= OnBarcodeScanned;
            Classi.Globale.ShortcutDetector.SequenceDetected -= OnKeySequenceDetected;
            base.OnDisappearing();
        }
        void OnBarcodeScanned(string barcode)
        {
            // Task.Run keeps the scan callback from waiting on the view model. The task is discarded,
            // so exceptions from BarCodeRilevato are not observed here.
            _ = Task.Run(async () => await Vm.BarCodeRilevato(barcode));
        }
        void BarcodeReceiver_OnScann(string barcode, string tipo)
        {
            // Follows the same path as OnBarcodeScanned; the tipo value is not used.
            _ = Task.Run(async () => await Vm.BarCodeRilevato(barcode));
        }
        void OnKeySequenceDetected(object? sender, string value)
        {
            Vm.GestisciSequenza(value);
        }
        void setAltezzaDataGrid(double height)
        {
            // Storing the orientation here is what lets OnSizeAllocated skip later size passes
            // until the orientation changes.
            Orientamento = Classi.Globale.SchermoOrientamento;

            if (Orientamento == Classi.Globale.OrientamentoVerticale)
            {
                ContainerVerticale.IsVisible = true;
                ContainerOrizzontale.IsVisible = false;

                if (height > 0)
                {
                    // For example, a height of 800 requests 750 for the portrait grid, while
                    // landscape uses the full height.
                    DataGrid_InfoVerticale.HeightRequest = height - 50;
                }
            }
            else
            {
                ContainerVerticale.IsVisible = false;
                ContainerOrizzontale.IsVisible = true;

                if (height > 0)
                {
                    DataGrid_InfoOrizzontale.HeightRequest = height;
                }
            }
        }
    }
}
