using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using ElementoOdl = CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs.Elemento;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Verifica dell'entrata di un ordine di lavoro senza righe, leggendo gli EAN degli articoli.
    /// </summary>
    public partial class EseguiEntrataNonDefinitaViewModel : BaseViewModel
    {
        /// <summary>
        /// Articolo letto: gli EAN letti (testo e barcode), quanti ne sono previsti e l'elemento
        /// dell'articolo, a cui è stata aggiunta una riga dell'odl.
        /// </summary>
        public class Elemento
        {
            public List<string> Barcode { get; set; } = new List<string>();
            public int BarcodeTotali { get; set; }
            public List<Barcode> Bar { get; set; } = new List<Barcode>();
            public ElementoOdl Ele { get; set; }
        }

        #region Attributi

        private readonly OrdineDiLavoroDocumento documento;

        /// <summary>
        /// Barcode previsti dell'odl, per EAN, e tipo delle udm.
        /// </summary>
        private Dictionary<string, BarcodePrevisto> previsti = new Dictionary<string, BarcodePrevisto>();
        private string tipoUdm = "";

        /// <summary>
        /// Codice dei dati dell'odl sul server (zero finché non esistono).
        /// </summary>
        private int odlDatiCodice;

        private List<Elemento> articoli = new List<Elemento>();
        private int indice;

        #endregion

        #region Costruttore

        public EseguiEntrataNonDefinitaViewModel(OrdineDiLavoroDocumento documento)
        {
            this.documento = documento;
            Titolo = documento.OdlDescrizione;
            Caricamento = Carica();
        }

        /// <summary>
        /// Caricamento dei barcode previsti e del codice dei dati dell'odl, avviato alla creazione.
        /// </summary>
        public Task Caricamento { get; }

        #endregion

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

        /// <summary>
        /// Registra gli articoli letti come ricevuti e chiude.
        /// </summary>
        [RelayCommand]
        private async Task Memorizza()
        {
            if (articoli.Count == 0 || IsBusy)
                return;
            IsBusy = true;
            ReceiptWsClient ricevimento = new ReceiptWsClient();
            bool registrato = await ricevimento.SaveReceiptAsync(documento.OdlAnno, documento.OdlFiliale, documento.OdlNumero, odlDatiCodice, articoli);
            IsBusy = false;
            if (!registrato)
            {
                await ServiceClient.rispostaServer(ricevimento.RispostaWs);
                return;
            }
            await Fine();
        }

        /// <summary>
        /// Rilegge i barcode previsti dell'odl.
        /// </summary>
        [RelayCommand]
        private Task Azione1() => Carica();

        /// <summary>
        /// Toglie l'articolo selezionato.
        /// </summary>
        [RelayCommand]
        private void Azione2()
        {
            if (articoli.Count > 0)
                articoli.RemoveAt(indice);
            Mostra(Math.Min(indice, articoli.Count - 1));
        }

        [RelayCommand]
        private void Azione3() => Mostra(indice - 1);

        [RelayCommand]
        private void Azione4() => Mostra(indice + 1);

        [RelayCommand]
        private async Task Fine()
        {
            await Shell.Current.Navigation.PopAsync();
        }

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode (EAN) letto dallo scanner: l'EAN previsto si somma al suo articolo; alla prima
        /// lettura di un articolo si aggiunge la sua riga all'odl. Un EAN non previsto è rifiutato.
        /// </summary>
        public async Task InserisciArticoliDaEan(string barcode)
        {
            if (!previsti.TryGetValue(barcode, out BarcodePrevisto previsto))
            {
                ServiceClient.NotifyFailure();
                await ServiceClient.messaggio($"{Labels.Barcode}: {barcode} ?");
                return;
            }
            // L'elemento dell'articolo porta il numero della riga aggiunta all'odl.
            int trovato = articoli.FindIndex(a => (a.Ele with { NumeroRiga = previsto.Elemento.NumeroRiga }).Equals(previsto.Elemento));
            if (trovato < 0)
            {
                CreateLineClient riga = new CreateLineClient();
                if (!await riga.CreateLineAsync(documento.OdlAnno, documento.OdlFiliale, documento.OdlNumero, (short)documento.OdlNumeroRiga, previsto.Elemento))
                {
                    ServiceClient.NotifyFailure();
                    await ServiceClient.rispostaServer(riga.RispostaWs);
                    return;
                }
                articoli.Add(new Elemento { Ele = previsto.Elemento with { NumeroRiga = riga.NuovoNumeroRiga }, BarcodeTotali = previsto.BarcodeTotali });
                trovato = articoli.Count - 1;
            }
            articoli[trovato].Barcode.Add(barcode);
            articoli[trovato].Bar.Add(new Barcode(0, tipoUdm, barcode, 0, "", 0));
            ServiceClient.NotifySuccess();
            Mostra(trovato);
        }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector: le frecce scorrono gli
        /// articoli, Canc toglie, Invio memorizza, Esc chiude, 1 rilegge i barcode previsti.
        /// </summary>
        public async Task GestisciSequenza(string sequenza)
        {
            switch (sequenza)
            {
                case Costanti.UP: Azione3(); break;
                case Costanti.DOWN: Azione4(); break;
                case "{TASTO_CANCELLA}": Azione2(); break;
                case Costanti.ENTERS: await Memorizza(); break;
                case Costanti.SCANS: await Fine(); break;
                case "1": await Azione1(); break;
            }
        }

        #endregion

        #region Metodi

        private async Task Carica()
        {
            IsBusy = true;
            BarcodeLookupClient lettura = new BarcodeLookupClient();
            if (await lettura.LoadBarcodesAsync(documento.OdlAnno, documento.OdlFiliale, documento.OdlNumero))
            {
                previsti = lettura.Barcodes ?? new Dictionary<string, BarcodePrevisto>();
                tipoUdm = lettura.TipoUdm;
            }
            else
                await ServiceClient.rispostaServer(lettura.RispostaWs);
            // Codice dei dati dell'odl, letto come nella verifica del documento.
            WorkOrderService odl = new WorkOrderService();
            if (await odl.FetchOrderItems(documento.OdlAnno, documento.OdlFiliale, documento.OdlNumero, (short)documento.OdlNumeroRiga))
                odlDatiCodice = odl.LetturaCodice;
            else
                await ServiceClient.rispostaServer(odl.RispostaWs);
            IsBusy = false;
        }

        /// <summary>
        /// Seleziona l'articolo nella posizione indicata, se esiste, e aggiorna l'elenco.
        /// </summary>
        private void Mostra(int posizione)
        {
            if (posizione >= 0 && posizione < articoli.Count)
                indice = posizione;
            ListaArticoli = articoli.Select((a, i) => new RigaInfo(FormatHelper.FormatOffsetLabel(a.Ele.Anno, a.Ele.Filiale, a.Ele.Numero), Labels.Format(Labels.Nr_Di_Totale, a.Barcode.Count.ToString(), a.BarcodeTotali.ToString()), i == indice)).ToList();
            IsMemorizzaAbilitato = articoli.Count > 0;
            IsAzione3Abilitata = indice > 0;
            IsAzione4Abilitata = indice < articoli.Count - 1;
        }

        #endregion
    }
}
