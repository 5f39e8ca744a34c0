/*
 * Binds the injected view model to a page and forwards barcode scans from two sources, plus
 * detected key sequences, to that view model. Handlers are attached in OnAppearing and detached in
 * OnDisappearing, so they fire only while the page is shown. Scans are passed on through Task.Run.
 */
using static SyroTo.Classi.Globale;
using SyroTo.ViewModel.Magazzino.Altro.Contenitori;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.Classi.CustomControls;

namespace SyroTo.View.Magazzino.Altro.Contenitori;

public partial class EseguiInserimentoContenitoriMerciContenitoriPage : ContentPage {

    private readonly EseguiInserimentoContenitoriMerciContenitoriViewModel viewModel;

    public EseguiInserimentoContenitoriMerciContenitoriPage( EseguiInserimentoContenitoriMerciContenitoriViewModel Vm ) {

        InitializeComponent( );

        BindingContext = viewModel = Vm;

    }

    /// <summary>
    /// Keeps the grid 50 units shorter than the page, for example a height of 800 gives 750. Zero
    /// or negative heights are skipped.
    /// </summary>
    protected override void OnSizeAllocated( double width, double height ) {

        if ( height > 0 )
            DataGrid_Info.HeightRequest = height - 50;

        base.OnSizeAllocated( width, height );

    }

    protected override void OnAppearing( ) {

        base.OnAppearing( );

        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;

        MainActivity.BarcodeScanned += BarcodeReceiver_OnScann;

        ShortcutDetector.SequenceDetected += ShortcutDetector_SequenceDetected;

    }

    /// <summary>
    /// Unsubscribing from these type-level events stops them from calling into this page once it is
    /// hidden.
    /// </summary>
    protected override void OnDisappearing( ) {

        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;

        MainActivity.BarcodeScanned -= BarcodeReceiver_OnScann;

        ShortcutDetector.SequenceDetected -= ShortcutDetector_SequenceDetected;

        base.OnDisappearing( );

    }

    private void BarcodeReceiver_OnScann( string args ) {

        // Task.Run hands the scan off, so the raising event does not wait for the view model's
        // processing.
        Task.Run( async ( ) => {

            await viewModel.ExecuteScanBarcode( args );

        } );

    }

    /// <summary>
    /// This overload fits the two-argument event. The type is ignored, and only the value is
    /// scanned.
    /// </summary>
    private void BarcodeReceiver_OnScann( string valore, string tipo ) {

        Task.Run( async ( ) => {

            await viewModel.ExecuteScanBarcode( valore );

        } );

    }

    private void ShortcutDetector_SequenceDetected( object? sender, string e ) {

        viewModel.GestisciSequenza( e );

    }

}
