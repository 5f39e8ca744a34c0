/*
 * Switches a warehouse work-order entry page between a vertical and a horizontal layout, and
 * forwards barcode scans and shortcut sequences to its view model. Each size allocation compares
 * the global screen orientation with the last one applied, and CheckGridFullScreenSize swaps the
 * visible container and sizes its data grid. Scan and shortcut handlers are attached in
 * OnAppearing and detached in OnDisappearing, so only the page on screen reacts.
 */
using Honeywell.AIDC.CrossPlatform;
using Microsoft.Maui.Platform;
using SyroTo.Classi;
using SyroTo.Classi.CustomControls;
using SyroTo.Platforms.Receiver;
using SyroTo.ViewModel.Magazzino.Azioni;

namespace SyroTo.View.Magazzino.Azioni;

public partial class NuovoOrdineDiLavoroEntrataPage : ContentPage
{
    private readonly NuovoOrdineDiLavoroEntrataViewModel vm;
    /// <summary>
    /// Last orientation applied; it starts null, so the first allocation with a non-null
    /// orientation triggers a layout.
    /// </summary>
    private string orientamentoCorrente;
    public NuovoOrdineDiLavoroEntrataPage(NuovoOrdineDiLavoroEntrataViewModel Vm)
    {
        InitializeComponent();

        this.BindingContext = vm = Vm;
    }
    #region Full Screen DataGrid
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        // Re-laying out only on an orientation change keeps repeated size allocations from
        // resetting the grid heights each time.
        if (height <= 0 || orientamentoCorrente == Globale.SchermoOrientamento)
        {
            return;
        }
        CheckGridFullScreenSize(height);
    }
    #endregion Full Screen DataGrid
    #region Barcode
    protected override void OnAppearing()
    {
        base.OnAppearing();
        BarcodeReceiver.OnScann += this.BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += OnBarcodeScanned;
        Globale.ShortcutDetector.SequenceDetected += this.ShortcutDetector_SequenceDetected;
    }
    protected override void OnDisappearing()
    {
        // Detaching mirrors OnAppearing; without it, each reappearance would add another handler
        // and scans would run twice.
        BarcodeReceiver.OnScann -= this.BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= OnBarcodeScanned;
        Globale.ShortcutDetector.SequenceDetected -= this.ShortcutDetector_SequenceDetected;
        base.OnDisappearing();
    }

    private void OnBarcodeScanned(string obj)
    {
        // Task.Run returns from the scan event at once; the view model call runs on a thread-pool
        // thread.
        Task.Run(async () =>
        {
            await vm.BarCodeRilevato(obj);
        });
    }
    private void BarcodeReceiver_OnScann(string barcode, string tipo)
    {
        Task.Run(async () =>
        {
            await vm.BarCodeRilevato(barcode);
        });
    }
    private void ShortcutDetector_SequenceDetected(object? sender, string e)
    {
        vm.GestisciSequenza(e);
    }

    #endregion Barcode
    private void CheckGridFullScreenSize(double height)
    {
        orientamentoCorrente = Globale.SchermoOrientamento;
        if (orientamentoCorrente == Orientation.Horizontal.Value())
        {
            ContainerVerticale.IsVisible = Visibile.No.Valore();
            ContainerOrizzontale.IsVisible = Visibile.Si.Valore();
            if (height > 0)
            {
                DataGrid_InfoOrizzontale.HeightRequest = height;
            }
        }
        else
        {
            ContainerVerticale.IsVisible = Visibile.Si.Valore();
            ContainerOrizzontale.IsVisible = Visibile.No.Valore();
            if (height > 0)
            {
                // The vertical grid leaves room for the bottom bar: a height of 800 with a
                // constant of 60 gives 740.
                DataGrid_InfoVerticale.HeightRequest = height - Globale.CostanteAltezzaBarraInferiore;
            }
        }
    }
}
