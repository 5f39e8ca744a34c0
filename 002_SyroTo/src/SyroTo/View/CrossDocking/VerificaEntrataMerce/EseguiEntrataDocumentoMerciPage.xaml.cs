/*
 * Forwards barcode scans and keyboard shortcut sequences to the view model, and switches between
 * vertical and horizontal grid layouts when the orientation changes. Handlers are attached in
 * OnAppearing and removed in OnDisappearing, so the page receives scans only while it is shown.
 * Scans run on a thread-pool task, while shortcut sequences are dispatched to the UI thread. The
 * layout is redone only when the global orientation differs from the one last applied.
 */
using SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci;
using SyroTo.Platforms.Receiver;
using SyroTo.Classi;
using SyroTo.Classi.CustomControls;


namespace SyroTo.View.CrossDocking.VerificaEntrataMerce;

public partial class EseguiEntrataDocumentoMerciPage : ContentPage
{
    private readonly EseguiEntrataDocumentoMerciViewModel _vm;
    /// <summary>
    /// Orientation last applied by GestioneOrientamenti. It is null until the first layout, so the
    /// first non-zero size always applies a layout.
    /// </summary>
    string? OrientamentoCorrente;
   
        

    public EseguiEntrataDocumentoMerciPage(EseguiEntrataDocumentoMerciViewModel Vm)
    {
        InitializeComponent();
        BindingContext = _vm = Vm;
       
    }

    protected override void OnSizeAllocated(double width, double height)
     {
        base.OnSizeAllocated(width, height);

        // Skips zero-height passes and repeated size changes within the same orientation.
        if (height <= 0 || OrientamentoCorrente == Globale.SchermoOrientamento)  return;
               
         GestioneOrientamenti(height);
         
         
     }  
    protected override void OnAppearing()
    {
        base.OnAppearing();
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += BarcodeReceiver_OnScann;
        
        Globale.ShortcutDetector.SequenceDetected += OnShortcutTriggered;
     
    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= BarcodeReceiver_OnScann;
        Globale.ShortcutDetector.SequenceDetected -= OnShortcutTriggered;
        base.OnDisappearing();
    }
    private void BarcodeReceiver_OnScann(string barcode)
    {
        // The scan is fired without being awaited, so Scansiona runs off the calling thread.
        _ = Task.Run(async () =>
        {
            await _vm.Scansiona(barcode);
        });
    }

    /// <summary>
    /// Overload that matches MainActivity.BarcodeScanned; tipo is ignored.
    /// </summary>
    private void BarcodeReceiver_OnScann(string barcode, string tipo)
    {
        _ = Task.Run(async () =>
        {
            await _vm.Scansiona(barcode);
        });
    }

    private void OnShortcutTriggered(object? sender, string e)
    {
        // Runs on the UI thread through the app dispatcher, unlike scans.
        Application.Current!.Dispatcher.Dispatch(async () =>
        {
            await _vm.GestisciSequenza(e);
        });
    }

    void GestioneOrientamenti(double altezzaSchermo)
    {

        OrientamentoCorrente = Globale.SchermoOrientamento;

        if (OrientamentoCorrente != Costanti.SchermoOrizzontale)
        {
            ContainerVerticale.IsVisible = true;
            ContainerOrizzontale.IsVisible = false;

            // At or below AltezzaMinimaDataGrid the grid height is left unchanged; above it, the
            // grid fills the height minus SpaceRequest.
            if (altezzaSchermo > Costanti.AltezzaMinimaDataGrid)
                      DataGrid_InfoVerticale.HeightRequest = altezzaSchermo - Costanti.SpaceRequest;
        }
        else
        {
            ContainerVerticale.IsVisible = false;
            ContainerOrizzontale.IsVisible = true;
            
            // The horizontal grid takes the full height, with no SpaceRequest subtracted.
            if (altezzaSchermo > Costanti.AltezzaMinimaDataGrid)
                      DataGrid_InfoOrizzontale.HeightRequest = altezzaSchermo;
                  

        }
    }
}
