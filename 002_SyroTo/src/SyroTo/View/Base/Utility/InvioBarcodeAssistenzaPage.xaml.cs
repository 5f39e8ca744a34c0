/*
 * Forwards scanned barcodes to the view model while the page is shown. On appearing it subscribes
 * to both BarcodeReceiver.OnScann and MainActivity.BarcodeScanned, and on disappearing it
 * unsubscribes. Each scanned string is passed to AggiungiBarcode on a background task.
 */
using SyroTo.Model.Base.Utility;
using SyroTo.Platforms.Receiver;
using SyroTo.ViewModel.Base.Utility;
using ZXing.Net.Maui;

namespace SyroTo.View.Base.Utility;

public partial class InvioBarcodeAssistenzaPage : ContentPage
{
    private readonly InvioBarcodeAssistenzaViewModel _viewModel;

    public InvioBarcodeAssistenzaPage(InvioBarcodeAssistenzaViewModel Vm)
    {
        InitializeComponent();

        BindingContext = _viewModel = Vm;



    }


    #region Eventi

    protected override void OnAppearing()
    {
        base.OnAppearing();

        BarcodeReceiver.OnScann += Handle_OnScann;
        // Both events are reached through their type names, so they hold this page's handlers
        // until they are removed.
        MainActivity.BarcodeScanned += OnBarcodeScanned_Comune;


    }

    protected override void OnDisappearing()
    {

        BarcodeReceiver.OnScann -= Handle_OnScann;
        // Removing both handlers keeps a page that appears again from handling each scan twice.
        MainActivity.BarcodeScanned -= OnBarcodeScanned_Comune;

        base.OnDisappearing();
    }

    private void OnBarcodeScanned_Comune(string Data)
    {
        _ = Task.Run(async () =>
        {
            await _viewModel.AggiungiBarcode(Data);

        });
    }

    private void Handle_OnScann(string data, string labelId)
    {
        // The labelId argument is ignored, and Task.Run moves AggiungiBarcode off the thread that
        // raised the event.
        _ = Task.Run(async () =>
        {
            await _viewModel.AggiungiBarcode(data);

        });

       

    }

    #endregion



}
