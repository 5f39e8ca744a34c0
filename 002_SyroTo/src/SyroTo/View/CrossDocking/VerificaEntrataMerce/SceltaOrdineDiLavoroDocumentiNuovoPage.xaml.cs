/*
 * Page that binds its view model, sizes its data grid to the page height, and while visible
 * forwards barcode scans from two sources and detected key sequences to the view model. Handlers
 * are attached in OnAppearing and detached in OnDisappearing, so each appearance has one
 * subscription per event and the static events stop calling into a hidden page.
 */
using SyroTo.Classi.CustomControls;
using static SyroTo.Classi.Globale;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci;
using ZXing.Net.Maui.Controls;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace SyroTo.View.CrossDocking.VerificaEntrataMerce;

public partial class SceltaOrdineDiLavoroDocumentiNuovoPage : ContentPage
{
    private readonly SceltaOrdineDiLavoroDocumentiNuovoViewModel Vm;

    public SceltaOrdineDiLavoroDocumentiNuovoPage(SceltaOrdineDiLavoroDocumentiNuovoViewModel Vm)
    {
        InitializeComponent();
        // One instance serves as both binding context and handler target, so bindings and scans
        // act on the same state.
        BindingContext = this.Vm = Vm;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        // Skipping non-positive heights keeps the request from going negative.
        if (height > 0)
        {
            // Leaves an 18-unit margin; a 600-high page gives the grid 582.
            DataGrid_Info.HeightRequest = height - 18;
        }

        base.OnSizeAllocated(width, height);
    }


    protected override void OnAppearing()

    {
        base.OnAppearing();
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += MainActivity_BarcodeScanned;
        ShortcutDetector.SequenceDetected += ShortcutDetector_SequenceDetected;

    }

    protected override void OnDisappearing()
    {
        // Each removal mirrors an addition in OnAppearing.
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= MainActivity_BarcodeScanned;
        ShortcutDetector.SequenceDetected -= ShortcutDetector_SequenceDetected;
        base.OnDisappearing();


    }
  

    void MainActivity_BarcodeScanned(string barcode)
    {
        // Runs the scan on the thread pool.
        Task.Run(async () => await Vm.ManageScann(barcode));
    }

    void BarcodeReceiver_OnScann(string barcode, string tipo)
    {
        // The scan type is ignored, so both sources are handled the same way.
        Task.Run(async () => await Vm.ManageScann(barcode));
    }

    // Metodo invocato quando viene riconosciuta la sequenza nel ShortcutDetector
    private void ShortcutDetector_SequenceDetected(object sender, string e)
    {
        // Unlike scans, sequences run on the UI dispatcher.
        App.Current.Dispatcher.Dispatch(async () => await Vm.GestisciSequenza(e));
    }
}
