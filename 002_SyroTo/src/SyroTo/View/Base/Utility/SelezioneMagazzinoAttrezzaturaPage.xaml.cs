/*
 * Connects the warehouse selection page to hardware input: barcode scans from two sources go to
 * the view model, and key sequences from ShortcutDetector move a slider or trigger its finish and
 * continue actions. The handlers are attached each time the page appears and detached when it
 * disappears or is navigated away from. Since the events are reached through type names, detaching
 * keeps them from holding on to a page that is no longer shown.
 */
using static SyroTo.Classi.Globale;
using Costanti = SyroTo.Classi.Costanti;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.Base.Utility;

namespace SyroTo.View.Base.Utility;

public partial class SelezioneMagazzinoAttrezzaturaPage : ContentPage
{
    private readonly SelezioneMagazzinoAttrezzaturaViewModel viewModel;

    public SelezioneMagazzinoAttrezzaturaPage(SelezioneMagazzinoAttrezzaturaViewModel Vm)
    {
        InitializeComponent();
        // The same view model instance serves as the binding target and as the object the input
        // handlers call.
        this.BindingContext=this.viewModel= Vm;
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        BarcodeReceiver.OnScann+=BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += MainActivity_BarcodeScanned;
        ShortcutDetector.SequenceDetected+=ShortcutDetector_SequenceDetected;
    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann-=BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned-=MainActivity_BarcodeScanned;
        ShortcutDetector.SequenceDetected-=ShortcutDetector_SequenceDetected;
        base.OnDisappearing();
    }

    protected override void OnNavigatingFrom(NavigatingFromEventArgs args)
    {
        // Detaching here as well as in OnDisappearing stops scans and keys from reaching the page
        // as soon as navigation starts.
        BarcodeReceiver.OnScann-=BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= MainActivity_BarcodeScanned;
        ShortcutDetector.SequenceDetected-=ShortcutDetector_SequenceDetected;
        base.OnNavigatingFrom(args);
    }

    private void MainActivity_BarcodeScanned(string barcode)
    {
        // Task.Run moves the scan off the raising thread so the event returns at once; the
        // discarded task is never awaited.
        _= Task.Run(async ()=> await viewModel.ScannaFisicoBarcode(barcode));
    }
    private void BarcodeReceiver_OnScann(string barcode,string codeType)
    {
        _= Task.Run(async ()=> await viewModel.ScannaFisicoBarcode(barcode));        
    }

    private void ShortcutDetector_SequenceDetected(object? sender, string e)
    {
        switch (e)
        {
            case Costanti.DOWN:
                // The slider's click handlers are called directly, so null is passed for sender
                // and event arguments.
                sliderMagazzini.ImageButtonSuccessivo_Clicked(null,null);
                break;
            case Costanti.UP:
                sliderMagazzini.ImageButtonPrecedente_Clicked(null,null);
                break;
            case Costanti.SCANS:
                // Dispatch runs the view model action on the UI thread.
                Application.Current.Dispatcher.Dispatch(async () => await viewModel.btnFine_Click());
                break;
            case Costanti.ENTERS:
                Application.Current.Dispatcher.Dispatch(async () => await viewModel.btnContinua_Click());    
                break;
        }
    }
}
