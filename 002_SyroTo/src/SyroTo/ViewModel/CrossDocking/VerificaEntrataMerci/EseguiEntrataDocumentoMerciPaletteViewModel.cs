using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Palette delle merci della lettura; Riporta restituisce le merci con le loro palette.
    /// </summary>
    public partial class EseguiEntrataDocumentoMerciPaletteViewModel : BaseViewModel
    {
        #region Attributi

        private List<Merce> merci;
        private int indice;

        #endregion

        #region Costruttore

        public EseguiEntrataDocumentoMerciPaletteViewModel(string titolo, List<Merce> merci)
        {
            Titolo = titolo;
            this.merci = merci;
            Mostra();
        }

        #endregion

        #region Proprietà

        /// <summary>
        /// Metodo che riceve le merci riportate.
        /// </summary>
        public Action<List<Merce>> Riporta { get; set; }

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

        /// <summary>
        /// Merce successiva; il pulsante mostra la posizione nell'elenco.
        /// </summary>
        [RelayCommand]
        private void Attesa() => Scorri(1);

        [RelayCommand]
        private void Indietro() => Scorri(-1);

        /// <summary>
        /// Toglie la palette della merce selezionata.
        /// </summary>
        [RelayCommand]
        private void Elimina()
        {
            if (merci.Count == 0)
                return;
            merci[indice] = merci[indice] with { PaletteCodice = "" };
            Mostra();
        }

        /// <summary>
        /// Genera RiportaCommand (il nome Riporta è della proprietà).
        /// </summary>
        [RelayCommand]
        private async Task RiportaAsync()
        {
            Riporta?.Invoke(merci);
            await Shell.Current.Navigation.PopAsync();
        }

        [RelayCommand]
        private async Task Fine()
        {
            await Shell.Current.Navigation.PopAsync();
        }

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode letto dallo scanner: il codice di una merce la seleziona, ogni altro codice è
        /// la palette della merce selezionata.
        /// </summary>
        public async Task ScanEventBarcode(string barcode)
        {
            int trovata = merci.FindIndex(m => m.Codice == barcode);
            if (trovata >= 0)
                indice = trovata;
            else if (merci.Count > 0)
                merci[indice] = merci[indice] with { PaletteCodice = barcode };
            else
            {
                ServiceClient.NotifyFailure();
                return;
            }
            ServiceClient.NotifySuccess();
            Mostra();
        }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector: le frecce scorrono le merci,
        /// Canc toglie la palette, Invio riporta, Esc chiude.
        /// </summary>
        public async Task GestisciSequenza(string sequenza)
        {
            switch (sequenza)
            {
                case Costanti.UP: Indietro(); break;
                case Costanti.DOWN: Attesa(); break;
                case "{TASTO_CANCELLA}": Elimina(); break;
                case Costanti.ENTERS: await RiportaAsync(); break;
                case Costanti.SCANS: await Fine(); break;
            }
        }

        #endregion

        #region Metodi

        private void Scorri(int passo)
        {
            if (merci.Count > 0)
                indice = (indice + passo + merci.Count) % merci.Count;
            Mostra();
        }

        private void Mostra()
        {
            ListaInfo = merci.Select((m, i) => new RigaInfo(m.Codice, m.PaletteCodice, i == indice)).ToList();
            TestoAttesa = Labels.Format(Labels.Nr_Di_Totale, (indice + 1).ToString(), merci.Count.ToString());
            IsAttesaVisibile = merci.Count > 0;
        }

        #endregion
    }
}
