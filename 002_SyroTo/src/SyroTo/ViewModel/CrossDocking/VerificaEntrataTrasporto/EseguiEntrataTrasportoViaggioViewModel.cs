using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using SyroTo.DataLayer.CrossDocking.VerificaEntrataTrasporto;
using SyroTo.Model.Comune;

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

        #endregion

        #region Lettura e scorciatoie

        /// <summary>
        /// Codice letto dallo scanner.
        /// </summary>
        public Task LeggiCodice(string codice) => Task.CompletedTask;

        #endregion

        #region Pulsanti

        private void BtnScansioneUdmPrecedente_Click() { }
        private void BtnScansioneUdmSucessivo_Click() { }
        private void BtnOrdiniPrecedente_Click() { }
        private void BtnOrdiniSucessivo_Click() { }
        private void FiltroConclusi_Tap() { }
        private void BtnSchermata_Click(string schermata) { }
        private async Task BtnClearUdms_Click() { }
        private async Task BtnClearCaricoScarico_Click() { }
        private async Task BtnFine_Click() { }
        private async Task BtnMemorizza_Click() { }
        private async Task BtnFoto_Click() { }
        private async Task BtnNuovaEntrataLibera_Click() { }
        private async Task BtnModificaQuantita_Click() { }
        private async Task BtnNonArrivato_Click() { }
        private async Task BtnMotrice_Click() { }
        private async Task BtnRimorchio_Click() { }
        private async Task BtnAnomalia_Click() { }

        #endregion

        #region Metodi

        private async Task<bool> EsistonoModificheAsync() { return false; }
        private void GestisciModifiche() { }
        private void VerificaCliente(out bool valido, out string messaggio) { valido = true; messaggio = ""; }
        private async Task GestisciCodiceNonAssociato(string codice) { }
        private async Task AggiungiUdmVerificata(DettaglioKey dettaglio, int udmNumero, string codiceEsterno) { }
        private void ApplicaFiltro(ref List<DettaglioKey> lista) { }
        private void AggiornaLista() { }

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
