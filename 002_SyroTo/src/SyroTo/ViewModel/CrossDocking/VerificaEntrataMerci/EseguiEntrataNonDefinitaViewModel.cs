using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Verifica dell'entrata di un ordine di lavoro senza righe, leggendo gli EAN degli articoli.
    /// </summary>
    public partial class EseguiEntrataNonDefinitaViewModel : BaseViewModel
    {
        #region Proprietà

        [ObservableProperty]
        private string titolo;

        [ObservableProperty]
        private List<RigaInfo> listaArticoli;

        [ObservableProperty]
        private bool isMemorizzaAbilitato;

        [ObservableProperty]
        private bool isAzione3Abilitata;

        [ObservableProperty]
        private bool isAzione4Abilitata;

        #endregion

        #region Comandi

        [RelayCommand]
        private async Task Memorizza() { }

        [RelayCommand]
        private async Task Azione1() { }

        [RelayCommand]
        private async Task Azione2() { }

        [RelayCommand]
        private async Task Azione3() { }

        [RelayCommand]
        private async Task Azione4() { }

        [RelayCommand]
        private async Task Fine() { }

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode (EAN) letto dallo scanner.
        /// </summary>
        public async Task InserisciArticoliDaEan(string barcode) { }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector.
        /// </summary>
        public async Task PickingResiduoClick(string sequenza) { }

        #endregion
    }
}
