using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Palette delle merci della lettura.
    /// </summary>
    public partial class EseguiEntrataDocumentoMerciPaletteViewModel : BaseViewModel
    {
        #region Proprietà

        [ObservableProperty]
        private string titolo;

        [ObservableProperty]
        private List<RigaInfo> listaInfo;

        [ObservableProperty]
        private string testoAttesa;

        [ObservableProperty]
        private bool isAttesaVisibile;

        [ObservableProperty]
        private Color coloreAttesa;

        #endregion

        #region Comandi

        [RelayCommand]
        private async Task Attesa() { }

        [RelayCommand]
        private async Task Indietro() { }

        [RelayCommand]
        private async Task Elimina() { }

        [RelayCommand]
        private async Task Riporta() { }

        [RelayCommand]
        private async Task Fine() { }

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode letto dallo scanner.
        /// </summary>
        public async Task ScanEventBarcode(string barcode) { }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector.
        /// </summary>
        public async Task IsAttesaShortKey(string sequenza) { }

        #endregion
    }
}
