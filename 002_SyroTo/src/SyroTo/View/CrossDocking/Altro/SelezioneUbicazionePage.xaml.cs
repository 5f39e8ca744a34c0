/*
 * Connects a page to its selection view model and feeds it input from the device while the page is
 * on screen. Two barcode events both hand the scanned code to the view model's BarCodeRilevato. A
 * key-sequence event hands its combination to GestisciSequenza. Handlers are attached on appearing
 * and detached on disappearing.
 */
using Microsoft.Maui.Controls;
using static SyroTo.Classi.Globale;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.CrossDocking.Altro;

namespace SyroTo.View.CrossDocking.Altro;

public partial class SelezioneUbicazionePage
{
    private readonly SelezioneUbicazioneViewModel viewModel;

    public SelezioneUbicazionePage(SelezioneUbicazioneViewModel Vm)
    {
        this.InitializeComponent();
        this.viewModel = Vm;
        this.BindingContext = this.viewModel;
    }
    
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Each subscription here is matched by a removal in OnDisappearing, so a hidden page stops
        // handling scans.
        BarcodeReceiver.OnScann += this.BarcodeReceiver_OnScann;

        MainActivity.BarcodeScanned += this.OnBarcodeScanned;
        ShortcutDetector.SequenceDetected += this.OnSequenceDetected;
    }
    
      protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= this.BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= this.OnBarcodeScanned;
        ShortcutDetector.SequenceDetected -= this.OnSequenceDetected;
        
        base.OnDisappearing();

    }
      
       private void OnBarcodeScanned(string code)
       {
           // The scan is handed to a thread-pool task that is not awaited, so this handler returns
           // before the view model finishes.
           Task.Run(async () =>
           {
               await this.viewModel.BarCodeRilevato(code);
           });
       }
       
       /// <summary>
       /// The tipo argument is ignored, so scans from this receiver are handled the same as those
       /// from MainActivity.
       /// </summary>
       private void BarcodeReceiver_OnScann(string code, string tipo)
       {
           Task.Run(async () =>
           {
               await this.viewModel.BarCodeRilevato(code);
           });
       }
       
       private void OnSequenceDetected(object? sender, string combo)
       {
           // Runs on whichever thread raises the event, unlike the scan handlers.
           this.viewModel.GestisciSequenza(combo);
       }

}
