using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Scelta del documento dell'ordine di lavoro di cui verificare l'entrata merce.
    /// </summary>
    public partial class SceltaOrdineDiLavoroDocumentiViewModel : BaseViewModel
    {
        #region Proprietà

        [ObservableProperty]
        private string titolo;

        [ObservableProperty]
        private List<RigaInfo> listaDocumenti;

        [ObservableProperty]
        private string testoSelezione;

        [ObservableProperty]
        private Color coloreSelezione;

        [ObservableProperty]
        private bool isInputAbilitato;

        #endregion

        #region Comandi

        [RelayCommand]
        private async Task Indietro() { }

        [RelayCommand]
        private async Task Avanti() { }

        [RelayCommand]
        private async Task Selezione() { }

        [RelayCommand]
        private async Task Scansione() { }

        [RelayCommand]
        private async Task Input() { }

        [RelayCommand]
        private async Task InputLungo() { }

        [RelayCommand]
        private async Task Aggiorna() { }

        [RelayCommand]
        private async Task Conferma() { }

        [RelayCommand]
        private async Task Chiudi() { }

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode letto dallo scanner.
        /// </summary>
        public async Task ControlloBarCodeScansionato(string barcode) { }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector.
        /// </summary>
        public async Task ControlloShortcutTastiera(string sequenza) { }

        #endregion
    }
}
