namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataTrasporto
{
    /// <summary>
    /// Scelta del trasporto (viaggio) di cui verificare l'entrata.
    /// </summary>
    public partial class SceltaOrdineDiLavoroTrasportoViewModel : BaseViewModel
    {
        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode letto dallo scanner.
        /// </summary>
        public async Task LetturaBarcode(string barcode) { }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector.
        /// </summary>
        public void ButtonVisualizzaInfo(string sequenza) { }

        #endregion
    }
}
