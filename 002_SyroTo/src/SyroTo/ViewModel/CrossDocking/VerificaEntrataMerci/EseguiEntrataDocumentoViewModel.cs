using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using SyroTo.Classi;
using SyroTo.Classi.Enums;
using SyroTo.Model.Comune;
using SyroTo.View.Comuni;
using SyroTo.View.CrossDocking.VerificaEntrataMerce;
using SyroTo.ViewModel.Comuni;
using CyreNia.Magazzino.Mobile.Library.Base.Structs;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci
{
    public partial class EseguiEntrataDocumentoViewModel : BaseViewModel
    {
        #region Variabili

        /// <summary>
        /// Metodo chiamato dopo che la pagina è stata chiusa.
        /// </summary>
        public ChiusuraDelegate Chiusura { get; set; }

        private OrdineDiLavoroDocumento documento;

        /// <summary>
        /// Lettura in corso: barcode letti, quantità udm, settore e merci.
        /// </summary>
        private GestioneEntrata Lettura;

        /// <summary>
        /// Letture già eseguite sul documento.
        /// </summary>
        private List<GestioneEntrata> Righe = new List<GestioneEntrata>();

        /// <summary>
        /// Codice dei dati dell'odl sul server (zero finché non esistono).
        /// </summary>
        private int idConferma;
        private int campoSelezionato;
        private bool settoreRichiesto;
        private bool chiusuraRichiesta;

        /// <summary>
        /// Prima merce dell'ubicazione, con cui inizia ogni lettura (null se l'ubicazione non ne ha).
        /// </summary>
        private Merce? primaMerce;

        private bool opzione1;
        private bool opzione2;
        private bool opzione3;
        private bool opzione4;
        private bool opzione5;
        private bool opzione6;
        private bool opzione7;
        private bool opzione8;
        private bool opzione9;

        /// <summary>
        /// Campi selezionabili, nell'ordine in cui le frecce li scorrono: quantità udm, anomalia,
        /// deposito, settore, salva, chiusura, elabora.
        /// </summary>
        private static readonly int[] Campi = { StateCodes.ToIndex(131), StateCodes.ToIndex(36), StateCodes.ToIndex(116), StateCodes.ToIndex(35), StateCodes.ToIndex(29), StateCodes.ToIndex(194), StateCodes.ToIndex(5) };

        #endregion

        #region Costruttore

        public EseguiEntrataDocumentoViewModel(OrdineDiLavoroDocumento documento)
        {
            this.documento = documento;
            Title = documento.OdlDescrizione;
            Lettura = new GestioneEntrata(documento);
            campoSelezionato = Campi[0];
            Caricamento = Carica();
        }

        /// <summary>
        /// Caricamento dell'ubicazione e dei dati dell'odl, avviato alla creazione.
        /// </summary>
        public Task Caricamento { get; }

        /// <summary>
        /// Ubicazione, settore e prima merce della riga dell'odl; senza settore dalla riga, il
        /// settore va scelto dall'operatore.
        /// </summary>
        private async Task Carica()
        {
            IsBusy = true;
            CaricaUbicazioneService ubicazione = new CaricaUbicazioneService();
            if (await ubicazione.CaricaUbicazioneMerce(documento.OdlAnno, documento.OdlFiliale, documento.OdlNumero, (short)documento.OdlNumeroRiga))
            {
                Lettura.Ubicazione = ubicazione.Ubicazione;
                Lettura.Settore = ubicazione.Settore;
                settoreRichiesto = !StringChecks.HasValue(ubicazione.Settore);
                if (StringChecks.HasValue(ubicazione.PrimaMerceCodice))
                    primaMerce = new Merce { Codice = ubicazione.PrimaMerceCodice, ImballoCodice = ubicazione.PrimaMerceImballoCodice, PaletteCodice = ubicazione.PrimaMercePaletteCodice };
                AggiungiPrimaMerce();
            }
            else
                await ServiceClient.rispostaServer(ubicazione.RispostaWs);
            IsBusy = false;
            await Conferma();
        }

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Barcode letto dallo scanner: il collo previsto dal documento (segnacollo) o, se non è
        /// previsto, il codice esterno letto; un barcode già letto è rifiutato.
        /// </summary>
        public async Task BarCodeRilevato(string barcode)
        {
            if (Lettura.Barcode.Exists(l => l.CodiceEsterno == barcode))
            {
                ServiceClient.NotifyFailure();
                await ServiceClient.messaggio($"{Labels.Barcode}: {barcode} ?");
                return;
            }
            int previsto = documento.Segnacolli?.FindIndex(s => s.CodiceEsterno == barcode) ?? -1;
            Lettura.Barcode.Add(previsto >= 0 ? documento.Segnacolli[previsto] : new Barcode(0, "", barcode, 0, "", 0));
            ServiceClient.NotifySuccess();
        }

        /// <summary>
        /// Sequenza della tastiera riconosciuta da ShortcutDetector: le frecce scorrono i campi,
        /// Invio esegue il campo selezionato, Canc elimina le letture, Esc chiude; 1 riferimenti,
        /// 2 merci, 3 esegue.
        /// </summary>
        public async Task GestisciSequenza(string sequenza)
        {
            int campo = Array.IndexOf(Campi, campoSelezionato);
            switch (sequenza)
            {
                case Costanti.UP: campoSelezionato = Campi[(campo + Campi.Length - 1) % Campi.Length]; break;
                case Costanti.DOWN: campoSelezionato = Campi[(campo + 1) % Campi.Length]; break;
                case Costanti.ENTERS: await Seleziona(); break;
                case Costanti.SCANS: await Chiudi(); break;
                case "{TASTO_CANCELLA}": await Elimina(); break;
                case "1": await ApriRiferimenti(); break;
                case "2": await ApriMerci(); break;
                case "3": await Esegui(); break;
            }
        }

        #endregion

        #region Operazioni

        /// <summary>
        /// Azzera la lettura in corso (ubicazione e settore restano, e la nuova lettura inizia come la
        /// prima); confermato azzera anche le letture già eseguite, e dà false se non ce n'erano.
        /// </summary>
        private bool AzzeraLetture(bool confermato)
        {
            if (confermato && Lettura.Barcode.Count == 0 && Righe.Count == 0)
                return false;
            Lettura = new GestioneEntrata(documento) { Ubicazione = Lettura.Ubicazione, Settore = Lettura.Settore };
            AggiungiPrimaMerce();
            if (confermato)
                Righe.Clear();
            return true;
        }

        /// <summary>
        /// Senza merci dal documento, la lettura inizia con la prima merce dell'ubicazione.
        /// </summary>
        private void AggiungiPrimaMerce()
        {
            if (Lettura.Merci.Count == 0 && primaMerce != null)
                Lettura.Merci.Add(primaMerce.Value);
        }

        /// <summary>
        /// Rilegge il codice dei dati dell'odl; se la chiusura è stata richiesta, chiude la pagina.
        /// </summary>
        private async Task Conferma()
        {
            WorkOrderService odl = new WorkOrderService();
            if (await odl.FetchOrderItems(documento.OdlAnno, documento.OdlFiliale, documento.OdlNumero, (short)documento.OdlNumeroRiga))
                idConferma = odl.LetturaCodice;
            else
                await ServiceClient.rispostaServer(odl.RispostaWs);
            if (chiusuraRichiesta)
                await Chiudi();
        }

        /// <summary>
        /// Il pulsante dell'azione salva la lettura in corso.
        /// </summary>
        private Task EseguiOperazione() => Salva();

        private Task ImpostaAnomalia(string codice, string descrizione)
        {
            Lettura.Anomalia = codice;
            return Task.CompletedTask;
        }

        private Task ImpostaDeposito(string codice, string descrizione)
        {
            Lettura.Deposito = codice;
            return Task.CompletedTask;
        }

        private Task ImpostaSettore(string codice, string descrizione)
        {
            AssegnaSettore(codice, out bool _);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Crea le udm della lettura in corso; riuscito, la lettura passa fra le righe e ne inizia
        /// una nuova.
        /// </summary>
        private async Task Salva()
        {
            InserimentoUdmService udm = new InserimentoUdmService();
            if (!await udm.InserisciUdm(false, idConferma, Lettura))
            {
                // Con il salvataggio rifiutato finisce anche la chiusura richiesta.
                chiusuraRichiesta = false;
                await ServiceClient.rispostaServer(udm.RispostaWs);
                return;
            }
            Righe.Add(Lettura);
            AzzeraLetture(false);
            await Conferma();
        }

        /// <summary>
        /// Dopo la prima riga, il settore della lettura deve essere uno di quelli delle righe.
        /// </summary>
        private bool VerificaSettore()
        {
            return Righe.Count == 0 || !StringChecks.HasValue(Lettura.Settore) || Righe.Exists(r => r.Settore == Lettura.Settore);
        }

        private void AssegnaSettore(string codice, out bool assegnato)
        {
            assegnato = Lettura.Settore != codice;
            Lettura.Settore = codice;
        }

        /// <summary>
        /// Salva la lettura in corso e chiude.
        /// </summary>
        private async Task Elabora()
        {
            chiusuraRichiesta = true;
            await Salva();
        }

        /// <summary>
        /// Quantità scelta in SelezioneNumericaPage.
        /// </summary>
        private void RiportaQuantita(decimal valore)
        {
            Lettura.QuantitaUdm = (int)valore;
        }

        /// <summary>
        /// Merci modificate in EseguiEntrataDocumentoMerciPage.
        /// </summary>
        private void RiportaMerci(List<Merce> merci)
        {
            Lettura.Merci = merci;
        }

        /// <summary>
        /// Riferimenti del documento, modificati in una copia e riportati da RiportaRiferimenti.
        /// </summary>
        private async Task ApriRiferimenti()
        {
            EseguiEntrataDocumentoRiferimentiPage page = new EseguiEntrataDocumentoRiferimentiPage(new EseguiEntrataDocumentoRiferimentiViewModel(Title, new List<Riferimenti>(documento.Riferimenti ?? new List<Riferimenti>())) { Riporta = RiportaRiferimenti });
            await Shell.Current.Navigation.PushAsync(page);
        }

        private void RiportaRiferimenti(List<Riferimenti> riferimenti)
        {
            documento.Riferimenti = riferimenti;
        }

        #endregion

        #region Metodi
        private async Task Elimina()
        {
            // The confirmation question is asked only when a confirmation id exists; with zero the
            // readings are cleared without asking.
            if (idConferma != 0)
            {
                if (!await ServiceClient.ShowQuestionAsync(Labels.Format(Labels.Eliminare_Tutte_Letture_Effettuate, Lettura.Barcode.Count.ToString())))
                    return;
            }
            // The order data check runs after the user agrees, so a refused question never reaches
            // the service; a failed check leaves the readings untouched.
            if (idConferma != 0)
            {
                if (!await new WorkOrderService().CheckOrderData(idConferma))
                    return;
            }
            // Conferma runs only after AzzeraLetture reports success; a false result stops before
            // confirming.
            if (!AzzeraLetture(true))
                return;
            await Conferma();
        }

        /// <summary>
        /// IsBusy guards against a second tap starting the operation while one is still running.
        /// </summary>
        private async Task Esegui()
        {
            if (IsBusy)
                return;
            IsBusy = true;
            await EseguiOperazione();
            // IsBusy is reset only when EseguiOperazione returns normally; an exception leaves it
            // set and later calls return at once.
            IsBusy = false;
        }

        private async Task Seleziona()
        {
            // The selected field decides the action: quantity, anomaly, depot, sector, save, close
            // or process.
            if (campoSelezionato == StateCodes.ToIndex(131))
            {
                SelezioneNumericaPage page = new SelezioneNumericaPage(new SelezioneNumericaViewModel(Labels.Format(Labels.Quantita_Udm), Lettura.QuantitaUdm, StateCodes.ToIndex(263), false) { Riporta = RiportaQuantita });
                await Shell.Current.Navigation.PushAsync(page);
            }
            else if (campoSelezionato == StateCodes.ToIndex(36))
            {
                List<CodiceDescrizione> anomalie = Globale.Anagrafica(TipiAnagrafica.Anomalie);
                // An empty code entry is put first so the user can clear the anomaly.
                anomalie.Insert(0, new CodiceDescrizione("", Labels.Format(Labels.Nessuna)));
                CodiceDescrizione anomalia = await ServiceClient.ShowSelectionAsync(Labels.Format(Labels.Selezione_Anomalia), anomalie, "", true);
                if (anomalia != null)
                    await ImpostaAnomalia(anomalia.Codice, anomalia.Descrizione);
            }
            else if (campoSelezionato == StateCodes.ToIndex(116))
            {
                CodiceDescrizione deposito = await ServiceClient.ShowSelectionAsync(Labels.Format(Labels.Selezione_Deposito), Globale.Anagrafica(TipiAnagrafica.Depositi), "", true);
                if (deposito != null)
                    await ImpostaDeposito(deposito.Codice, deposito.Descrizione);
            }
            else if (campoSelezionato == StateCodes.ToIndex(35))
            {
                List<CodiceDescrizione> settori = new List<CodiceDescrizione>();
                // With no rows yet, every sector whose service matches the looked-up value is
                // offered; otherwise only the distinct sectors already used by the rows, so a new
                // reading cannot add another sector.
                if (Righe.Count() == 0)
                {
                    foreach (Settore settore in Globale.Settori)
                    {
                        if (settore.Servizio == StringTable.Lookup(46938))
                            settori.Add(new CodiceDescrizione(settore.Codice, settore.Descrizione));
                    }
                }
                else
                {
                    foreach (string codice in Righe.Select(r => r.Settore).Distinct())
                    {
                        // Settore is a struct: for a row sector missing from Globale.Settori, Find
                        // returns an empty Settore and the description is empty.
                        settori.Add(new CodiceDescrizione { Codice = codice, Descrizione = Globale.Settori.Find(s => s.Codice == codice).Descrizione });
                    }
                }
                CodiceDescrizione selezionato = await ServiceClient.ShowSelectionAsync(Labels.Format(Labels.Selezione_Settore), settori, "", false);
                if (selezionato != null)
                    await ImpostaSettore(selezionato.Codice, selezionato.Descrizione);
            }
            else if (campoSelezionato == StateCodes.ToIndex(29))
            {
                await Salva();
            }
            else if (campoSelezionato == StateCodes.ToIndex(194))
            {
                // Without a required sector, closing just flags the request and confirms.
                if (!settoreRichiesto)
                {
                    chiusuraRichiesta = true;
                    await Conferma();
                }
                else if (VerificaSettore())
                {
                    // A reading that already has a sector is saved directly; otherwise the user
                    // picks one first.
                    if (StringChecks.HasValue(Lettura.Settore))
                    {
                        await Salva();
                    }
                    else
                    {
                        List<CodiceDescrizione> settori = new List<CodiceDescrizione>();
                        if (Righe.Count() == 0)
                        {
                            foreach (Settore settore in Globale.Settori)
                            {
                                if (settore.Servizio == StringTable.Lookup(46938))
                                    settori.Add(new CodiceDescrizione(settore.Codice, settore.Descrizione));
                            }
                        }
                        else
                        {
                            foreach (string codice in Righe.Select(r => r.Settore).Distinct())
                            {
                                settori.Add(new CodiceDescrizione { Codice = codice, Descrizione = Globale.Settori.Find(s => s.Codice == codice).Descrizione });
                            }
                        }
                        CodiceDescrizione selezionato = await ServiceClient.ShowSelectionAsync(Labels.Format(Labels.Selezione_Settore), settori, "", false);
                        if (selezionato != null)
                        {
                            // The out flag from AssegnaSettore is discarded, so saving goes ahead
                            // whatever it reports.
                            AssegnaSettore(selezionato.Codice, out bool _);
                            await Salva();
                        }
                    }
                }
            }
            else if (campoSelezionato == StateCodes.ToIndex(5))
            {
                await Elabora();
            }
        }

        private async Task Chiudi()
        {
            if (IsBusy)
                return;
            IsBusy = true;
            // The page is popped before Chiusura fires, so the handler runs with the previous page
            // on top.
            await Shell.Current.Navigation.PopAsync();
            Chiusura?.Invoke();
            IsBusy = false;
        }

        private async Task ApriMerci()
        {
            if (IsBusy)
                return;
            IsBusy = true;
            // Merci is copied into a new list, so the goods page edits its own list and changes
            // come back only through RiportaMerci.
            EseguiEntrataDocumentoMerciPage page = new EseguiEntrataDocumentoMerciPage(new EseguiEntrataDocumentoMerciViewModel(Title, documento, new List<Merce>(Lettura.Merci), opzione1, opzione2, opzione3, opzione4, opzione5, opzione6, opzione7, opzione8, opzione9) { Riporta = RiportaMerci });
            await Shell.Current.Navigation.PushAsync(page);
            IsBusy = false;
        }
        #endregion
    }
}
