/*
 * Shows the printer-association page and, only while it is visible, sends every scanned barcode
 * from either the Bluetooth receiver or the general scan event to the view model's
 * AssociaStampante, and maps shortcut sequences onto the slider. Subscriptions added in
 * OnAppearing are removed in OnDisappearing.
 */
using SyroTo.ViewModel.Base.Utility;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using static SyroTo.Classi.Globale;
using System.Threading.Tasks;

namespace SyroTo.View.Base.Utility;

public partial class AssociaStampantePage : ContentPage
{
    private readonly AssociaStampanteViewModel viewModel;

    public AssociaStampantePage(AssociaStampanteViewModel Vm)
    {
        InitializeComponent();
        // The field keeps the view model so the scan handlers can reach it.
        BindingContext = viewModel = Vm;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // BLOCCO LETTORE BT
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        // UNIVERSALE
        MainActivity.BarcodeScanned += BarcodeReceiver_OnScann;
        // SWIPE SLIDER
        ShortcutDetector.SequenceDetected += ShortcutHandler;
    }
    /// <summary>
    /// Removing the handlers stops hidden pages reacting to scans and prevents a second appearance
    /// from attaching them twice.
    /// </summary>
    protected override void OnDisappearing()
    {
        ShortcutDetector.SequenceDetected -= ShortcutHandler;
        // BLOCCO LETTORE BT
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        // UNIVERSALE
        MainActivity.BarcodeScanned -= BarcodeReceiver_OnScann;
        // CHIAMO IL METODO DI BASE
        base.OnDisappearing();
    }


    private void BarcodeReceiver_OnScann(string barcode)
    {
        // The task is not awaited, so the event returns immediately.
        Task.Run(async () =>
        {
            await viewModel.AssociaStampante(barcode);
        });
    }
    /// <summary>
    /// This overload matches the two-argument scan event; tipo is ignored.
    /// </summary>
    private void BarcodeReceiver_OnScann(string barcode, string tipo)
    {
        Task.Run(async () =>
        {
            await viewModel.AssociaStampante(barcode);
        });
    }

    /// <summary>
    /// Only DOWN and UP change the slider; any other value does nothing.
    /// </summary>
    private void ShortcutHandler(object? sender, string Pulsante)
    {
        if (Pulsante == Classi.Costanti.DOWN) SliderSelection.ImageButtonSuccessivo_Clicked(null, null);
        if (Pulsante == Classi.Costanti.UP) SliderSelection.ImageButtonPrecedente_Clicked(null, null);
    }

}
