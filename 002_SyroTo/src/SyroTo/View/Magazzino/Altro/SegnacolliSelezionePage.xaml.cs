/*
 * Page that forwards barcode scans from two sources, and detected shortcut key sequences, to its
 * view model, and sizes its data grid to the page height. It subscribes to three static events
 * when it appears and unsubscribes when it disappears, so only a visible instance reacts.
 */
using SyroTo.Classi.CustomControls;
using static SyroTo.Classi.Globale;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.Magazzino.Altro;

namespace SyroTo.View.Magazzino.Altro;

public partial class SegnacolliSelezionePage : ContentPage
{
    private readonly SegnacolliSelezioneViewModel _viewModel;
    public SegnacolliSelezionePage(SegnacolliSelezioneViewModel Vm)
    {
        InitializeComponent();
        // The same instance is kept in a field so the event handlers can call it directly.
        BindingContext = _viewModel = Vm;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        if (height > 0)
        {
            // Leaves 50 units of the page height for other content, for example a height of 800
            // gives the grid 750; zero or negative heights are skipped.
            DataGrid_Info.HeightRequest = height - 50;
        }
        base.OnSizeAllocated(width, height);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Each subscription here is removed in OnDisappearing, because static events would
        // otherwise keep calling a hidden page and keep it referenced.
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += MainActivity_BarcodeScanned;
        ShortcutDetector.SequenceDetected += ShortcutDetector_SequenceDetected;
    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= MainActivity_BarcodeScanned;
        ShortcutDetector.SequenceDetected -= ShortcutDetector_SequenceDetected;
        base.OnDisappearing();
    }

    private void MainActivity_BarcodeScanned(string obj)
    {
        // Runs the read on a thread-pool thread and discards the task, so the event raiser does
        // not wait for it.
        _ = Task.Run(async () =>
        {
            await _viewModel.ReadBarcodeAsync(obj);
        });
    }

    /// <summary>
    /// Only the barcode goes to the view model; its type is not read here.
    /// </summary>
    private void BarcodeReceiver_OnScann(string barcode, string tipo)
    {
        _ = Task.Run(async () =>
        {
            await _viewModel.ReadBarcodeAsync(barcode);
        });
    }

    private void ShortcutDetector_SequenceDetected(object? sender, string e)
    {
        // Runs synchronously on the thread that raised the event.
        _viewModel.InvokeCommandeByShortcut(e);
    }
}
