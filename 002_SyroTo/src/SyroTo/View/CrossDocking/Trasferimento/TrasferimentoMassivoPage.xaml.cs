/*
 * Connects this transfer page to its view model: while the page is shown, scans from two barcode
 * sources go to the view model's BarCodeRilevato on a background task, and detected key sequences
 * go to Elabora.
 */
using static SyroTo.Classi.Globale;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.CrossDocking.Trasferimento;

namespace SyroTo.View.CrossDocking.Trasferimento;

public partial class TrasferimentoMassivoPage : ContentPage
{
    private readonly TrasferimentoMassivoViewModel viewModel;

    public TrasferimentoMassivoPage(TrasferimentoMassivoViewModel Vm)
    {
        InitializeComponent();
        BindingContext = viewModel = Vm;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        // Gives the grid the page height minus 50, e.g. 800 gives 750; a height of 0 or less is
        // skipped.
        if (height > 0) DataGrid_Info.HeightRequest = height - 50;
        base.OnSizeAllocated(width, height);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Each handler added here is removed in OnDisappearing, so a hidden page gets no scans and
        // handlers do not pile up.
        BarcodeReceiver.OnScann += BarCodeRilevato;
        MainActivity.BarcodeScanned += OnBarcodeScanned;
        ShortcutDetector.SequenceDetected += OnShortcut;
    }

    private void OnBarcodeScanned(string barcode)
    {
        _ = Task.Run(async () => await viewModel.BarCodeRilevato(barcode));
    }

    private void BarCodeRilevato(string arg1, string arg2)
    {
        // Only the first string is passed on; the second is ignored.
        _ = Task.Run(async () => await viewModel.BarCodeRilevato(arg1));
    }

    private void OnShortcut(object? sender, string sequence)
    {
        viewModel.Elabora(sequence);
    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= BarCodeRilevato;
        MainActivity.BarcodeScanned -= OnBarcodeScanned;
        ShortcutDetector.SequenceDetected -= OnShortcut;

        base.OnDisappearing();
    }
}
