using SyroTo.Classi.CustomControls;
using SyroTo.Classi;
using static SyroTo.Classi.Globale;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.CrossDocking.Composizione;

namespace SyroTo.View.CrossDocking.Composizione;

public partial class ComposizioneUdmPage : ContentPage
{
    #region Dichiarazioni
    private readonly ComposizioneUdmViewModel ViewModel;

    /// <summary>
    /// Starts null so the first size allocation with a height and a known orientation always
    /// applies a layout; later calls apply it only when the orientation differs.
    /// </summary>
    string? Orientamento = null;
    #endregion Dichiarazioni

    #region Inizializza
    public ComposizioneUdmPage(ComposizioneUdmViewModel Vm)
    {
        // Inizializzo i componenenti nella pagina
        InitializeComponent();

        // Eseguo il binding tra la view e il view model
        BindingContext = ViewModel = Vm;
    }
    #endregion Inizializza

    #region Gestione Eventi
    /// <summary>
    /// Only an orientation change resizes the grids. A height change within the same orientation
    /// keeps the earlier HeightRequest.
    /// </summary>
    protected override void OnSizeAllocated(double width, double height)
    {
        // Forzo a richiamare l'evento OnSizeAllocated nella base
        base.OnSizeAllocated(width, height);

        // Controlla se ci sono cambiamenti allrìorientamento
        if (height <= 0 || Orientamento == Globale.SchermoOrientamento)
            return;

        // Aggiorna la visualizzazione dei contenuti nella pagina
        AggiornamentoVisualizzazioneContenuti(height);
    }
    protected override void OnAppearing()
    {
        // Forzo a richiamare l'evento OnAppearing nella base
        base.OnAppearing();

        // Handlers are attached only while the page is visible and removed in OnDisappearing, so a
        // hidden page never receives scans and the static events do not keep it referenced.
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += MainActivity_BarcodeScanned;
        Globale.ShortcutDetector.SequenceDetected += EventoShortcutLettura;
    }
    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= MainActivity_BarcodeScanned;
        Globale.ShortcutDetector.SequenceDetected -= EventoShortcutLettura;

        // Forzo a richiamare l'evento OnDisAppearing nella base
        base.OnDisappearing();
    }
    private void MainActivity_BarcodeScanned(string obj)
    {
        // The view model call runs on a pool thread, not the scanner's thread. The returned task
        // is discarded.
        _ = Task.Run(async () => { await ViewModel.GestioneLetturaBarcode(obj); });
    }
    private void BarcodeReceiver_OnScann(string barcode, string tipo)
    {
        // Only the first argument is forwarded as the barcode; the second is ignored.
        _ = Task.Run(async () => { await ViewModel.GestioneLetturaBarcode(barcode); });
    }
    private void EventoShortcutLettura(object? sender, string comando)
    {
        // Runs on whichever thread raised the shortcut event.
        ViewModel.RiceviShortcutLettura(comando);
    }
    #endregion Gestione Eventi

    #region Eventi
    /// <summary>
    /// A height of zero or less, as before layout, leaves HeightRequest unchanged. In portrait, a
    /// page height of 800 gives the grid 750.
    /// </summary>
    private void AggiornamentoVisualizzazioneContenuti(double altezzaPagina)
    {
        // Aggiorno la variabile delll'orientamento dello Schermo
        Orientamento = Globale.SchermoOrientamento;

        // Controlla l'orientamento dello schermo
        if (Orientamento == OrientamentoVerticale)
        {
            // Abilita i Griglia Informazioni
            ContainerVerticale.IsVisible     = true;
            ContainerOrizzontale.IsVisible   = false;

            // Controlla se la View ha un valore
            if (altezzaPagina > 0)
            {
                // Ok, aggiorno la dimensione dello schermo
                DataGrid_InfoVerticale.HeightRequest = altezzaPagina - 50;
            }
        }
        else
        {
            // Abilita i Griglia Informazioni
            ContainerVerticale.IsVisible     = false;
            ContainerOrizzontale.IsVisible   = true;

            // Controlla se la View ha un valore
            if (altezzaPagina > 0)
            {
                // Ok, aggiorno la dimensione dello schermo
                DataGrid_InfoOrizzontale.HeightRequest = altezzaPagina;
            }
        }
    }
    #endregion Eventi
}
