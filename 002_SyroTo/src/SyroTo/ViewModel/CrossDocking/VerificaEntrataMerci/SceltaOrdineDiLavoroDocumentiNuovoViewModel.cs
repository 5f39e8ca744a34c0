using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Apertura di un ordine di lavoro dai documenti letti.
    /// </summary>
    public partial class SceltaOrdineDiLavoroDocumentiNuovoViewModel : BaseViewModel
    {
        #region Proprietà

        [ObservableProperty]
        private List<RigaInfo> documenti;

        [ObservableProperty]
        private string actionButtonText;

        [ObservableProperty]
        private bool actionButtonVisible;

        [ObservableProperty]
        private Color actionButtonColor;

        #endregion

        #region Comandi

        [RelayCommand]
        private async Task Scan() { }

        [RelayCommand]
        private async Task Delete() { }

        [RelayCommand]
        private async Task Action() { }

        [RelayCommand]
        private async Task Fine() { }

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode letto dallo scanner.
        /// </summary>
        public async Task ManageScann(string barcode) { }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector.
        /// </summary>
        public async Task ManageScannOldScanWedge(string sequenza) { }

        #endregion
    }
}
