/*
 * A page that binds to its view model and switches between a vertical and a horizontal grid
 * container whenever the global screen orientation changes. While the page is visible, it forwards
 * barcode scans from two sources, and keyboard shortcut sequences, to the view model. The three
 * handlers added in OnAppearing are removed in OnDisappearing, so a page shown several times does
 * not handle each event more than once.
 */
using CommunityToolkit.Maui.Core.Extensions;
using SyroTo.Platforms.Receiver;
using SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci;

namespace SyroTo.View.CrossDocking.VerificaEntrataMerce;

public partial class SceltaOrdineDiLavoroDocumentiPage : ContentPage
{
    readonly SceltaOrdineDiLavoroDocumentiViewModel Vm;

    /// <summary>
    /// Last orientation applied to the layout; OnSizeAllocated compares it with the global value so
    /// the grid is resized only when the orientation actually changes.
    /// </summary>
    string orientamento;

	public SceltaOrdineDiLavoroDocumentiPage(SceltaOrdineDiLavoroDocumentiViewModel Vm)
    {
        InitializeComponent();

        BindingContext = this.Vm = Vm;
    }

    #region Personalizzazione Griglia In Base Orientamento

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        //Prevenzione Elaborazioni A Inccimento O Decrecimento (Esempio: Se il Telefono Rimane Verticale E viene Chiuso O Aperto La Tastiera Non verranno Elaborate Le Dimenzioni Della Griglia)
        if (height <= 0 || orientamento == Classi.Globale.SchermoOrientamento) return;

        GestioneOrientamentoSchermata(height);
    }

    private void GestioneOrientamentoSchermata(double altezza)
    {
        orientamento = Classi.Globale.SchermoOrientamento;

        if (orientamento == Classi.Globale.OrientamentoVerticale)
        {
            ContainerVerticale.IsVisible = true;
            ContainerOrizzontale.IsVisible = false;

            // The vertical grid gets the page height minus 120, e.g. 800 gives a HeightRequest of
            // 680, while the horizontal grid takes the full height.
            if (altezza > 0) DataGrid_InfoVerticale.HeightRequest = altezza - 120;
        }
        else
        {
            ContainerVerticale.IsVisible = false;
            ContainerOrizzontale.IsVisible = true;

            if (altezza > 0) DataGrid_InfoOrizzontale.HeightRequest = altezza;
        }
    }

    #endregion

    #region Gestione Ricevibilità Valori BarCode

    protected override void OnAppearing()
	{
		base.OnAppearing();

		//Ricezione Scansioni Device Per Aggiornamento Pagina
		BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;

        //Detector Per Scansioni Honeywell
        MainActivity.BarcodeScanned += OnBarcodeScanned;

        //Trigger Per Shortcut Tastiera
        Classi.Globale.ShortcutDetector.SequenceDetected += ShortcutDetector_SequenceDetected;
    }

    protected override void OnDisappearing()
    {
        //Ricezione Scansioni Device Per Aggiornamento Pagina
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;

        //Detector Per Scansioni Honeywell
        MainActivity.BarcodeScanned -= OnBarcodeScanned;

        //Trigger Per Shortcut Tastiera
        Classi.Globale.ShortcutDetector.SequenceDetected -= ShortcutDetector_SequenceDetected;

        base.OnDisappearing();
    }

    /// <summary>
    /// Each scan is checked on a thread-pool task that is not awaited, so the event source returns
    /// at once and the view model runs off the UI thread.
    /// </summary>
    private async void OnBarcodeScanned(string barcode) => _ = Task.Run(async () => { await Vm.ControlloBarCodeScansionato(barcode); });

    private void BarcodeReceiver_OnScann(string barcode, string tipo) => _ = Task.Run(async () => { await Vm.ControlloBarCodeScansionato(barcode); });

    /// <summary>
    /// Shortcuts, unlike scans, are dispatched to the UI thread.
    /// </summary>
    private void ShortcutDetector_SequenceDetected(object sender, string e) { Application.Current.Dispatcher.Dispatch(async () => { await Vm.ControlloShortcutTastiera(e); }); }

	#endregion
}
