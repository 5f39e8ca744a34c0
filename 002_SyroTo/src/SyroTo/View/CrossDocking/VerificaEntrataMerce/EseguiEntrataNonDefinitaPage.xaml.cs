/*
 * Page that shows one of two layouts, vertical or horizontal, to match the orientation held in
 * Classi.Globale, and passes input to its view model. Barcodes from two scan sources,
 * BarcodeReceiver and MainActivity, go to Vm.InserisciArticoliDaEan on background tasks. Key
 * sequences from the global ShortcutDetector go to Vm.GestisciSequenza on the main dispatcher. All
 * three subscriptions last only while the page is visible.
 */
using SyroTo.Classi.CustomControls;
using SyroTo.Platforms.Receiver;
using SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci;
using System;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace SyroTo.View.CrossDocking.VerificaEntrataMerce;

public partial class EseguiEntrataNonDefinitaPage : ContentPage
{
    #region Proprietà
    EseguiEntrataNonDefinitaViewModel Vm;
    /// <summary>
    /// Last orientation applied to the layout; null until the first layout pass, so the first
    /// allocation with a positive height always lays out.
    /// </summary>
    string SchermoOrientamentoCorrente;

    #endregion

    #region Costruttore
    public EseguiEntrataNonDefinitaPage(EseguiEntrataNonDefinitaViewModel Vm)
    {
        InitializeComponent();
        BindingContext = this.Vm = Vm;

    }
    #endregion

    #region Gestione Pagina
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Sizes with the same orientation are skipped, so grid heights are set only when the
        // orientation changes.
        if (height <= 0 || SchermoOrientamentoCorrente == Classi.Globale.SchermoOrientamento) return;
        ChangeLayoutConfiguration(height);
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += OnBarcodeScanned;
        Classi.Globale.ShortcutDetector.SequenceDetected += OnSequenceDetected;
    }

    protected override void OnDisappearing()
    {
        // Each handler added in OnAppearing is removed here; otherwise a page shown twice would
        // handle each scan twice.
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= OnBarcodeScanned;
        Classi.Globale.ShortcutDetector.SequenceDetected -= OnSequenceDetected;
        base.OnDisappearing();
    }

    #endregion

    #region Gestione Attività
    private void OnBarcodeScanned(string scannedData)
    {
        // The scan is handled on the thread pool and the task is discarded, so the caller does not
        // wait for it.
        _ = Task.Run(async () => await Vm.InserisciArticoliDaEan(scannedData));
    }

    void BarcodeReceiver_OnScann(string Barcode, string SiglaBarcode)
    {
        _ = Task.Run(async () => await Vm.InserisciArticoliDaEan(Barcode));
    }

    private void OnSequenceDetected(object sender, string sequence)
    {
        // Shortcut handling is marshalled to the main dispatcher because GestisciSequenza may
        // touch bound UI state.
        Application.Current.Dispatcher.Dispatch(async () =>
        {
            await Vm.GestisciSequenza(sequence);
        });
    }

    #endregion

    #region Layout
    void ChangeLayoutConfiguration(double height)
    {
        SchermoOrientamentoCorrente = Classi.Globale.SchermoOrientamento;

        if (SchermoOrientamentoCorrente == Classi.Globale.OrientamentoVerticale)
        {

            ContainerVerticale.IsVisible = true;
            ContainerOrizzontale.IsVisible = false;
            if (height > 0)
            {
                // The vertical grid is 50 units shorter than the page, e.g. 800 gives 750; the
                // horizontal grid takes the full height.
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
    #endregion
}
