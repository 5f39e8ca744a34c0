using SyroTo.Classi;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Riferimenti del documento della lettura; Riporta li restituisce alla pagina del documento.
    /// </summary>
    public partial class EseguiEntrataDocumentoRiferimentiViewModel : BaseViewModel
    {
        #region Attributi

        private List<Riferimenti> riferimenti;
        private int indice;

        #endregion

        #region Costruttore

        public EseguiEntrataDocumentoRiferimentiViewModel(string titolo, List<Riferimenti> riferimenti)
        {
            Title = titolo;
            this.riferimenti = riferimenti;
        }

        #endregion

        #region Proprietà

        /// <summary>
        /// Metodo che riceve i riferimenti riportati.
        /// </summary>
        public Action<List<Riferimenti>> Riporta { get; set; }

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode letto dallo scanner: un riferimento già in elenco viene selezionato, altrimenti
        /// aggiunto.
        /// </summary>
        public void CercoOggetto(string barcode)
        {
            indice = riferimenti.FindIndex(r => r.Riferimento == barcode);
            if (indice < 0)
            {
                riferimenti.Add(new Riferimenti { Riferimento = barcode });
                indice = riferimenti.Count - 1;
            }
            ServiceClient.NotifySuccess();
        }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector: le frecce scorrono i
        /// riferimenti, Canc toglie quello selezionato, Invio riporta, Esc chiude.
        /// </summary>
        public async Task GestisciSequenza(string sequenza)
        {
            switch (sequenza)
            {
                case Costanti.UP when riferimenti.Count > 0: indice = (indice + riferimenti.Count - 1) % riferimenti.Count; break;
                case Costanti.DOWN when riferimenti.Count > 0: indice = (indice + 1) % riferimenti.Count; break;
                case "{TASTO_CANCELLA}" when riferimenti.Count > 0:
                    riferimenti.RemoveAt(indice);
                    indice = Math.Max(0, Math.Min(indice, riferimenti.Count - 1));
                    break;
                case Costanti.ENTERS:
                    Riporta?.Invoke(riferimenti);
                    await Shell.Current.Navigation.PopAsync();
                    break;
                case Costanti.SCANS: await Shell.Current.Navigation.PopAsync(); break;
            }
        }

        #endregion
    }
}
