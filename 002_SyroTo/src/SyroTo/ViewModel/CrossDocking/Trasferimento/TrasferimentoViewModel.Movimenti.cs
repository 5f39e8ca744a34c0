/*
 * Moves cross-docking handling units on the transfer screen. It loads parameters and items, shows
 * the allocation page, and submits moves to the item's destination, to a chosen location or to the
 * operator's temporary location. LoadAsync must run first because it sets Parameters, and every
 * submit reads the transfer reason from it. Items, CurrentItem and CurrentIndex are shared: a
 * deposit removes the current entry, and an emptied list is reloaded through
 * CheckAvailabilityAsync. When a server call fails, the error is reported through ServiceClient
 * and false is returned; on success the info rows are rebuilt or ConfirmAsync runs, depending on
 * CloseAfterDeposit.
 */
using SyroTo.Classi;
using SyroTo.Classi.Structs;
using SyroTo.Model.Comune;
using SyroTo.View.Magazzino.Comuni;
using SyroTo.ViewModel.Magazzino.Comuni;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using CommunityToolkit.Mvvm.Input;

namespace SyroTo.ViewModel.CrossDocking.Trasferimento
{
    public partial class TrasferimentoViewModel : BaseViewModel
    {
        /// <summary>
        /// Returns true once the page is pushed, without waiting for a choice; the chosen location
        /// comes back through OnSelezioneEseguita.
        /// </summary>
        private async Task<bool> ShowAllocationAsync()
        {
            // Each allowed location keeps its sector and code but takes the global warehouse code,
            // not one from the item.
            List<Classi.Structs.Ubicazione> loc = new List<Classi.Structs.Ubicazione>();
            foreach (var ubi in CurrentItem.Ubicazioni)
                loc.Add(new Classi.Structs.Ubicazione(Globale.MagazzinoCodice, ubi.Settore, ubi.Codice));

            string nUdm = string.Empty;
            // The cast truncates, so 1.7 shows the unit label while 0.9 becomes 0 and leaves nUdm
            // empty.
            if ((int)CurrentItem.QuantitaDaEvadere == 1)
                nUdm = Labels.Format(Labels.Trasferimento_Udm + "\n" + FormatHelper.FormatOffsetLabel(CurrentItem.ChiaveUdm.Anno, CurrentItem.ChiaveUdm.Gruppo, CurrentItem.ChiaveUdm.Numero));

            // Works on a copy so the blank and confirmation rows added below never enter LstInfo
            // itself.
            List<RigaInfo> info = new List<RigaInfo>();
            foreach (RigaInfo ri in LstInfo)
                info.Add(ri);
            info.Add(new RigaInfo("", ""));
            info.Add(new RigaInfo(Labels.Format(Labels.Richiesto), Labels.Format(Labels.CONFERMA_ALLOCAZIONE), true));

            AllocazionePage pagina = new AllocazionePage(new AllocazioneViewModel(loc, nUdm, info) { SelezioneEseguita = OnSelezioneEseguita });

            await Shell.Current.Navigation.PushAsync(pagina);

            return true;
        }

        public async Task<bool> LoadAsync(bool closeAfterDeposit, Udm udmSelezionata)
        {
            // Stored before any check can fail, because the deposit paths read it later.
            CloseAfterDeposit = closeAfterDeposit;
            Title = Labels.Trasferimento;

            ParametersLoader ws = new ParametersLoader();
            if (!await ws.LoadParametersAsync())
            {
                ServiceClient.rispostaServer(ws.RispostaWs);
                // The page is closed only when parameter loading fails; the checks below return
                // false and leave it open.
                await Shell.Current.Navigation.PopAsync();

                return false;
            }

            Parameters = ws.Parametri;
            if (!StringChecks.HasValue(Parameters.CausaleTrasferimento))
            {
                ServiceClient.messaggio(Labels.Format(Labels.Causale_Trasferimento_Non_Valorizzata_Configurazione));
                return false;
            }

            // Both values are required because MoveToTemporaryLocationAsync submits to the
            // operator's temporary sector and location.
            if (!StringChecks.HasValue(Globale.OperatoreCrDkUbicazione) || !StringChecks.HasValue(Globale.OperatoreCrDkSettore))
            {
                ServiceClient.messaggio(Labels.Format(Labels.Ubicazione_Temporanea_Non_Impostata, Globale.Operatore, Globale.MagazzinoDescrizione));
                return false;
            }

            ResetState();
            if (!await VerifyUdmAsync(udmSelezionata))
                return false;
            if (!BuildInfoRows())
                return false;

            return true;
        }

        private async Task<bool> CheckAvailabilityAsync()
        {
            // default(Udm) has Numero 0, so no unit is preselected and the current item is the one
            // left after loading.
            return await VerifyUdmAsync(default(Udm));
        }

