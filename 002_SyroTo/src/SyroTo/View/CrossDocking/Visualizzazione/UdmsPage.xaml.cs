/*
 * Shows a view-model-bound data grid that fills the page height, and while the page is visible
 * forwards barcodes from two scan sources and detected shortcut sequences to the view model.
 * Subscriptions are added in OnAppearing and removed in OnDisappearing, so events only reach this
 * page while it is shown.
 */
using SyroTo.Platforms.Receiver;
using SyroTo.ViewModel.CrossDocking.Visualizzazione;

namespace SyroTo.View.CrossDocking.Visualizzazione;

public partial class UdmsPage : ContentPage
{
    private readonly UdmsViewModel Vm;

    public UdmsPage(UdmsViewModel Vm)
    {
        InitializeComponent();
        BindingContext = this.Vm = Vm;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        // The guard skips non-positive sizes; a height of 600 gives the grid 582.
        if (height > 0)
            DataGrid_Info.HeightRequest = height - 18;

        base.OnSizeAllocated(width, height);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += OnBarcodeScanned;
        Classi.Globale.ShortcutDetector.SequenceDetected += SequenceDetected;
    }

    protected override void OnDisappearing()
    {
        // Removing exactly what OnAppearing added keeps handlers from stacking each time the page
        // reappears.
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= OnBarcodeScanned;
        Classi.Globale.ShortcutDetector.SequenceDetected -= SequenceDetected;

        base.OnDisappearing();
    }

    /// <summary>
    /// The scan is handed to a pool thread without awaiting, so the event source returns at once.
    /// </summary>
    private void OnBarcodeScanned(string barcodeValue)
        => Task.Run(() => Vm.BarCodeEvent(barcodeValue));

    /// <summary>
    /// The scan type is ignored; both sources are handled identically.
    /// </summary>
    private void BarcodeReceiver_OnScann(string barcodeValue, string tipo)
        => Task.Run(() => Vm.BarCodeEvent(barcodeValue));

    private void SequenceDetected(object sender, string e)
        => Vm.GestisciSequenza(e);
}
