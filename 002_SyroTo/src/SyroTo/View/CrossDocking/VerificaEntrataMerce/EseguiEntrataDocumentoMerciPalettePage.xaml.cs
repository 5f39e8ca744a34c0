/*
 * Binds the page to the view model it receives and sends barcode scans from two sources, plus
 * detected key sequences, to that view model. It also shows either a portrait or a landscape
 * container depending on the global orientation. Event handlers are added in OnAppearing and
 * removed in OnDisappearing, so they are attached only while the page is shown. On size
 * allocation, OrientaOrizzontaleVerticale records the orientation it laid out for, and later
 * allocations are skipped until that global value changes.
 */
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using SyroTo.Classi.CustomControls;
using static SyroTo.Classi.Globale;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci;

namespace SyroTo.View.CrossDocking.VerificaEntrataMerce;

public partial class EseguiEntrataDocumentoMerciPalettePage : ContentPage
{
    readonly EseguiEntrataDocumentoMerciPaletteViewModel viewModel;


    string orientamentoCorrente;

    public EseguiEntrataDocumentoMerciPalettePage(EseguiEntrataDocumentoMerciPaletteViewModel Vm)
    {

        InitializeComponent();
        BindingContext = viewModel = Vm;
    }
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Skips relayout while the global orientation is unchanged, since size allocation also
        // fires on ordinary resizes; the first call with a height passes because the field starts
        // null.
        if (height <= 0 || orientamentoCorrente == Classi.Globale.SchermoOrientamento)
            return;
        OrientaOrizzontaleVerticale(height);
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Each subscription here has a matching removal in OnDisappearing, which keeps the static
        // events from holding handlers after the page is hidden.
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += OnBarcodeScanned;
        ShortcutDetector.SequenceDetected += Detector_SequenceDetected;
    }
    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= OnBarcodeScanned;
        ShortcutDetector.SequenceDetected -= Detector_SequenceDetected;
        base.OnDisappearing();
    }
    void OnBarcodeScanned(string barcode)
    {
        // The scan is handed to a thread-pool task that is not awaited, so the handler returns at
        // once and ScanEventBarcode runs off the UI thread.
        _ = Task.Run(async () => await viewModel.ScanEventBarcode(barcode));
    }
    void BarcodeReceiver_OnScann(string barcode, string type)
    {
        _ = Task.Run(async () => await viewModel.ScanEventBarcode(barcode));
    }

    /// <summary>
    /// Unlike scans, key sequences are dispatched to the UI thread before the view model handles
    /// them.
    /// </summary>
    void Detector_SequenceDetected(object s, string e) => Application.Current.Dispatcher.Dispatch(async () => await viewModel.GestisciSequenza(e));




    /// <summary>
    /// Any value other than OrientamentoVerticale is treated as landscape.
    /// </summary>
    void OrientaOrizzontaleVerticale(double height)
    {
        // Storing the orientation here makes the check in OnSizeAllocated skip further layouts
        // until the global value changes.
        orientamentoCorrente = SchermoOrientamento;
        if (orientamentoCorrente == OrientamentoVerticale)
        {

            ContainerOrizzontale.IsVisible = false;
            ContainerVerticale.IsVisible = true;
            if (height > 0)
                DataGrid_InfoVerticale.HeightRequest = height - 50;

        }
        else
        {
            ContainerOrizzontale.IsVisible = true;
            ContainerVerticale.IsVisible = false;
            // In landscape the grid takes the full allocated height.
            if (height > 0)
                DataGrid_InfoOrizzontale.HeightRequest = height;
        }
    }
}
