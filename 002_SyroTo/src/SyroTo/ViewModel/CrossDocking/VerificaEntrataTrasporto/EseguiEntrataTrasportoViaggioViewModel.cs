using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using SyroTo.Classi;
using SyroTo.Classi.Enums;
using SyroTo.Classi.Structs;
using SyroTo.DataLayer.CrossDocking.VerificaEntrataTrasporto;
using SyroTo.Model.Comune;
using SyroTo.View.Comuni;
using SyroTo.ViewModel.Comuni;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataTrasporto
{
    public partial class EseguiEntrataTrasportoViaggioViewModel : BaseViewModel
    {
        #region Variabili

        /// <summary>
        /// Testata del viaggio da verificare.
        /// </summary>
        private LetturaTestate.ContentTestata Viaggio;

        /// <summary>
        /// Righe del viaggio (carichi e scarichi) con le udm previste e lette.
        /// </summary>
        private List<DettaglioKey> Dettagli = new List<DettaglioKey>();

        /// <summary>
        /// Righe già salvate: numero riga e chiave dell'elemento.
        /// </summary>
        private List<OdlDato> odlDati = new List<OdlDato>();

        /// <summary>
        /// Codice della testata delle righe salvate (zero finché nessuna riga è salvata).
        /// </summary>
        private int idOdl;

        private List<LetturaDettaglio.ContentCaricoScarico> LstElementi;

        /// <summary>
        /// Codici esterni dei barcode del viaggio.
        /// </summary>
        private List<LetturaDettaglio.ContentBarcode> ContenutiBarcode = new List<LetturaDettaglio.ContentBarcode>();

        private string LocMotriceNumeroInterno;
        private string LocMotriceTarga;
        private string LocRimorchioNumeroInterno;
        private string LocRimorchioTarga;
        private string LocUbicazione;
        private string LocSettore;

        private int sezioneCorrente;
        private int IndiceSelezionato;
        private bool FiltraSoloDaEseguire;

        /// <summary>
        /// Posizione fra le udm lette della riga selezionata.
        /// </summary>
        private int IndiceUdm;

        #endregion

        #region Costruttore

        public EseguiEntrataTrasportoViaggioViewModel(LetturaTestate.ContentTestata viaggio)
        {
            Viaggio = viaggio;
            Title = FormatHelper.ComposeKeyedTag(viaggio.Anno, viaggio.Filiale, viaggio.Numero);
            Caricamento = CaricaAsync();
        }

        /// <summary>
        /// Caricamento delle righe del viaggio, avviato alla creazione.
        /// </summary>
        public Task Caricamento { get; }

        #endregion

        #region Proprietà

        /// <summary>
        /// Righe mostrate: carichi e scarichi (solo quelli da eseguire se il filtro è attivo).
        /// </summary>
        [ObservableProperty]
        private List<RigaInfo> righe = new List<RigaInfo>();

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Codice letto dallo scanner: decodificato e confrontato con le udm previste del viaggio, sul
        /// thread dell'interfaccia (la pagina chiama da un altro thread).
        /// </summary>
        public Task LeggiCodice(string codice) => Application.Current.Dispatcher.DispatchAsync(async () =>
        {
            BarcodeDataLoader lettura = new BarcodeDataLoader();
            if (!await lettura.LoadBarcodeDataAsync(codice.ToCharArray()))
            {
                ServiceClient.NotifyFailure();
                await ServiceClient.rispostaServer(lettura.RispostaWs);
                return;
            }
            if (!await LoadEntry(lettura.Dati, codice))
            {
                ServiceClient.NotifyFailure();
            }
            AggiornaLista();
        });

        #endregion

        #region Pulsanti

        private void BtnScansioneUdmPrecedente_Click()
        {
            if (IndiceUdm > 0) IndiceUdm--;
            AggiornaLista();
        }

        private void BtnScansioneUdmSucessivo_Click()
        {
            if (IndiceUdm < Dettagli[IndiceRiga()].UdmLette.Count - 1) IndiceUdm++;
            AggiornaLista();
        }

        private void BtnOrdiniPrecedente_Click()
        {
            if (IndiceSelezionato > 0) IndiceSelezionato--;
            AggiornaLista();
        }

        private void BtnOrdiniSucessivo_Click()
        {
            if (IndiceSelezionato < Righe.Count - 1) IndiceSelezionato++;
            AggiornaLista();
        }

        /// <summary>
        /// Mostra solo le righe ancora da eseguire, o di nuovo tutte.
        /// </summary>
        private void FiltroConclusi_Tap()
        {
            FiltraSoloDaEseguire = !FiltraSoloDaEseguire;
            IndiceSelezionato = 0;
            AggiornaLista();
        }

        /// <summary>
        /// Passa alla schermata indicata: testata (sezione 0), udm (1), carichi e scarichi (5).
        /// </summary>
        private void BtnSchermata_Click(string schermata)
        {
            sezioneCorrente = schermata == StringTable.Lookup(47183) ? 0 : schermata == StringTable.Lookup(47193) ? StateCodes.ToIndex(1) : StateCodes.ToIndex(5);
            AggiornaLista();
        }

        /// <summary>
        /// Toglie le udm lette della riga selezionata, che resta da memorizzare.
        /// </summary>
        private async Task BtnClearUdms_Click()
        {
            int indice = IndiceRiga();
            DettaglioKey riga = Dettagli[indice];
            riga.UdmLette = new List<NumeroCodice>();
            riga.Modificato = true;
            Dettagli[indice] = riga;
            IndiceUdm = 0;
            AggiornaLista();
        }

        private async Task BtnClearCaricoScarico_Click() { }

        private async Task BtnFine_Click()
        {
            await CloseScreenAsync();
        }

        /// <summary>
        /// Memorizza ogni riga modificata, con le sue foto.
        /// </summary>
        private async Task BtnMemorizza_Click()
        {
            foreach (DettaglioKey riga in Dettagli.FindAll(d => d.Modificato))
            {
                await Salva(riga, true);
                await SalvaNumeroRigaAsync(riga);
            }
            AggiornaLista();
        }

        /// <summary>
        /// Apre l'acquisizione delle foto della riga selezionata; le foto riportate tornano nella riga.
        /// </summary>
        private async Task BtnFoto_Click()
        {
            int indice = IndiceRiga();
            AcquisizioneFotoViewModel foto = new AcquisizioneFotoViewModel(Title) { LstFoto = new(Dettagli[indice].Immagini.Select(i => new ArcDocImmagineFile { Data = i })) };
            foto.SelezioneEseguita = lista =>
            {
                DettaglioKey riga = Dettagli[indice];
                riga.Immagini = lista.Select(f => f.Data).ToList();
                riga.Modificato = true;
                Dettagli[indice] = riga;
            };
            await Shell.Current.Navigation.PushAsync(new AcquisizioneFotoPage(foto));
        }

        private async Task BtnNuovaEntrataLibera_Click() { }

        /// <summary>
        /// Chiede la quantità di udm della riga selezionata (RiportaQuantita).
        /// </summary>
        private async Task BtnModificaQuantita_Click()
        {
            GestioneEntrata entrata = Dettagli[IndiceRiga()].Entrata;
            SelezioneNumericaPage page = new SelezioneNumericaPage(new SelezioneNumericaViewModel(Labels.Format(Labels.Quantita_Udm), entrata == null ? 0 : entrata.QuantitaUdm, 0, false) { Riporta = RiportaQuantita });
            await Shell.Current.Navigation.PushAsync(page);
        }

        /// <summary>
        /// La riga selezionata passa da presente a non arrivata, o di nuovo a presente.
        /// </summary>
        private async Task BtnNonArrivato_Click()
        {
            int indice = IndiceRiga();
            DettaglioKey riga = Dettagli[indice];
            riga.Presente = !riga.Presente;
            riga.Modificato = true;
            Dettagli[indice] = riga;
            AggiornaLista();
        }

        /// <summary>
        /// Targa della motrice, inviata con ogni riga memorizzata.
        /// </summary>
        private async Task BtnMotrice_Click()
        {
            string targa = StringChecks.HasValue(LocMotriceTarga) ? LocMotriceTarga : Viaggio.MotriceTarga;
            await Shell.Current.Navigation.PushAsync(new SelezioneAlfaNumericaPage(new SelezioneAlfaNumericaViewModel(Title, targa) { Riporta = t => LocMotriceTarga = t }));
        }

        /// <summary>
        /// Targa del rimorchio, inviata con ogni riga memorizzata.
        /// </summary>
        private async Task BtnRimorchio_Click()
        {
            string targa = StringChecks.HasValue(LocRimorchioTarga) ? LocRimorchioTarga : Viaggio.RimorchioTarga;
            await Shell.Current.Navigation.PushAsync(new SelezioneAlfaNumericaPage(new SelezioneAlfaNumericaViewModel(Labels.Format(Labels.Rimorchio), targa) { Riporta = t => LocRimorchioTarga = t }));
        }

        /// <summary>
        /// Anomalia della riga selezionata, scelta fra le anomalie (la prima voce la toglie).
        /// </summary>
        private async Task BtnAnomalia_Click()
        {
            List<CodiceDescrizione> anomalie = Globale.Anagrafica(TipiAnagrafica.Anomalie);
            anomalie.Insert(0, new CodiceDescrizione("", Labels.Format(Labels.Nessuna)));
            CodiceDescrizione anomalia = await ServiceClient.ShowSelectionAsync(Labels.Format(Labels.Selezione_Anomalia), anomalie, "", true);
            if (anomalia == null) return;
            int indice = IndiceRiga();
            DettaglioKey riga = Dettagli[indice];
            riga.AnomaliaCodice = anomalia.Codice;
            riga.Modificato = true;
            Dettagli[indice] = riga;
            AggiornaLista();
        }

        #endregion

        #region Metodi

        private async Task CaricaAsync()
        {
            if (await Init())
            {
                AggiornaLista();
            }
            IsBusy = false;
        }

        /// <summary>
        /// True quando ci sono righe non memorizzate e l'operatore sceglie di memorizzarle.
        /// </summary>
        private async Task<bool> EsistonoModificheAsync()
        {
            return Dettagli.Any(d => d.Modificato) && await ServiceClient.ShowQuestionAsync(Labels.Format(Labels.MEMORIZZA));
        }

        /// <summary>
        /// Mostra le righe ancora da memorizzare.
        /// </summary>
        private void GestisciModifiche()
        {
            sezioneCorrente = StateCodes.ToIndex(5);
            FiltraSoloDaEseguire = true;
            IndiceSelezionato = 0;
            AggiornaLista();
        }

        private void VerificaCliente(out bool valido, out string messaggio) { valido = true; messaggio = ""; }

        private async Task GestisciCodiceNonAssociato(string codice)
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Labels.Udm}: {codice} ?");
        }

        /// <summary>
        /// Collega alla sua riga la udm letta, alla posizione che ha fra le udm lette della riga.
        /// </summary>
        private async Task AggiungiUdmVerificata(DettaglioKey dettaglio, int udmNumero, string codiceEsterno)
        {
            DettaglioKey riga = Dettagli.Find(d => d.Corrisponde(dettaglio));
            await SalvaRiferimenti(riga, riga.UdmLette.FindIndex(u => u.UdmNumero == udmNumero && u.CodiceEsterno == codiceEsterno), codiceEsterno);
            ServiceClient.NotifySuccess();
        }

        /// <summary>
        /// Da eseguire: le righe modificate e quelle non ancora memorizzate.
        /// </summary>
        private void ApplicaFiltro(ref List<DettaglioKey> lista)
        {
            lista = lista.FindAll(d => d.Modificato || !d.Confermato);
        }

        /// <summary>
        /// Posizione in Dettagli della riga selezionata fra quelle mostrate.
        /// </summary>
        private int IndiceRiga()
        {
            List<DettaglioKey> lista = Dettagli;
            if (FiltraSoloDaEseguire) ApplicaFiltro(ref lista);
            return Dettagli.FindIndex(d => d.Corrisponde(lista[IndiceSelezionato]));
        }

        /// <summary>
        /// La quantità riportata da SelezioneNumericaPage entra nella riga selezionata, che viene memorizzata.
        /// </summary>
        private async void RiportaQuantita(decimal quantita)
        {
            GestioneEntrata entrata = Dettagli[IndiceRiga()].Entrata ?? new GestioneEntrata(new OrdineDiLavoroDocumento());
            entrata.QuantitaUdm = (int)quantita;
            await ConfirmEntry(entrata);
        }

        /// <summary>
        /// Righe mostrate, con la riga selezionata evidenziata e in rosso quelle non arrivate o con anomalia;
        /// nella schermata udm le udm lette della riga selezionata, evidenziata quella corrente.
        /// </summary>
        private void AggiornaLista()
        {
            List<DettaglioKey> lista = Dettagli;
            if (FiltraSoloDaEseguire) ApplicaFiltro(ref lista);
            if (sezioneCorrente == StateCodes.ToIndex(1))
            {
                List<NumeroCodice> udms = IndiceSelezionato < lista.Count ? lista[IndiceSelezionato].UdmLette : new List<NumeroCodice>();
                Righe = udms.Select((u, i) => new RigaInfo(u.UdmNumero.ToString(), u.CodiceEsterno) { Evidenziato = i == IndiceUdm }).ToList();
                return;
            }
            Righe = lista.Select((d, i) => new RigaInfo(FormatHelper.ComposeShortKeyedTag(d.Anno, d.Filiale, d.Numero, d.NumeroRiga), $"{d.Cliente} {d.UdmLette.Count}/{d.UdmPreviste.Count}") { Evidenziato = i == IndiceSelezionato, Colore = d.Presente && !StringChecks.HasValue(d.AnomaliaCodice) ? Colors.Black : Colors.Red }).ToList();
        }

        #endregion

        /// <summary>
        /// Looks up the order-line number for a detail key and loads that line's status; does
        /// nothing when no entry in odlDati matches.
        /// </summary>
        private async Task SalvaNumeroRigaAsync(DettaglioKey chiave)
        {
            short numeroRiga = 0;
            foreach (OdlDato dato in odlDati)
            {
                // All five key parts must match; the first matching entry wins, so duplicates
                // after it are ignored.
                if (dato.DettaglioTipo == chiave.Tipo && dato.DettaglioAnno == chiave.Anno && dato.DettaglioFiliale == chiave.Filiale && dato.DettaglioNumero == chiave.Numero && dato.DettaglioNumeroRiga == chiave.NumeroRiga)
                {
                    numeroRiga = dato.NumeroRiga;
                    break;
                }
            }
            // Zero means no match was found (or the matching entry itself holds zero), and no
            // status is loaded in that case.
            if (numeroRiga == 0) return;

            LineStatusService servizio = new LineStatusService();
            await servizio.LoadLineStatus(idOdl, numeroRiga);
        }

        /// <summary>
        /// Pending changes take priority: the screen is only popped when there are none, otherwise
        /// they are handled and the screen stays open.
        /// </summary>
        private async Task CloseScreenAsync()
        {
            if (await EsistonoModificheAsync())
            {
                GestisciModifiche();
                return;
            }
            await Shell.Current.Navigation.PopAsync();
        }

        public async Task ButtonClick(string command)
        {
            // A null command is ignored.
            if (command == null) return;

            // Commands are compared by exact string against table entries, checked in this order
            // before the single-character fallback.
            if (command == StringTable.Lookup(45807))
            {
                // Both checks run independently, so each command acts only in section 1 or section
                // 5 and does nothing elsewhere.
                if (sezioneCorrente == StateCodes.ToIndex(1))
                {
                    BtnScansioneUdmPrecedente_Click();
                }
                if (sezioneCorrente == StateCodes.ToIndex(5))
                {
                    BtnOrdiniPrecedente_Click();
                }
            }
            else if (command == StringTable.Lookup(46422))
            {
                if (sezioneCorrente == StateCodes.ToIndex(1))
                {
                    BtnScansioneUdmSucessivo_Click();
                }
                if (sezioneCorrente == StateCodes.ToIndex(5))
                {
                    BtnOrdiniSucessivo_Click();
                }
            }
            else if (command == StringTable.Lookup(46255))
            {
                if (sezioneCorrente == StateCodes.ToIndex(1))
                {
                    await BtnClearUdms_Click();
                }
                if (sezioneCorrente == StateCodes.ToIndex(5))
                {
                    await BtnClearCaricoScarico_Click();
                }
            }
            else if (command == StringTable.Lookup(47571))
            {
                await BtnFine_Click();
            }
            else if (command == StringTable.Lookup(47202))
            {
                await BtnMemorizza_Click();
            }
            else if (command.Length == 1)
            {
                switch (command[0] - StateCodes.ToIndex(70))
                {
                    case 0:
                        if (sezioneCorrente == StateCodes.ToIndex(5))
                        {
                            FiltroConclusi_Tap();
                        }
                        break;
                    case 2:
                        if (sezioneCorrente == StateCodes.ToIndex(5))
                        {
                            await BtnFoto_Click();
                        }
                        // Offset 2 does different things per section: a photo in section 5,
                        // customer validation in section 0.
                        if (sezioneCorrente == 0)
                        {
                            VerificaCliente(out bool valido, out string messaggio);
                            if (!valido)
                            {
                                // An invalid customer is only reported here; the command has no
                                // other effect.
                                ServiceClient.messaggio(messaggio, Labels.Cliente);
                            }
                        }
                        break;
                    case 3:
                        // Offsets 3 to 5 switch screens in any section, unlike the other offsets,
                        // which are limited to one section.
                        BtnSchermata_Click(StringTable.Lookup(47183));
                        break;
                    case 4:
                        BtnSchermata_Click(StringTable.Lookup(47193));
                        break;
                    case 5:
                        BtnSchermata_Click(StringTable.Lookup(48056));
                        break;
                    case 6:
                        if (sezioneCorrente == StateCodes.ToIndex(5))
                        {
                            await BtnNuovaEntrataLibera_Click();
                        }
                        break;
                    case 7:
                        if (sezioneCorrente == StateCodes.ToIndex(5))
                        {
                            await BtnModificaQuantita_Click();
                        }
                        break;
                    case 8:
                        if (sezioneCorrente == StateCodes.ToIndex(5))
                        {
                            await BtnNonArrivato_Click();
                        }
                        break;
                    case 9:
                        if (sezioneCorrente == 0)
                        {
                            await BtnMotrice_Click();
                        }
                        break;
                    case 10:
                        if (sezioneCorrente == 0)
                        {
                            await BtnRimorchio_Click();
                        }
                        break;
                    case 11:
                        if (sezioneCorrente == StateCodes.ToIndex(5))
                        {
                            await BtnAnomalia_Click();
                        }
                        break;
                }
            }
        }
    }
}
