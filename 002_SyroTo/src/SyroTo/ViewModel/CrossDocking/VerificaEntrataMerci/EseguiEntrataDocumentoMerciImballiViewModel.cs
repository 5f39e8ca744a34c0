namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Imballi delle merci della lettura.
    /// </summary>
    public partial class EseguiEntrataDocumentoMerciImballiViewModel : BaseViewModel
    {
        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode letto dallo scanner.
        /// </summary>
        public async Task TrovaMerceBarcode(string barcode) { }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector.
        /// </summary>
        public async Task GestisciShortcut(string sequenza) { }

        #endregion
    }
}
