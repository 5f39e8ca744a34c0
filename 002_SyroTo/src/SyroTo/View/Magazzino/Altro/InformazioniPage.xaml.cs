/*
 * Forwards barcode scans from two scanner sources to the view model's OnScann, and shortcut
 * sequences to HandleShortcut, only while the page is visible.
 */
using SyroTo.Classi.CustomControls;
using static SyroTo.Classi.Globale;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.Magazzino.Altro;

namespace SyroTo.View.Magazzino.Altro;

public partial class InformazioniPage : ContentPage
{
    private readonly InformazioniViewModel _viewModel;
    public InformazioniPage(InformazioniViewModel Vm)
    {
        InitializeComponent();
        BindingContext = _viewModel = Vm;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Attached on each appearance and detached in OnDisappearing, so a hidden page gets no
        // scans and repeat visits don't stack handlers.
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += MainActivity_OnBarcode;
        ShortcutDetector.SequenceDetected += ShortcutDetector_SequenceDetected;
    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= MainActivity_OnBarcode;
        ShortcutDetector.SequenceDetected -= ShortcutDetector_SequenceDetected;
        base.OnDisappearing();
    }

    private void MainActivity_OnBarcode(string barcode)
    {
        // Runs scan handling on the thread pool and discards the task, so the event source isn't
        // blocked and exceptions aren't observed here.
        _ = Task.Run(async () => await _viewModel.OnScann(barcode));
    }

    private void BarcodeReceiver_OnScann(string barcode, string tipo)
    {
        // The scan type is ignored; both sources share one handler.
        _ = Task.Run(async () => await _viewModel.OnScann(barcode));
    }

    private void ShortcutDetector_SequenceDetected(object? sender, string e)
    {
        // Runs synchronously on whichever thread raised the event.
        _viewModel.HandleShortcut(e);
    }
}
