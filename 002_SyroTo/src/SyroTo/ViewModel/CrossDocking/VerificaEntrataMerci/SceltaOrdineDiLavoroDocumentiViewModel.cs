using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.CrossDocking.VerificaEntrataMerce;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Scelta del documento dell'ordine di lavoro di cui verificare l'entrata merce.
    /// </summary>
    public partial class SceltaOrdineDiLavoroDocumentiViewModel : BaseViewModel
    {
        #region Attributi

        /// <summary>
        /// Documenti del magazzino e, fra questi, quelli che passano il filtro.
        /// </summary>
        private List<OrdineDiLavoroDocumento> documenti = new List<OrdineDiLavoroDocumento>();
        private List<OrdineDiLavoroDocumento> filtrati = new List<OrdineDiLavoroDocumento>();
        private int indice;

        #endregion

        #region Costruttore

        public SceltaOrdineDiLavoroDocumentiViewModel()
        {
            Titolo = Globale.MagazzinoDescrizione;
            Caricamento = Aggiorna();
        }

        /// <summary>
        /// Caricamento dei documenti, avviato alla creazione.
        /// </summary>
        public Task Caricamento { get; }

        #endregion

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

        /// <summary>
        /// Testo cercato nei documenti, scritto nella pagina dei filtri.
        /// </summary>
        [ObservableProperty]
        private string filtro = "";

        partial void OnFiltroChanged(string value) => Filtra();

        #endregion

        #region Comandi

        [RelayCommand]
        private void Indietro() => Mostra(indice - 1);

        [RelayCommand]
        private void Avanti() => Mostra(indice + 1);

        /// <summary>
        /// Scelta del documento dall'elenco; il documento scelto viene aperto.
        /// </summary>
        [RelayCommand]
        private async Task Selezione()
        {
            List<CodiceDescrizione> voci = filtrati.Select(d => new CodiceDescrizione(FormatHelper.FormatOffsetLabel(d.OdlAnno, d.OdlFiliale, d.OdlNumero), d.OdlDescrizione)).ToList();
            CodiceDescrizione scelto = await ServiceClient.ShowSelectionAsync(Titolo, voci, "", true);
            if (scelto != null)
            {
                Mostra(voci.IndexOf(scelto));
                await Apri(filtrati[indice]);
            }
        }

        /// <summary>
        /// Apre un nuovo ordine di lavoro dai documenti letti.
        /// </summary>
        [RelayCommand]
        private Task Scansione() => Shell.Current.Navigation.PushAsync(new SceltaOrdineDiLavoroDocumentiNuovoPage(new SceltaOrdineDiLavoroDocumentiNuovoViewModel()));

        /// <summary>
        /// Apre la pagina dei filtri; la pressione lunga toglie il filtro.
        /// </summary>
        [RelayCommand]
        private Task Input() => Shell.Current.Navigation.PushAsync(new SceltaOrdineDiLavoroDocumentiFiltriPage(this));

        [RelayCommand]
        private void InputLungo() => Filtro = "";

        [RelayCommand]
        private async Task Aggiorna()
        {
            IsBusy = true;
            WorkOrderDocumentsLoader caricamento = new WorkOrderDocumentsLoader();
            if (await caricamento.LoadAsync())
                documenti = caricamento.Info ?? new List<OrdineDiLavoroDocumento>();
            else
                await ServiceClient.rispostaServer(caricamento.RispostaWs);
            IsInputAbilitato = documenti.Count > 0;
            Filtra();
            IsBusy = false;
        }

        [RelayCommand]
        private async Task Conferma()
        {
            if (filtrati.Count > 0)
                await Apri(filtrati[indice]);
        }

        [RelayCommand]
        private Task Chiudi() => Shell.Current.GoToAsync("..");

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode letto dallo scanner: il documento decodificato viene aperto.
        /// </summary>
        public async Task ControlloBarCodeScansionato(string barcode)
        {
            BarcodeDataLoader decodifica = new BarcodeDataLoader();
            if (!await decodifica.LoadBarcodeDataAsync(barcode.ToCharArray()))
            {
                ServiceClient.NotifyFailure();
                await ServiceClient.rispostaServer(decodifica.RispostaWs);
                return;
            }
            BarcodeDataLoader.BarcodeData dati = decodifica.Dati;
            int trovato = filtrati.FindIndex(d => d.Elemento.Anno == dati.DocumentoAnno && d.Elemento.Filiale == dati.DocumentoFiliale && d.Elemento.Numero == dati.DocumentoNumero);
            if (trovato < 0)
            {
                ServiceClient.NotifyFailure();
                await ServiceClient.messaggio($"{Labels.Anno_Filiale_Numero}: {barcode} ?");
                return;
            }
            ServiceClient.NotifySuccess();
            Mostra(trovato);
            await Application.Current.Dispatcher.DispatchAsync(() => Apri(filtrati[trovato]));
        }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector: le frecce scorrono i
        /// documenti, Invio apre, Esc chiude; 1 nuovo ordine, 2 filtri, 3 aggiorna.
        /// </summary>
        public async Task ControlloShortcutTastiera(string sequenza)
        {
            switch (sequenza)
            {
                case Costanti.UP: Indietro(); break;
                case Costanti.DOWN: Avanti(); break;
                case Costanti.ENTERS: await Conferma(); break;
                case Costanti.SCANS: await Chiudi(); break;
                case "1": await Scansione(); break;
                case "2": await Input(); break;
                case "3": await Aggiorna(); break;
            }
        }

        #endregion

        #region Metodi

        private void Filtra()
        {
            filtrati = documenti.Where(d => $"{FormatHelper.FormatOffsetLabel(d.OdlAnno, d.OdlFiliale, d.OdlNumero)} {d.OdlDescrizione} {d.Vettore}".Contains(Filtro ?? "", StringComparison.OrdinalIgnoreCase)).ToList();
            Mostra(0);
        }

        /// <summary>
        /// Mostra il documento nella posizione indicata, se esiste.
        /// </summary>
        private void Mostra(int posizione)
        {
            if (filtrati.Count > 0 && (posizione < 0 || posizione >= filtrati.Count))
                return;
            indice = Math.Max(posizione, 0);
            TestoSelezione = Labels.Format(Labels.Nr_Di_Totale, (filtrati.Count == 0 ? 0 : indice + 1).ToString(), filtrati.Count.ToString());
            ListaDocumenti = filtrati.Count == 0 ? new List<RigaInfo>() : new List<RigaInfo>
            {
                new RigaInfo(Labels.Format(Labels.Anno_Filiale_Numero), FormatHelper.FormatOffsetLabel(filtrati[indice].OdlAnno, filtrati[indice].OdlFiliale, filtrati[indice].OdlNumero)),
                new RigaInfo(Labels.Format(Labels.Tipo), filtrati[indice].Tipo),
                new RigaInfo(Labels.Format(Labels.Elemento), FormatHelper.FormatOffsetLabel(filtrati[indice].Elemento.Anno, filtrati[indice].Elemento.Filiale, filtrati[indice].Elemento.Numero)),
                new RigaInfo(Labels.Format(Labels.Vettore), filtrati[indice].Vettore)
            };
        }

        /// <summary>
        /// Un documento con le righe definite apre la verifica del documento, uno senza righe la
        /// verifica per EAN; chiusa la verifica, l'elenco si aggiorna.
        /// </summary>
        private Task Apri(OrdineDiLavoroDocumento documento)
        {
            Page pagina = documento.OdlDettagliDefiniti
                ? new EseguiEntrataDocumentoPage(new EseguiEntrataDocumentoViewModel(documento) { Chiusura = () => AggiornaCommand.Execute(null) })
                : new EseguiEntrataNonDefinitaPage(new EseguiEntrataNonDefinitaViewModel(documento));
            return Shell.Current.Navigation.PushAsync(pagina);
        }

        #endregion
    }
}
