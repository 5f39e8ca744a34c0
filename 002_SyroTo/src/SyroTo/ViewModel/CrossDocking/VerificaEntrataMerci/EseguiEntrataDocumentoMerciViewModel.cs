using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.Comuni;
using SyroTo.View.CrossDocking.VerificaEntrataMerce;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Merci della lettura in corso; Riporta le restituisce alla pagina del documento.
    /// </summary>
    public partial class EseguiEntrataDocumentoMerciViewModel : BaseViewModel
    {
        #region Attributi

        private List<Merce> merci;
        private int indice;

        #endregion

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
            this.merci = merci;
            ColoreModalita = Colors.Green;
            Mostra();
        }

        #endregion

        #region Comandi

        /// <summary>
        /// Passa agli imballi delle merci, modificati in una copia e riportati qui.
        /// </summary>
        [RelayCommand]
        private async Task CambiaModalita()
        {
            EseguiEntrataDocumentoMerciImballiPage page = new EseguiEntrataDocumentoMerciImballiPage(new EseguiEntrataDocumentoMerciImballiViewModel(Title, new List<Merce>(merci)) { Riporta = m => { merci = m; Mostra(); } });
            await Shell.Current.Navigation.PushAsync(page);
        }

        /// <summary>
        /// Barcode letto dallo scanner: una merce già in elenco viene selezionata, altrimenti
        /// aggiunta. Il pulsante (senza barcode) apre l'inserimento manuale, che riporta il barcode
        /// come una lettura.
        /// </summary>
        [RelayCommand]
        public async Task Scansiona(string barcode)
        {
            if (barcode == null)
            {
                await Shell.Current.GoToAsync(nameof(BarcodeSupportoPage));
                return;
            }
            if (!StringChecks.HasValue(barcode))
                return;
            indice = merci.FindIndex(m => m.Codice == barcode);
            if (indice < 0)
            {
                merci.Add(new Merce { Codice = barcode });
                indice = merci.Count - 1;
            }
            ServiceClient.NotifySuccess();
            Mostra();
        }

        /// <summary>
        /// Toglie la merce selezionata.
        /// </summary>
        [RelayCommand]
        private void Elimina()
        {
            if (merci.Count == 0)
                return;
            merci.RemoveAt(indice);
            indice = Math.Max(0, Math.Min(indice, merci.Count - 1));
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

        #region Scorciatoie

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector: le frecce scorrono le merci,
        /// 1 passa agli imballi, Canc toglie, Invio riporta, Esc chiude.
        /// </summary>
        public async Task GestisciSequenza(string sequenza)
        {
            switch (sequenza)
            {
                case Costanti.UP: Scorri(-1); break;
                case Costanti.DOWN: Scorri(1); break;
                case "1": await CambiaModalita(); break;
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
            Righe = merci.Select((m, i) => new RigaInfo(Labels.Format(Labels.Merce), m.Codice, i == indice)).ToList();
            TestoModalita = Labels.Format(Labels.Nr_Di_Totale, (indice + 1).ToString(), merci.Count.ToString());
            IsModalitaVisibile = merci.Count > 0;
        }

        #endregion
    }
}
