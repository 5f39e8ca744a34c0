/*
 * Page that shows a data grid bound to an injected view model and, while visible, passes barcode
 * scans and detected shortcut sequences on to that view model. Handlers are attached in
 * OnAppearing and detached in OnDisappearing, so a hidden page stops reacting to scans.
 */
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using SyroTo.Classi.CustomControls;
using static SyroTo.Classi.Globale;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.Magazzino.Azioni;

namespace SyroTo.View.Magazzino.Azioni;

public partial class SegnacolliStampaPage : ContentPage
{
    #region Attributi

    private readonly SegnacolliStampaViewModel viewModel;

    #endregion

    #region Costruttore

    public SegnacolliStampaPage(SegnacolliStampaViewModel Vm)
    {
        InitializeComponent();
        // The typed field gives the event handlers direct access to the view model without casting
        // BindingContext.
        BindingContext = viewModel = Vm;
    }

    #endregion

    #region Eventi

    protected override void OnSizeAllocated(double width, double height)
    {
        if (height > 0)
        {
            // Grid height follows the page height minus 18, so 600 gives 582; the guard skips
            // non-positive sizes reported before layout.
            DataGrid_Info.HeightRequest = height - 18;
        }
        base.OnSizeAllocated(width, height);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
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

    #endregion

    #region Gestione eventi

    private void MainActivity_BarcodeScanned(string Valore)
    {
        // Scanner events may come off the UI thread, so BarCodeRilevato runs on the thread pool.
        Task.Run(async () => await this.viewModel.BarCodeRilevato(Valore));
    }

    private void BarcodeReceiver_OnScann(string Valore, string source)
    {
        // Both scanner sources end in the same view model call; the source argument is not used.
        Task.Run(async () => await this.viewModel.BarCodeRilevato(Valore));
    }

    private void ShortcutDetector_SequenceDetected(object? sender, string s)
    {
        // Unlike scans, this runs synchronously on the thread that raised the event.
        viewModel.GestisciSequenza(s);
    }

    #endregion
}
