/*
 * A page bound to a view model that forwards barcode scans from two static sources, plus detected
 * shortcut sequences, to that view model only while it is shown. It also sizes the data grid to
 * the page height. The handlers are attached in OnAppearing and detached in OnDisappearing.
 */
using CommunityToolkit.Maui.Core;
using SyroTo.Classi.CustomControls;
using static SyroTo.Classi.Globale;
using SyroTo.ViewModel.CrossDocking.Comuni;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using System.Diagnostics.CodeAnalysis;

namespace SyroTo.View.CrossDocking.Comuni
{
    public partial class UdmCaratteristicheModificaPage : ContentPage
    {
        private readonly UdmCaratteristicheModificaViewModel vm;

        public UdmCaratteristicheModificaPage(UdmCaratteristicheModificaViewModel Vm)
        {
            InitializeComponent();

            // The field and the BindingContext hold the same instance, so XAML bindings and event
            // handlers act on one view model.
            BindingContext = vm = Vm;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // Leaves 50 units for the rest of the page, e.g. a height of 600 gives 550;
            // non-positive heights leave the request unchanged.
            if (height > 0) DataGrid_Info.HeightRequest = height - 20 - 30;
            base.OnSizeAllocated(width, height);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            BarcodeReceiver.OnScann += OnScann;
            MainActivity.BarcodeScanned += MainActivity_BarcodeScannerResult;
            ShortcutDetector.SequenceDetected += ShortcutDetector_SequenceDetected;
        }

        protected override void OnDisappearing()
        {
            // The static events would otherwise keep referencing this page and keep calling its
            // handlers after it is hidden.
            BarcodeReceiver.OnScann -= OnScann;
            MainActivity.BarcodeScanned -= MainActivity_BarcodeScannerResult;
            ShortcutDetector.SequenceDetected -= ShortcutDetector_SequenceDetected;

            base.OnDisappearing();
        }

        private void MainActivity_BarcodeScannerResult(string codice)
        {
            // Hands the scan to the thread pool, so the event source is not blocked while the view
            // model processes the code.
            Task.Run(async () =>
            {
                await vm.ScansioneEseguita(codice);
            });
        }

        private void OnScann(string codice, string TipoLettura)
        {
            // The read type is ignored; both scanner sources take the same path.
            Task.Run(async () =>
            {
                await vm.ScansioneEseguita(codice);
            });
        }

        private void ShortcutDetector_SequenceDetected(object? sender, string e)
        {
            vm.GestisciSequenza(e);
        }
    }
}
