/*
 * Code-behind for a page that shows one of two layouts depending on screen orientation and
 * forwards scanner and shortcut-key input to its view model. The injected view model becomes the
 * binding context. Scans from either source start CercoOggetto on a background task, while key
 * sequences go to GestisciSequenza on the main thread. Handlers are attached in OnAppearing and
 * detached in OnDisappearing, so only the visible page reacts to input.
 */
using System.Threading.Tasks;
using CommunityToolkit.Maui.Views;

using SyroTo.Classi;
using SyroTo.Platforms.Receiver;
using SyroTo.Classi.CustomControls;
using SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci;

namespace SyroTo.View.CrossDocking.VerificaEntrataMerce
{
    public partial class EseguiEntrataDocumentoRiferimentiPage : ContentPage
    {
        /// <summary>
        /// Last orientation value laid out, compared with Globale.SchermoOrientamento in
        /// OnSizeAllocated to skip redundant re-layouts.
        /// </summary>
        private string orientamento;
        #region Variabili
        readonly EseguiEntrataDocumentoRiferimentiViewModel viewModel;
        #endregion
        #region Controlli 
        #endregion        
        #region MetodiBase
        public EseguiEntrataDocumentoRiferimentiPage(EseguiEntrataDocumentoRiferimentiViewModel Vm)
        {
            InitializeComponent();
            BindingContext = viewModel = Vm;
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            #region .: Controllo che il dispositivo non sia stato ruotato :.                         
            // orientamento starts null, so the first size allocation with a height lays out the page;
            // later ones re-layout only when Globale.SchermoOrientamento has changed.
            if (height <= 0 || orientamento == Globale.SchermoOrientamento) return;
            #endregion            
            #region .: Aggiorno i controlli per il cambio di orientamento ({Orizzontale;Vertiale}) :.
            GestisciOrientamento(height);
            #endregion
        }
        #endregion
        #region Eventi
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each subscription here is matched by a removal in OnDisappearing; without it,
            // returning to the page would add handlers again and one scan would trigger several
            // searches.
            BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
            MainActivity.BarcodeScanned += OnBarcodeScanned;
            Globale.ShortcutDetector.SequenceDetected += ShortcutDetector_SequenceDetected;
        }
        protected override void OnDisappearing()
        {
            BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
            MainActivity.BarcodeScanned -= OnBarcodeScanned;
            Globale.ShortcutDetector.SequenceDetected -= ShortcutDetector_SequenceDetected;
            base.OnDisappearing();
        }


        private void OnBarcodeScanned(string Barcode)
        {
            // Task.Run starts the search on a thread-pool thread so the scan callback returns
            // immediately; the task is not awaited.
            Task.Run(() =>
            {
                viewModel.CercoOggetto(Barcode);
            });
        }
        /// <summary>
        /// Both scan sources lead to the same search, and the second argument is not used.
        /// </summary>
        private void BarcodeReceiver_OnScann(string Barcode, string Tipo)
        {
            Task.Run(() =>
            {
                viewModel.CercoOggetto(Barcode);
            });
        }
        private void ShortcutDetector_SequenceDetected(object sender, string e)
        {
            // Shortcut sequences are handled on the main thread, and GestisciSequenza is awaited
            // there.
            Application.Current!.Dispatcher.Dispatch(async () =>
            {
                await viewModel.GestisciSequenza(e);
            });
        }
        #endregion
        #region Private Method
        private void GestisciOrientamento(double height)
        {
            // Stored before the layout changes, so later size allocations with the same
            // orientation return early.
            orientamento = Globale.SchermoOrientamento;
            #region .: Controlli Verticali :.            
            // Any value other than Costanti.Orizzontale counts as vertical.
            if (orientamento != Costanti.Orizzontale)
            {
                ContainerVerticale.IsVisible = true;
                ContainerOrizzontale.IsVisible = false;
                // The vertical grid gets the height minus 50, e.g. 800 gives 750.
                if (height > 0) DataGrid_InfoVerticale.HeightRequest = height - 50;
                return;
            }
            #endregion
            #region .: Controlli Orizzontali :.            
            ContainerVerticale.IsVisible = false;
            ContainerOrizzontale.IsVisible = true;

            // The horizontal grid takes the full allocated height.
            if (height > 0) DataGrid_InfoOrizzontale.HeightRequest = height;
            #endregion
        }

        #endregion
    }
}
