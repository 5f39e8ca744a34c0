using static SyroTo.Classi.Globale;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.CrossDocking.Altro;

namespace SyroTo.View.CrossDocking.Altro;

public partial class StampeUdmPage : ContentPage
{
    /// <summary>
    /// Kept so the scan and shortcut handlers can forward their input to the same view model.
    /// </summary>
    private readonly StampeUdmViewModel _vm;
    public StampeUdmPage(StampeUdmViewModel Vm)
    {
        InitializeComponent();
        BindingContext = _vm = Vm;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        // Size allocation can report a non-positive height, so the grid is resized only for a real
        // height, leaving 50 units free, e.g. 800 gives 750.
        if (height > 0)
        {
            DataGrid_Info.HeightRequest = height - 50;
        }

        base.OnSizeAllocated(width, height);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // These are static events, so each subscription here is paired with an unsubscribe in
        // OnDisappearing to stop a hidden page from still handling scans.
        BarcodeReceiver.OnScann += OnScann;
        MainActivity.BarcodeScanned += OnBarcodeScanned;
        ShortcutDetector.SequenceDetected += OnSequenceDetect;
    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= OnScann;
        MainActivity.BarcodeScanned -= OnBarcodeScanned;
        ShortcutDetector.SequenceDetected -= OnSequenceDetect;
        base.OnDisappearing();
    }

    private void OnBarcodeScanned(string barcode)
    {
        // Runs the view model's async handling on the thread pool without awaiting it, so the
        // event raiser is not held up.
        Task.Run(async () => await _vm.BarCodeRilevato(barcode));
    }

    private void OnScann(string barcode, string tipo)
    {
        // The scan type is ignored; both scan sources end in the same view model call.
        Task.Run(async () => await _vm.BarCodeRilevato(barcode));
    }
    
    private void OnSequenceDetect(object? sender, string button)
    {
        _vm.GestisciSequenza(button);
    }
}
