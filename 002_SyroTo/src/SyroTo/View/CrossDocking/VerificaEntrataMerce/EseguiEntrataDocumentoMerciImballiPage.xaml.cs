/*
 * A page that shows one of two layouts, vertical or horizontal, chosen from the global screen
 * orientation, and passes scanner and keyboard shortcut input to its view model. Layout is redone
 * only when a size with positive height arrives and the orientation differs from the last one
 * applied. Scanner and shortcut handlers are attached while the page is visible and detached when
 * it disappears.
 */
using SyroTo.Classi;
using SyroTo.Classi.CustomControls;
using SyroTo.Platforms.Receiver;
using SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci;

namespace SyroTo.View.CrossDocking.VerificaEntrataMerce;

[XamlCompilation(XamlCompilationOptions.Skip)]
public partial class EseguiEntrataDocumentoMerciImballiPage : ContentPage {
    readonly EseguiEntrataDocumentoMerciImballiViewModel vm;
    /// <summary>
    /// Last orientation applied; it starts null, so the first sized pass lays out unless
    /// Globale.SchermoOrientamento is also null.
    /// </summary>
    string currentOrientamento;

    public EseguiEntrataDocumentoMerciImballiPage(EseguiEntrataDocumentoMerciImballiViewModel Vm) {
        InitializeComponent();
        BindingContext = vm = Vm;
    }
    #region------------------------------------ VISUALIZZAZIONE E SWITCH ----------------------------------
    protected override void OnSizeAllocated(double width, double height) {
        base.OnSizeAllocated(width, height);
        // A height change without an orientation change leaves the grid heights as they were.
        if (height <= 0 || currentOrientamento == Globale.SchermoOrientamento)
            return;
        VisualizzaSwitch(height);
    }
    protected override void OnAppearing() {
        base.OnAppearing();
        // Each subscription here has a matching removal in OnDisappearing, so repeated appearances
        // don't attach the same handler twice.
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += OnBarcodeScanned;
        Globale.ShortcutDetector.SequenceDetected += ShortcutDetector_SequenceDetected;
    }
    protected override void OnDisappearing() {
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= OnBarcodeScanned;
        Globale.ShortcutDetector.SequenceDetected -= ShortcutDetector_SequenceDetected;
        base.OnDisappearing();
    }
    /// <summary>
    /// Barcode lookups run on a pool thread and are not awaited by the caller.
    /// </summary>
    void OnBarcodeScanned(string barcode) => Task.Run(async () => await vm.TrovaMerceBarcode(barcode));
    void BarcodeReceiver_OnScann(string barcode, string tipo) => Task.Run(async () => await vm.TrovaMerceBarcode(barcode));
    /// <summary>
    /// Unlike scans, shortcuts are handled on the UI dispatcher.
    /// </summary>
    void ShortcutDetector_SequenceDetected(object? sender, string e) => Application.Current!.Dispatcher.Dispatch(async () => await vm.GestisciShortcut(e));
    void VisualizzaSwitch(double height) {
        currentOrientamento = Globale.SchermoOrientamento;
        if(currentOrientamento == AppResources.OrientamentoVerticale) {
            ContainerVerticale.IsVisible = AppResources.Visibile;
            ContainerOrizzontale.IsVisible = AppResources.Invisibile;
            // The vertical grid is sized to the page height minus the space kept below it, and
            // only above the minimum height.
            if (height > AppResources.AltezzaMinima)
                DataGrid_InfoVerticale.HeightRequest = height - AppResources.SpazioSottoGriglia; }
        else {
            ContainerVerticale.IsVisible = AppResources.Invisibile;
            ContainerOrizzontale.IsVisible = AppResources.Visibile;
            // The horizontal grid takes the full height.
            if (height > AppResources.AltezzaMinima)
                DataGrid_InfoOrizzontale.HeightRequest = height;
        }
    }
    #endregion-------------------------------------------------------------------------------------------------
}
