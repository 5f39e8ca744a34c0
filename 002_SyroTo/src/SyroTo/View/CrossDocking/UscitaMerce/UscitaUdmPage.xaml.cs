/*
 * Hosts the goods-out page for UscitaUdmViewModel and hands barcode scans from two scanner
 * sources, plus detected shortcut sequences, to that view model. OnAppearing subscribes to those
 * events and OnDisappearing unsubscribes, so scans only reach this page while it is shown. On
 * resize, the page switches between a vertical and a horizontal layout according to the global
 * orientation.
 */
namespace SyroTo.View.CrossDocking.UscitaMerce;
using SyroTo.Classi;
using static SyroTo.Classi.Globale;

public partial class UscitaUdmPage : ContentPage
{
    private readonly ViewModel.CrossDocking.UscitaMerce.UscitaUdmViewModel _vm;
    /// <summary>
    /// Orientation last applied by SetDimensioni; it starts null, so the first allocation with a
    /// positive height always lays out.
    /// </summary>
    string SchermoOrientamentoOld;

    public UscitaUdmPage(ViewModel.CrossDocking.UscitaMerce.UscitaUdmViewModel Vm)
    {
        InitializeComponent();
        BindingContext = _vm = Vm;
    }
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // With the orientation unchanged, a new height does not resize the grids.
        if (height <= 0 || SchermoOrientamentoOld == SchermoOrientamento) return;
        SetDimensioni(height);
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();

        Platforms.Receiver.BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += OnBarcodeHardwareScanned;

        Globale.ShortcutDetector.SequenceDetected += ShortcutDetector_SequenceDetected;
    }
    protected override void OnDisappearing()
    {
        Platforms.Receiver.BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= OnBarcodeHardwareScanned;

        Globale.ShortcutDetector.SequenceDetected -= ShortcutDetector_SequenceDetected;

        base.OnDisappearing();
    }
    void OnBarcodeHardwareScanned(string scanned)
    {
        // Runs on the thread pool so the scan event returns at once; the task is discarded, so its
        // exceptions are not observed here.
        _ = Task.Run(async () => await _vm.OnBarcodeDetection(scanned));
    }
    /// <summary>
    /// The tipo argument is ignored.
    /// </summary>
    private void BarcodeReceiver_OnScann(string barcode, string tipo) { _ = Task.Run(async () => await _vm.OnBarcodeDetection(barcode)); }
    private void ShortcutDetector_SequenceDetected(object sender, string e)
    {
        _vm.RispondiScorciatoia(e);
    }
    void SetDimensioni(double height)
    {
        SchermoOrientamentoOld = SchermoOrientamento;
        if (SchermoOrientamentoOld == OrientamentoVerticale)
        {
            ContainerVerticale.IsVisible = true;
            ContainerOrizzontale.IsVisible = false;
            if (height > 0)
            {
                // Leaves 150 units outside the grid, e.g. a height of 800 gives a grid of 650.
                DataGrid_InfoVerticale.HeightRequest = height - 150;
            }
        }
        else
        { //Orizzonatale
            ContainerVerticale.IsVisible = false;
            ContainerOrizzontale.IsVisible = true;
            if (height > 0)
            {
                DataGrid_InfoOrizzontale.HeightRequest = height;
            }
        }
    }
}
