namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Riferimenti del documento della lettura.
    /// </summary>
    public partial class EseguiEntrataDocumentoRiferimentiViewModel : BaseViewModel
    {
        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode letto dallo scanner.
        /// </summary>
        public void CercoOggetto(string barcode) { }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector.
        /// </summary>
        public async Task ImpostaIndice(string sequenza) { }

        #endregion
    }
}
