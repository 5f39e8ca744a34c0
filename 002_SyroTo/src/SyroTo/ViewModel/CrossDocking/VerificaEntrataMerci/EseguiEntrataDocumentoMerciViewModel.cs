using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Merci della lettura in corso; Riporta le restituisce alla pagina del documento.
    /// </summary>
    public partial class EseguiEntrataDocumentoMerciViewModel : BaseViewModel
    {
        #region Proprietà

        /// <summary>
        /// Metodo che riceve le merci riportate.
        /// </summary>
        public Action<List<Merce>> Riporta { get; set; }

        [ObservableProperty]
        private List<RigaInfo> righe;

        [ObservableProperty]
        private string testoModalita;

        [ObservableProperty]
        private bool isModalitaVisibile;

        [ObservableProperty]
        private Color coloreModalita;

        #endregion

        #region Costruttore

        public EseguiEntrataDocumentoMerciViewModel(string titolo, OrdineDiLavoroDocumento documento, List<Merce> merci, bool opzione1, bool opzione2, bool opzione3, bool opzione4, bool opzione5, bool opzione6, bool opzione7, bool opzione8, bool opzione9)
        {
            Title = titolo;
        }

        #endregion

        #region Comandi

        [RelayCommand]
        private async Task CambiaModalita() { }

        /// <summary>
        /// Comando del pulsante e barcode letto dallo scanner.
        /// </summary>
        [RelayCommand]
        public async Task Scansiona(string barcode) { }

        [RelayCommand]
        private async Task Elimina() { }

        /// <summary>
        /// Genera RiportaCommand (il nome Riporta è della proprietà).
        /// </summary>
        [RelayCommand]
        private async Task RiportaAsync() { }

        [RelayCommand]
        private async Task Fine() { }

        #endregion

        #region Scorciatoie

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector.
        /// </summary>
        public async Task ScanditSoftwareAttack(string sequenza) { }

        #endregion
    }
}
