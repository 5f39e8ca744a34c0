using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.DataLayer.CrossDocking.VerificaEntrataTrasporto;
using SyroTo.Model.Comune;
using SyroTo.View.CrossDocking.VerificaEntrataTrasporto;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataTrasporto
{
    /// <summary>
    /// Scelta del trasporto (viaggio) di cui verificare l'entrata.
    /// </summary>
    public partial class SceltaOrdineDiLavoroTrasportoViewModel : BaseViewModel
    {
        #region Attributi

        /// <summary>
        /// Testate lette e, fra queste, quelle che passano il filtro (mostrate in ListaViaggi).
        /// </summary>
        private List<LetturaTestate.ContentTestata> testate = new List<LetturaTestate.ContentTestata>();
        private List<LetturaTestate.ContentTestata> filtrate = new List<LetturaTestate.ContentTestata>();

        #endregion

        #region Costruttore

        public SceltaOrdineDiLavoroTrasportoViewModel()
        {
            Title = Labels.Viaggio;
            Caricamento = Aggiorna();
        }

        /// <summary>
        /// Caricamento delle testate, avviato alla creazione.
        /// </summary>
        public Task Caricamento { get; }

        #endregion

        #region Proprietà

        [ObservableProperty]
        private List<RigaInfo> listaViaggi = new List<RigaInfo>();

        [ObservableProperty]
        private int indiceSelezionato;

        /// <summary>
        /// Testo cercato nella descrizione, nelle targhe, nell'autista e nel corrispondente (pagina dei filtri).
        /// </summary>
        [ObservableProperty]
        private string filtro = "";

        partial void OnFiltroChanged(string value)
        {
            IndiceSelezionato = 0;
            AggiornaLista();
        }

        #endregion

        #region Comandi

        /// <summary>
        /// Rilegge le testate dei viaggi.
        /// </summary>
        [RelayCommand]
        private async Task Aggiorna()
        {
            IsBusy = true;
            LetturaTestate lettura = new LetturaTestate();
            if (await lettura.LoadHeadersAsync())
                testate = lettura.Testate;
            else
                await ServiceClient.rispostaServer(lettura.RispostaWs);
            AggiornaLista();
            IsBusy = false;
        }

        [RelayCommand]
        private void Indietro()
        {
            if (IndiceSelezionato > 0) IndiceSelezionato--;
            AggiornaLista();
        }

        [RelayCommand]
        private void Avanti()
        {
            if (IndiceSelezionato < filtrate.Count - 1) IndiceSelezionato++;
            AggiornaLista();
        }

        [RelayCommand]
        private async Task Filtri()
        {
            await Shell.Current.Navigation.PushAsync(new SceltaOrdineDiLavoroTrasportoFiltriPage { BindingContext = this });
        }

        /// <summary>
        /// Apre la verifica del viaggio selezionato.
        /// </summary>
        [RelayCommand]
        private async Task Conferma()
        {
            if (filtrate.Count > 0)
                await ApriViaggio(filtrate[IndiceSelezionato]);
        }

        [RelayCommand]
        private async Task Chiudi()
        {
            await Shell.Current.Navigation.PopAsync();
        }

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode letto dallo scanner: apre il viaggio del documento letto, sul thread dell'interfaccia
        /// (la pagina chiama da un altro thread).
        /// </summary>
        public Task LetturaBarcode(string barcode) => Application.Current.Dispatcher.DispatchAsync(async () =>
        {
            BarcodeDataLoader lettura = new BarcodeDataLoader();
            if (!await lettura.LoadBarcodeDataAsync(barcode.ToCharArray()))
            {
                ServiceClient.NotifyFailure();
                await ServiceClient.rispostaServer(lettura.RispostaWs);
                return;
            }
            int indice = testate.FindIndex(t => t.Anno == lettura.Dati.DocumentoAnno && t.Filiale == lettura.Dati.DocumentoFiliale && t.Numero == lettura.Dati.DocumentoNumero);
            if (indice < 0)
            {
                ServiceClient.NotifyFailure();
                await ServiceClient.messaggio($"{Labels.Viaggio}: {barcode} ?");
                return;
            }
            ServiceClient.NotifySuccess();
            await ApriViaggio(testate[indice]);
        });

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector: precedente, successivo, fine.
        /// </summary>
        public void ButtonVisualizzaInfo(string sequenza)
        {
            if (sequenza == StringTable.Lookup(45807))
                Indietro();
            else if (sequenza == StringTable.Lookup(46422))
                Avanti();
            else if (sequenza == StringTable.Lookup(47571))
                ChiudiCommand.Execute(null);
        }

        #endregion

        #region Metodi

        private async Task ApriViaggio(LetturaTestate.ContentTestata viaggio)
        {
            await Shell.Current.Navigation.PushAsync(new EseguiEntrataTrasportoViaggioPage(new EseguiEntrataTrasportoViaggioViewModel(viaggio)));
        }

        /// <summary>
        /// Un viaggio per riga (numero e descrizione), con il selezionato evidenziato.
        /// </summary>
        private void AggiornaLista()
        {
            filtrate = testate.FindAll(t => !StringChecks.HasValue(Filtro) || new[] { t.Descrizione, t.MotriceTarga, t.RimorchioTarga, t.Autista, t.CorrispondenteRagioneSociale }.Any(c => c != null && c.Contains(Filtro, StringComparison.OrdinalIgnoreCase)));
            ListaViaggi = filtrate.Select((t, i) => new RigaInfo(FormatHelper.ComposeKeyedTag(t.Anno, t.Filiale, t.Numero), t.Descrizione, i == IndiceSelezionato)).ToList();
        }

        #endregion
    }
}
