using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.Comuni;
using SyroTo.View.CrossDocking.VerificaEntrataMerce;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using static CyreNia.Magazzino.Mobile.Library.Comuni.Structs;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    /// <summary>
    /// Apertura di un ordine di lavoro dai documenti letti.
    /// </summary>
    public partial class SceltaOrdineDiLavoroDocumentiNuovoViewModel : BaseViewModel
    {
        #region Attributi

        /// <summary>
        /// Documenti letti; Valore è il destinatario del documento.
        /// </summary>
        private List<AnnoFilialeNumero> letti = new List<AnnoFilialeNumero>();

        #endregion

        #region Costruttore

        public SceltaOrdineDiLavoroDocumentiNuovoViewModel()
        {
            Title = Globale.MagazzinoDescrizione;
            ActionButtonText = Labels.Esegui;
            ActionButtonColor = Colors.Green;
            Mostra();
        }

        #endregion

        #region Proprietà

        [ObservableProperty]
        private List<RigaInfo> documenti;

        [ObservableProperty]
        private string actionButtonText;

        [ObservableProperty]
        private bool actionButtonVisible;

        [ObservableProperty]
        private Color actionButtonColor;

        #endregion

        #region Comandi

        /// <summary>
        /// Documento inserito a mano: la pagina di supporto lo riporta come una lettura, che arriva a
        /// ManageScann.
        /// </summary>
        [RelayCommand]
        private async Task Scan()
        {
            await Shell.Current.GoToAsync(nameof(BarcodeSupportoPage));
        }

        /// <summary>
        /// Toglie l'ultimo documento letto.
        /// </summary>
        [RelayCommand]
        private void Delete()
        {
            if (letti.Count > 0)
                letti.RemoveAt(letti.Count - 1);
            Mostra();
        }

        /// <summary>
        /// Inserisce l'ordine di lavoro con la causale di entrata, per il destinatario del primo
        /// documento, che ne è la provenienza; i documenti letti sono il riferimento. L'ordine
        /// inserito, ancora senza righe, si apre nella verifica per EAN.
        /// </summary>
        [RelayCommand]
        private async Task Action()
        {
            if (letti.Count == 0 || IsBusy)
                return;
            IsBusy = true;
            ParametersLoader parametri = new ParametersLoader();
            if (!await parametri.LoadParametersAsync())
            {
                IsBusy = false;
                await ServiceClient.rispostaServer(parametri.RispostaWs);
                return;
            }
            AnnoFilialeNumero primo = letti[0];
            string riferimento = string.Join(" ", letti.Select(d => FormatHelper.FormatOffsetLabel(d.Anno, d.Filiale, d.Numero)));
            InsertService inserimento = new InsertService();
            bool inserito = await inserimento.InsertAsync(parametri.Parametri.CausaleEntrata, "", riferimento, (int)primo.Valore, "", primo.Anno, primo.Filiale, primo.Numero);
            IsBusy = false;
            if (!inserito)
            {
                await ServiceClient.rispostaServer(inserimento.RispostaWs);
                return;
            }
            OrdineDiLavoroDocumento ordine = new OrdineDiLavoroDocumento { OdlAnno = inserimento.OdlInserito.Anno, OdlFiliale = inserimento.OdlInserito.Filiale, OdlNumero = inserimento.OdlInserito.Numero, OdlDescrizione = riferimento };
            await Shell.Current.Navigation.PushAsync(new EseguiEntrataNonDefinitaPage(new EseguiEntrataNonDefinitaViewModel(ordine)));
        }

        [RelayCommand]
        private async Task Fine()
        {
            await Shell.Current.Navigation.PopAsync();
        }

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode letto dallo scanner: il documento decodificato, con il suo destinatario, si
        /// aggiunge all'elenco; un codice che non è un documento o un documento già letto è
        /// rifiutato.
        /// </summary>
        public async Task ManageScann(string barcode)
        {
            BarcodeDataLoader decodifica = new BarcodeDataLoader();
            if (!await decodifica.LoadBarcodeDataAsync(barcode.ToCharArray()))
            {
                ServiceClient.NotifyFailure();
                await ServiceClient.rispostaServer(decodifica.RispostaWs);
                return;
            }
            BarcodeDataLoader.BarcodeData dati = decodifica.Dati;
            if (dati.DocumentoNumero == 0 || letti.Exists(d => d.Anno == dati.DocumentoAnno && d.Filiale == dati.DocumentoFiliale && d.Numero == dati.DocumentoNumero))
            {
                ServiceClient.NotifyFailure();
                await ServiceClient.messaggio($"{Labels.Anno_Filiale_Numero}: {barcode} ?");
                return;
            }
            DestinationLookup destinazione = new DestinationLookup();
            if (!await destinazione.LookupAsync(dati.DocumentoAnno, dati.DocumentoFiliale, dati.DocumentoNumero))
            {
                ServiceClient.NotifyFailure();
                await ServiceClient.rispostaServer(destinazione.RispostaWs);
                return;
            }
            ServiceClient.NotifySuccess();
            letti.Add(new AnnoFilialeNumero(dati.DocumentoAnno, dati.DocumentoFiliale, dati.DocumentoNumero, destinazione.Destinatario));
            Mostra();
        }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector: Canc toglie l'ultimo
        /// documento, Invio inserisce l'ordine, Esc chiude.
        /// </summary>
        public async Task GestisciSequenza(string sequenza)
        {
            switch (sequenza)
            {
                case "{TASTO_CANCELLA}": Delete(); break;
                case Costanti.ENTERS: await Action(); break;
                case Costanti.SCANS: await Fine(); break;
            }
        }

        #endregion

        #region Metodi

        private void Mostra()
        {
            Documenti = letti.Select(d => new RigaInfo(FormatHelper.FormatOffsetLabel(d.Anno, d.Filiale, d.Numero), $"{Labels.Destinatario} {d.Valore}")).ToList();
            ActionButtonVisible = letti.Count > 0;
        }

        #endregion
    }
}
