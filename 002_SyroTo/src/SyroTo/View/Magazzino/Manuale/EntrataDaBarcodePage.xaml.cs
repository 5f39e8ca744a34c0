/*
 * A page that passes barcodes from two scan sources and key sequences from the shortcut detector
 * to its view model, and shows either a vertical or a horizontal container depending on the global
 * screen orientation. Handlers attach in OnAppearing and detach in OnDisappearing, so the static
 * events stop calling this page once it leaves the screen.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using SyroTo.Classi;
using SyroTo.Platforms.Receiver;
using SyroTo.ViewModel.Magazzino.Manuale;

namespace SyroTo.View.Magazzino.Manuale
{
    public partial class EntrataDaBarcodePage : ContentPage
    {
        /// <summary>
        /// Serves as the binding context and also receives every scan and sequence.
        /// </summary>
        private readonly EntrataDaBarcodeViewModel viewModel;
        /// <summary>
        /// Orientation last applied by AggiornaLayout, kept so that resizes which keep the same
        /// orientation skip the relayout.
        /// </summary>
        private string orientamento;

        public EntrataDaBarcodePage(EntrataDaBarcodeViewModel Vm)
        {
            InitializeComponent();
            BindingContext = viewModel = Vm;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Layout is redone only when the orientation differs from the one last applied; the
            // field starts null, so the first allocation with a height lays out unless the global
            // value is also null.
            if (height <= 0 || orientamento == Globale.SchermoOrientamento)
            {
                return;
            }
            AggiornaLayout(height);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each attach has a matching detach in OnDisappearing, so repeated appearances don't
            // stack duplicate handlers.
            BarcodeReceiver.OnScann += OnReceiverScan;
            MainActivity.BarcodeScanned += OnBarcodeScanned;
            Globale.ShortcutDetector.SequenceDetected += OnSequenceDetected;
        }

        protected override void OnDisappearing()
        {
            BarcodeReceiver.OnScann -= OnReceiverScan;
            MainActivity.BarcodeScanned -= OnBarcodeScanned;
            Globale.ShortcutDetector.SequenceDetected -= OnSequenceDetected;
            base.OnDisappearing();
        }

        private void OnBarcodeScanned(string barcode)
        {
            // The handler starts processing on a background task and returns without waiting for
            // it.
            Task.Run(async () => await viewModel.ElaboraBarcode(barcode));
        }

        private void OnReceiverScan(string data, string tipo)
        {
            // The tipo argument is ignored; only the scanned text goes to the same processing as
            // the other source.
            Task.Run(async () => await viewModel.ElaboraBarcode(data));
        }

        private void OnSequenceDetected(object sender, string sequenza)
        {
            // Unlike the scan handlers, this runs on the raising thread and waits for the view
            // model to finish.
            viewModel.GestisciSequenza(sequenza);
        }

        private void AggiornaLayout(double altezza)
        {
            // Stored before branching so the next OnSizeAllocated with the same orientation
            // returns early.
            orientamento = Globale.SchermoOrientamento;
            // Only a match with the table string gives the vertical layout; any other value, null
            // included, gives the horizontal one.
            if (orientamento == StringTable.Lookup(47495))
            {
                ContainerVerticale.IsVisible = true;
                ContainerOrizzontale.IsVisible = false;
                if (altezza > 0)
                {
                    // Leaves 50 units below the grid, so a height of 800 requests 750.
                    DataGrid_InfoVerticale.HeightRequest = altezza - 50;
                }
            }
            else
            {
                ContainerVerticale.IsVisible = false;
                ContainerOrizzontale.IsVisible = true;
                if (altezza > 0)
                {
                    DataGrid_InfoOrizzontale.HeightRequest = altezza;
                }
            }
        }
    }
}
