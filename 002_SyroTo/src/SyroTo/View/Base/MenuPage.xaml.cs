/*
 * A MAUI menu page bound to the injected MenuViewModel; while it is shown it forwards barcode
 * scans from two sources and detected key sequences to the view model, and it resizes the menu
 * list whenever layout assigns it a size.
 */
using static SyroTo.Classi.Globale;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.Base;

namespace SyroTo.View.Base;

public partial class MenuPage : ContentPage
{
    private readonly MenuViewModel viewModel;

    public MenuPage(MenuViewModel Vm)
    {
        InitializeComponent();
        BindingContext = viewModel = Vm;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Paired with the removals in OnDisappearing, so these handlers run only between the page
        // appearing and disappearing.
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += MainActivityOnBarcodeScanned;
        ShortcutDetector.SequenceDetected += OnSequenceDetected;
    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= MainActivityOnBarcodeScanned;
        ShortcutDetector.SequenceDetected -= OnSequenceDetected;
        base.OnDisappearing();
    }

    private void MainActivityOnBarcodeScanned(string barcode)
    {
        // Runs the view model's scan handling on a pool thread, so the event that raised it
        // returns without waiting.
        Task.Run(async () => await viewModel.BarCodeRilevato(barcode));
    }

    private void BarcodeReceiver_OnScann(string barcode, string tipo)
    {
        // Handled the same way as the other scanner source; the type argument is ignored.
        Task.Run(async () => await viewModel.BarCodeRilevato(barcode));
    }

    private void OnSequenceDetected(object sender, string sequence)
    {
        viewModel.GestisciSequenza(sequence);
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Skips layout passes that report no height; for a height of 800 the list is set to 714.
        if (height > 0)
        {
            // somma un valore a piacere in base ai controlli del footer
            LvwBtMenu.HeightRequest = height - 100 + 14;
        }
    }
}
