/*
 * Shows trips in a carousel whose previous and next buttons wrap around at either end. While the
 * page is visible, it forwards barcodes from two scan sources to the bound view model. A button
 * opens the current trip through the view model's click command, and another shows the current
 * trip's barcode in an overlay panel.
 */
namespace SyroTo.View.Spedizioni.ListeCaricoScarico;

using SyroTo.Model.Spedizioni.ListeCaricoScarico;
using SyroTo.ViewModel.Spedizioni.ListeCaricoScarico;
using SyroTo.Platforms.Receiver;

public partial class ViaggiPerCaricoScaricoPiccolaPage : ContentPage
{
    private readonly ViaggiPerCaricoScaricoViewModel viewModel;

    public ViaggiPerCaricoScaricoPiccolaPage(ViaggiPerCaricoScaricoViewModel Vm)
    {
        InitializeComponent();
        // The view model is kept in a field as well, so the scan and button handlers can call it
        // directly.
        BindingContext = viewModel = Vm;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // A scanned trip barcode opens the trip, as a double tap does.
        BarcodeReceiver.OnScann += OnScann;
        MainActivity.BarcodeScanned += OnBarcodeScanned;
    }

    protected override void OnDisappearing()
    {
        // Removing the handlers here stops scans from reaching this page after it has left the
        // screen.
        BarcodeReceiver.OnScann -= OnScann;
        MainActivity.BarcodeScanned -= OnBarcodeScanned;
        base.OnDisappearing();
    }

    /// <summary>
    /// Runs the view model's scan handling off the event thread without waiting for it, and ignores
    /// the tipo argument.
    /// </summary>
    private void OnScann(string barcode, string tipo) => Task.Run(async () => await viewModel.OnScann(barcode));

    private void OnBarcodeScanned(string barcode) => Task.Run(async () => await viewModel.OnScann(barcode));

    private void MoveToPreviousItem(object sender, EventArgs e)
    {
        int Pos = itemsCarousel.Position - 1;
        if (Pos < 0)
        {
            // From the first item, a carousel of 5 trips moves to index 4.
            Pos = itemsCarousel.ItemsSource.Cast<object>().Count() - 1;
        }

        // A group index of -1 scrolls by item position alone.
        itemsCarousel.ScrollTo(Pos, -1, ScrollToPosition.MakeVisible, true);
    }

    private void MoveToNextItem(object sender, EventArgs e)
    {
        int Pos = itemsCarousel.Position + 1;
        // From index 4 of 5 trips, Pos becomes 5, which exceeds 4, so it wraps to 0.
        if (Pos > itemsCarousel.ItemsSource.Cast<object>().Count() - 1)
        {
            Pos = 0;
        }

        itemsCarousel.ScrollTo(Pos, -1, ScrollToPosition.MakeVisible, true);
    }

    private void ExecuteItemClickCommand(object sender, EventArgs e)
    {
        if (itemsCarousel.CurrentItem == null)
        {
            return;
        }

        // Every carousel item is assumed to be a Viaggio.
        Viaggio Rec = (Viaggio)itemsCarousel.CurrentItem;
                viewModel?.Item_ClickCommand.Execute(Rec);
    }

    private void ShowBarcodeForCurrentItem(object sender, EventArgs e)
    {
        if (itemsCarousel.CurrentItem == null)
        {
            return;
        }

        Viaggio Rec = (Viaggio)itemsCarousel.CurrentItem;
        // A trip without a barcode value leaves the panel hidden.
        if (!StringChecks.HasValue(Rec.Barcode))
        {
            return;
        }

        barcodeView.Value = Rec.Barcode;
        barcodePanel.IsVisible = true;
    }

    private void HideBarcode(object sender, EventArgs e)
    {
        barcodePanel.IsVisible = false;
    }
}