        private async Task<bool> VerifyUdmAsync(Udm udm)
        {
            ResetState();
            if (!await LoadItemsAsync())
                return false;

            // A Numero of 0 means no unit was passed in; a unit not found in Items (index -1)
            // leaves the current item unchanged.
            if (udm.Numero != 0)
            {
                int index = FindItemIndex(udm);
                if (index != -1)
                {
                    CurrentItem = Items[index];
                    CurrentIndex = index;
                }
            }

            Entries.Clear();
            AddSection(TipoDato.Udm);
            CurrentDataType = CurrentItem.DataType;
            // LoadCurrentItem rebuilds the sections (Barcode, then Ubicazione) that show the
            // item's rows, in place of the Udm one.
            LoadCurrentItem();
            return true;
        }

        private async Task<bool> DepositCurrentAsync(bool isOk)
        {
            CrossDockingSubmitter ws = new CrossDockingSubmitter();
            if (!await ws.SubmitAsync(CurrentItem.SettoreDestinazione, CurrentItem.MagazzinoDestinazione, CurrentItem.UbicazioneDestinazione, Parameters.CausaleTrasferimento, new List<UdmCompleto> { new UdmCompleto(CurrentItem.ChiaveUdm.Anno, CurrentItem.ChiaveUdm.Gruppo, CurrentItem.ChiaveUdm.Numero, "") }))
            {
                ServiceClient.rispostaServer(ws.RispostaWs);
                return false;
            }

            // Drops the deposited unit, and resetting the index makes the first remaining item
            // current.
            Items.RemoveAt(CurrentIndex);
            CurrentIndex = 0;
            if (Items.Count > 0)
            {
                LoadCurrentItem();
                return true;
            }

            // Reached only when the list is empty, so the items are fetched again from the server.
            if (!await CheckAvailabilityAsync())
                return false;

            // Unless the screen closes after the deposit, the info rows are rebuilt and it stays open;
            // otherwise the result goes to ConfirmAsync.
            if (!CloseAfterDeposit)
                return BuildInfoRows();

            await ConfirmAsync(true, isOk);
            return true;
        }

        private async Task<bool> SaveAllocationAsync(string magazzino, string settore, string ubicazione)
        {
            // An empty list or a rejected location ends with true and submits nothing.
            if (Items.Count == 0)
                return true;
            if (!IsLocationAccepted(magazzino, settore, ubicazione))
                return true;

            // The location must be in the list of every item that has one; an item with a null or
            // empty list accepts any location.
            foreach (BagItem item in Items)
            {
                if (item.Ubicazioni != null && item.Ubicazioni.Count != 0)
                {
                    if (!item.Ubicazioni.Exists(u => u.Equals(new Classi.Structs.Ubicazione(magazzino, settore, ubicazione))))
                    {
                        ServiceClient.ubicazioneNonAmmessa();
                        return false;
                    }
                }
            }

            // Saves the current item first because the loop reassigns CurrentItem, which ends up
            // as the last item.
            Items[CurrentIndex] = CurrentItem;
            List<UdmCompleto> udms = new List<UdmCompleto>();
            foreach (BagItem item in Items)
            {
                CurrentItem = item;
                CurrentItem.MagazzinoDestinazione = magazzino;
                CurrentItem.SettoreDestinazione = settore;
                CurrentItem.UbicazioneDestinazione = ubicazione;
                udms.Add(new UdmCompleto(CurrentItem.ChiaveUdm.Anno, CurrentItem.ChiaveUdm.Gruppo, CurrentItem.ChiaveUdm.Numero, ""));
            }

            CrossDockingSubmitter ws = new CrossDockingSubmitter();
            // The destination warehouse sent is the global warehouse code; the magazzino argument
            // is only stored on the items.
            if (!await ws.SubmitAsync(settore, Globale.MagazzinoCodice, ubicazione, Parameters.CausaleTrasferimento, udms))
            {
                ServiceClient.rispostaServer(ws.RispostaWs);
                return false;
            }

            if (!await CheckAvailabilityAsync())
                return false;

            if (!CloseAfterDeposit)
                return BuildInfoRows();

            await ConfirmAsync(true, true);
            return true;
        }

        private async Task<bool> MoveToTemporaryLocationAsync()
        {
            CrossDockingSubmitter ws = new CrossDockingSubmitter();
            // Only submits the move; the item stays in Items and nothing is reloaded here.
            if (!await ws.SubmitAsync(Globale.OperatoreCrDkSettore, Globale.OperatoreCrDkMagazzino, Globale.OperatoreCrDkUbicazione, Parameters.CausaleTrasferimento, new List<UdmCompleto> { new UdmCompleto(CurrentItem.ChiaveUdm.Anno, CurrentItem.ChiaveUdm.Gruppo, CurrentItem.ChiaveUdm.Numero, "") }))
            {
                ServiceClient.rispostaServer(ws.RispostaWs);
                return false;
            }

            return true;
        }
    }
}
