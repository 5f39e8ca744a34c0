using SyroTo.Classi;
using SyroTo.View.CrossDocking.VerificaEntrataMerce;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Imballi delle merci della lettura; Riporta restituisce le merci con i loro imballi.
    /// </summary>
    public partial class EseguiEntrataDocumentoMerciImballiViewModel : BaseViewModel
    {
        #region Attributi

        private List<Merce> merci;
        private int indice;

        #endregion

        #region Costruttore

        public EseguiEntrataDocumentoMerciImballiViewModel(string titolo, List<Merce> merci)
        {
            Title = titolo;
            this.merci = merci;
        }

        #endregion

        #region Proprietà

        /// <summary>
        /// Metodo che riceve le merci riportate.
        /// </summary>
        public Action<List<Merce>> Riporta { get; set; }

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode letto dallo scanner: il codice di una merce la seleziona, ogni altro codice è
        /// l'imballo della merce selezionata.
        /// </summary>
        public async Task TrovaMerceBarcode(string barcode)
        {
            int trovata = merci.FindIndex(m => m.Codice == barcode);
            if (trovata >= 0)
                indice = trovata;
            else if (merci.Count > 0)
                merci[indice] = merci[indice] with { ImballoCodice = barcode };
            else
            {
                ServiceClient.NotifyFailure();
                return;
            }
            ServiceClient.NotifySuccess();
        }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector: le frecce scorrono le merci,
        /// Canc toglie l'imballo, 1 passa alle palette, Invio riporta, Esc chiude.
        /// </summary>
        public async Task GestisciShortcut(string sequenza)
        {
            switch (sequenza)
            {
                case Costanti.UP when merci.Count > 0: indice = (indice + merci.Count - 1) % merci.Count; break;
                case Costanti.DOWN when merci.Count > 0: indice = (indice + 1) % merci.Count; break;
                case "{TASTO_CANCELLA}" when merci.Count > 0: merci[indice] = merci[indice] with { ImballoCodice = "" }; break;
                case "1":
                    await Shell.Current.Navigation.PushAsync(new EseguiEntrataDocumentoMerciPalettePage(new EseguiEntrataDocumentoMerciPaletteViewModel(Title, new List<Merce>(merci)) { Riporta = m => merci = m }));
                    break;
                case Costanti.ENTERS:
                    Riporta?.Invoke(merci);
                    await Shell.Current.Navigation.PopAsync();
                    break;
                case Costanti.SCANS: await Shell.Current.Navigation.PopAsync(); break;
            }
        }

        #endregion
    }
}
