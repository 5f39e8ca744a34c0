using SyroTo.Classi.CustomControls;
using Microsoft.Maui.Controls;
using System.Threading.Tasks;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;

using SyroTo.ViewModel.CrossDocking.Composizione;
using static SyroTo.Classi.Globale;

namespace SyroTo.View.CrossDocking.Composizione;

public partial class ComposizionePage : ContentPage
{
    //#################################################################################################                    
    #region Proprietà   
    ComposizioneViewModel Vm;
    /// <summary>
    /// Starts null, so the first size allocation with a height never matches SchermoOrientamento and
    /// always sizes and shows one of the two layouts.
    /// </summary>
    private string OldOrientation;
    #endregion


    //#################################################################################################                    
    #region Costruttori   

    public ComposizionePage(ComposizioneViewModel Vm)
    {
        InitializeComponent();

        // The page keeps its own reference so event handlers reach the view model without casting
        // BindingContext.
        BindingContext = this.Vm = Vm;
    }


    #endregion


    //#################################################################################################                    
    #region Eventi 

    /// <summary>
    /// This method is called when the size of the application window changes wile the page is visible.
    /// </summary>
    /// <param name="width">The updated width of the application window.</param>
    /// <param name="height">The updated height of the application window.</param>
    protected override void OnSizeAllocated(double width, double height)
    //========================================================================================    
    {
        base.OnSizeAllocated(width, height);

        //serve per quando si cambia orientamento devo caricare l'altro datagrid non quello visibile in quel momento!
        if (height <= 0 || OldOrientation == SchermoOrientamento) return;

        //serve per ridefinire l'altezza dello Schermo , la larghezza non serve perchè   HorizontalOptions="FillAndExpand" e largo tutto.
        DefinisciLaGrandezzaConLaDevice(height);
    }



    /// <summary>
    /// This method is called when the page is displayed.
    /// </summary>
    protected override void OnAppearing()
    //=================================
    {
        base.OnAppearing();

        //////////////////////////////////////////////////////////////////////////////////////////
        // 1. Barcode fisico (laser / scanner interno)
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;

        //2. Barcode telecamera android
        MainActivity.BarcodeScanned += OnBarcodeFromCamera;

        // 3. Shortcut da tastiera hardware
        ShortcutDetector.SequenceDetected += OnShortcutSequence;

    }

    /// <summary>
    /// This method is called when the page is hidden.
    /// </summary>
    protected override void OnDisappearing()
    //====================================
    {
        //////////////////////////////////////////////////////////////////////////////////////////
        // 1
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;

        //2. Barcode telecamera android
        MainActivity.BarcodeScanned -= OnBarcodeFromCamera;

        // 3
        ShortcutDetector.SequenceDetected -= OnShortcutSequence;

        // Unsubscribing before the base call pairs every += in OnAppearing; otherwise static
        // events keep the page alive and scans reach a hidden page.
        base.OnDisappearing();
    }


    #endregion


    //#################################################################################################                    
    #region Metodi

    /// <summary>
    /// Gestisce la scansione del barcode da telecamera android
    /// </summary>
    private void OnBarcodeFromCamera(string Barcode)
    {
        // Scansione runs on a thread-pool thread so the scanner or camera callback returns at
        // once; anything it updates that is bound to the UI must be safe off the main thread.
        _ = Task.Run(() => Vm.Scansione(Barcode));
    }
    /// <summary>
    /// Gestisce la scansione del barcode da ricevitore esterno
    /// </summary>
    private void BarcodeReceiver_OnScann(string Barcode, string SimbologiaID)
    {
        // SimbologiaID is ignored: every symbology is passed to the same Scansione path as camera
        // barcodes.
        _ = Task.Run(() => Vm.Scansione(Barcode));
    }
    /// <summary>
    /// Gestisce la sequenza di shortcut da tastiera hardware
    /// </summary>
    private void OnShortcutSequence(object sender, string sequence)
    {
        // Unlike the barcode handlers this runs synchronously on the caller's thread, so a slow
        // shortcut handler delays the detector.
        Vm.GestisciShortcutTastiera(sequence);
    }



    /// <summary>
    /// Serve per disegnare con le giuste grandezze DtaGrid in base all'orietamento dello smartphone
    /// </summary>
    /// <param name="height"></param>
    private void DefinisciLaGrandezzaConLaDevice(double height)
    {

        //serve per determinare che datagrid usa
        OldOrientation = SchermoOrientamento;

        if (SchermoOrientamento == OrientamentoVerticale)
        {

            //rendo visibile il datagrid giusto in base all'orientamento
            ContainerVerticale.IsVisible = true;
            // Both containers fill the same cell of the root grid, so exactly one must be visible
            // at a time.
            ContainerOrizzontale.IsVisible = false;


            // Size allocation can report zero or negative height before layout; HeightRequest
            // would then go non-positive. For example, a height of 800 gives a grid of 750,
            // leaving 50 for the button row.
            if (height > 0)
                //Dimensiono il datagrid in modo che riempia la pagina
                DataGrid_InfoVerticale.HeightRequest = height - 50;
        }
        else
        {
            //rendo visibile il datagrid giusto in base all'orientamento
            ContainerVerticale.IsVisible = false;
            ContainerOrizzontale.IsVisible = true;

            //Dimensiono il datagrid in modo che riempia la pagina
            if (height > 0)
                DataGrid_InfoOrizzontale.HeightRequest = height;
        }
    }


    #endregion


}
