/*
 * Relays barcode scans from two sources and shortcut key sequences to the injected view model
 * while the page is visible, and switches between a portrait and a landscape container. Handlers
 * added in OnAppearing are removed in OnDisappearing, so input only reaches the view model while
 * the page is shown. Layout is rebuilt from the shared Globale.SchermoOrientamento value.
 */
using SyroTo.Classi;
using SyroTo.Model;
using SyroTo.Platforms.Receiver;
using SyroTo.ViewModel.CrossDocking.UscitaMerce;

namespace SyroTo.View.CrossDocking.UscitaMerce;

public partial class UscitaCreazioneOrdinePage : ContentPage
{
    private readonly UscitaCreazioneOrdineViewModel _viewModel;
    private string _vecchioSchermoOrientamento = null;

    public UscitaCreazioneOrdinePage(UscitaCreazioneOrdineViewModel Vm)
    {
        InitializeComponent();

        // The view model is also kept in a field so the event handlers can call it.
        BindingContext = _viewModel = Vm;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Each appearance subscribes again, so the matching removals in OnDisappearing stop
        // handlers piling up and one scan calling the view model several times.
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += HandleBarcodeScanned;

        // ascolta fine sequenza
        Globale.ShortcutDetector.SequenceDetected += OnSequenceDetected;
    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= HandleBarcodeScanned;

        Globale.ShortcutDetector.SequenceDetected -= OnSequenceDetected;

        base.OnDisappearing();
    }

    private void HandleBarcodeScanned(string barcode)
    {
        // The call runs on a thread-pool thread and is not awaited, so the event source returns at
        // once.
        _ = Task.Run(async () => await _viewModel.BarCodeRilevato(barcode));
    }

    /// <summary>
    /// Only the barcode value is passed on, and dettaglio is ignored.
    /// </summary>
    private void BarcodeReceiver_OnScann(string valoreBarcode, string dettaglio)
    {
        _ = Task.Run(async () => await _viewModel.BarCodeRilevato(valoreBarcode));
    }

    private void OnSequenceDetected(object sender, string e)
    {
        // Unlike the scan handlers, sequence handling runs on the UI thread.
        Application.Current.Dispatcher.Dispatch(async () =>
        {
            await _viewModel.GestisciSequenza(e);
        });
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // OnSizeAllocated fires on every layout pass, so the layout is rebuilt only when the
        // orientation changes. The null start value makes the first call with a height go through.
        if (height <= 0 || _vecchioSchermoOrientamento == Globale.SchermoOrientamento)
            return;

        Riorganizza(height);
    }

    private void Riorganizza(double height)
    {
        // This is stored first so later size passes with the same orientation return early.
        _vecchioSchermoOrientamento = Globale.SchermoOrientamento;

        // Any value other than OrientamentoVerticale, including null, gets the landscape layout.
        if (_vecchioSchermoOrientamento == Globale.OrientamentoVerticale)
        {
            ContainerVerticale.IsVisible = true;
            ContainerOrizzontale.IsVisible = false;

            if (height > 0)
                DataGrid_InfoVerticale.HeightRequest = height - 50;
        }
        else
        {
            ContainerVerticale.IsVisible = false;
            ContainerOrizzontale.IsVisible = true;

            if (height > 0)
                DataGrid_InfoOrizzontale.HeightRequest = height;
        }
    }
}
