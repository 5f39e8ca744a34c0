/*
 * Hosts a barcode screen whose view model is also its binding context, and puts focus on the
 * barcode entry box when the page is created. While the page is visible it listens for shortcut
 * key sequences and passes two of them to view-model methods. A debug button shows the view
 * model's debug barcode list in a popup and copies the chosen entry into the view model's barcode.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Shapes;
using Costanti = SyroTo.Classi.Costanti;
using SyroTo.Classi.CustomControls;
using static SyroTo.Classi.Globale;
using SyroTo.ViewModel.Comuni;
using ZXing.Net.Maui;


namespace SyroTo.View.Comuni;

public partial class BarcodeSupportoPage : ContentPage
{
    private readonly BarcodeSupportoViewModel viewModel;

    public BarcodeSupportoPage(BarcodeSupportoViewModel Vm)
    {
        InitializeComponent();
        BindingContext = viewModel = Vm;

        tboxBarcode.Focus();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The flag is cleared only while this page is visible and set back in OnDisappearing;
        // subscribing here and unsubscribing there stops handlers from piling up across visits.
        ShortcutDetector.SoloShortcutAttivi = false;
        ShortcutDetector.SequenceDetected += OnSequenceDetected;
    }
    private void OnSequenceDetected(object? sender, string seq)
    {
        if (seq == "OPENBARCODEDEBUGPOPUP")
        {
            // The call is dispatched onto the UI thread, whatever thread raised the event; this
            // sequence confirms the current barcode.
            Application.Current.Dispatcher.Dispatch(async () => await OpenBarcodeDebug());
        }
        else if (seq == "OPENBARCODEMANUALITEM")
        {
            Application.Current.Dispatcher.Dispatch(async () => await OpenBarcodeItem());
        }
    }

    protected override void OnDisappearing()
    {
        ShortcutDetector.SequenceDetected -= OnSequenceDetected;
        ShortcutDetector.SoloShortcutAttivi = true;
        base.OnDisappearing();
    }

    private async void btnDebug_Click(object sender, EventArgs e)
    {
        if (viewModel.ListaBarcodeDebug is not null)
        {
            // ToList passes the popup a copy of the list as it is at the time of the click.
            var debugControl = new BottomSheet(viewModel.ListaBarcodeDebug.ToList());
            
            var result = await Application.Current.MainPage.ShowPopupAsync<string>(debugControl, new PopupOptions
            {
                Shadow = null,
                Shape = new RoundRectangle { 
                    CornerRadius = Costanti.SizeRettangoloBarcode,
                    StrokeThickness = Costanti.SpessoreRettangoloBarcode,
                    Stroke = Colors.Transparent},
                PageOverlayColor = Colors.Transparent
            });

            // The barcode changes only when the popup returned a value; closing it without
            // choosing leaves the barcode as it was.
            if (result != null && result.Result is not null)
                viewModel.Barcode = result.Result;
        }
    }

    private async Task OpenBarcodeDebug()
    {
        await viewModel.ConfermaBarcode();
    }

    private async Task OpenBarcodeItem()
    {
        await viewModel.GetBarcode();
    }

}
