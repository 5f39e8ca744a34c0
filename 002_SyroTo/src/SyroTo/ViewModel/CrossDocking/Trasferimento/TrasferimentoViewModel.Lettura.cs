/*
 * Reads a scanned barcode and routes it by the kind of code the loader reports and by the current
 * data type of the transfer. ParseBarcodeAsync is the entry point: a unit code goes to
 * CheckUdmAsync, a location goes to ProcessLocationAsync, and an unknown code or one of type
 * StateCodes.ToIndex(8) goes to ProcessBarcodeAsync. ProcessBarcodeAsync then resolves the unit
 * through the service, selects an item already in the list, or falls back to CheckUdmAsync.
 * CheckUdmAsync picks ValidateTransferAsync for positionOut, ValidateUbicazioneAsync for
 * positionIn, or a plain code selection otherwise. The methods share CurrentItem, CurrentIndex and
 * IsDepositAllSelected, and a successful scan ends with a success notification and rebuilt info
 * rows.
 */
using SyroTo.Classi.CrossDocking.Enums;
using SyroTo.Classi.Structs;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SyroTo.ViewModel.CrossDocking.Trasferimento
{
    public partial class TrasferimentoViewModel : BaseViewModel
    {
        private async Task ParseBarcodeAsync(char[] barcode)
        {
            var reader = new BarcodeDataLoader();

            var valori = new List<DeterminaAncheDaValore>();
            // The loader gets a single filter value, passed along with the current data type.
            valori.Add((DeterminaAncheDaValore)StateCodes.ToIndex(5));

            // A failed load shows the service response and returns before the failure
            // notification, so only that response reaches the user.
            if (!(await reader.LoadBarcodeDataAsync(barcode, valori, CurrentDataType)))
            {
                ServiceClient.rispostaServer(reader.RispostaWs);
                return;
            }

            // esito stays false for any barcode type not handled below, so such codes end in
            // NotifyFailure.
            var esito = false;

            var tipo = reader.Dati.Tipo;

            if (tipo == TipiBarCode.Udm)
            {
                esito = await CheckUdmAsync(false,
                                            new string(barcode),
                                            reader.Dati.CodicePulito,
                                            reader.Dati.Udm);
            }
            else if (tipo == TipiBarCode.Ubicazione)
            {
                esito = await ProcessLocationAsync(reader.Dati.Ubicazione);
            }
            else if (tipo == TipiBarCode.Sconosciuto || (int)tipo == StateCodes.ToIndex(8))
            {
                // The cleaned code is passed as both primary and secondary code, while the raw
                // scanned text is what ParseUdmAsync parses.
                esito = await ProcessBarcodeAsync(false,
                                                  barcode,
                                                  new string(barcode),
                                                  reader.Dati.Tipo,
                                                  reader.Dati.CodicePulito,
                                                  reader.Dati.CodicePulito);
            }

            if (!esito)
            {
                ServiceClient.NotifyFailure();
                return;
            }

            ServiceClient.NotifySuccess();

            // Info rows are rebuilt only after a successful scan.
            BuildInfoRows();
        }

        /// <summary>
        /// Returns false when the code does not parse as a unit. A unit already in Items becomes
        /// the current item without further checks; any other unit goes through CheckUdmAsync.
        /// </summary>
        private async Task<bool> ProcessBarcodeAsync(bool isPartial,
                                                     char[] buffer,
                                                     string code,
                                                     TipiBarCode barcodeType,
                                                     string primaryCode,
                                                     string secondaryCode)
        {
            var (trovato, udm) = await ParseUdmAsync(code);

            if (!trovato)
            {
                return false;
            }

            // Anno zero means the code did not yield a full unit. Only Sconosciuto or type ToIndex(8) may
            // then be resolved by the service from the raw scanned buffer; any other type fails
            // here.
            if (udm.Anno == 0)
            {
                // From ParseBarcodeAsync this test passes, since that caller only comes here for
                // those two types.
                if ((int)barcodeType != StateCodes.ToIndex(8) && barcodeType != TipiBarCode.Sconosciuto)
                {
                    return false;
                }

                var resolver = new BarcodeUdmLookup();

                if (!(await resolver.LookupAsync(buffer)))
                {
                    ServiceClient.rispostaServer(resolver.RispostaWs);
                    return false;
                }

                udm = resolver.Udm;

                // The unit returned by the service is verified and shown, but it is neither
                // matched against Items nor passed to CheckUdmAsync.
                if (!(await VerifyUdmAsync(udm)))
                {
                    return false;
                }

                BuildInfoRows();

                return true;
            }

            // FindItemIndex returns -1 when no item matches the unit.
            var index = FindItemIndex(udm);

            if (index != -1)
            {
                // CurrentItem and CurrentIndex are set together so that both refer to the same
                // entry.
                CurrentItem = Items[index];

                CurrentIndex = index;

                BuildInfoRows();

                return true;
            }

            return await CheckUdmAsync(isPartial, primaryCode, secondaryCode, udm);
        }

        /// <summary>
        /// Reads where the unit currently sits. A unit with no warehouse needs no action and counts
        /// as success. With deposit-all, that location goes to SaveAllocationAsync. A location
        /// equal to the current item's one adds the unit and validates the transfer. Any other
        /// location is passed to SetLocationAsync.
        /// </summary>
        private async Task<bool> ValidateUbicazioneAsync(bool isConfirmed, string note, string reference, Udm udm)
        {
            var lookup = new LocationLoader();

            if (!(await lookup.LoadLocation(udm.Anno, udm.Gruppo, udm.Numero)))
            {
                ServiceClient.rispostaServer(lookup.RispostaWs);
                return false;
            }

            if (!StringChecks.HasValue(lookup.Ubicazione.Magazzino))
            {
                return true;
            }

            if (IsDepositAllSelected)
            {
                return await SaveAllocationAsync(lookup.Ubicazione.Magazzino,
                                             lookup.Ubicazione.Settore,
                                             lookup.Ubicazione.Codice);
            }

            // All three parts must match. For example, the same Magazzino and Settore with a
            // different Codice falls through to SetLocationAsync.
            if (lookup.Ubicazione.Magazzino == CurrentItem.Location.Magazzino &&
                lookup.Ubicazione.Settore == CurrentItem.Location.Settore &&
                lookup.Ubicazione.Codice == CurrentItem.Location.Codice)
            {
                // BtnAggiungi_Click runs before the validation, so the add happens even if
                // ValidateTransferAsync then returns false.
                BtnAggiungi_Click();
                return await ValidateTransferAsync(isConfirmed,
                                                   note,
                                                   reference,
                                                   udm);
            }

            await SetLocationAsync(lookup.Ubicazione.Magazzino,
                                   lookup.Ubicazione.Settore,
                                   lookup.Ubicazione.Codice,
                                   "",
                                   false);
            return true;
        }

        /// <summary>
        /// Applies the location only in positionIn mode and does nothing in any other mode.
        /// </summary>
        private async Task ApplyInboundLocationAsync(Ubicazione location)
        {
            if (CurrentDataType == TipoDato.positionIn)
            {
                await SetLocationAsync(location.Magazzino,
                                       location.Settore,
                                       location.Codice,
                                       "",
                                       false);
            }
        }

        /// <summary>
        /// Outside positionOut only the code is selected. In positionOut the item is resolved
        /// against CurrentItem with an empty location. Unless isReset is true, its availability is
        /// then checked, and a failed check clears CurrentItem to its default so the rejected item
        /// does not stay selected.
        /// </summary>
        private async Task<bool> ValidateTransferAsync(bool isReset, string label, string code, Udm udm)
        {
            if (CurrentDataType != TipoDato.positionOut)
            {
                return SelectItemByCode(code);
            }

            var (esito, item) = await ResolveItemAsync(isReset,
                                                       label,
                                                       code,
                                                       udm,
                                                       new Ubicazione(),
                                                       CurrentItem);

            if (!esito)
            {
                return false;
            }

            CurrentItem = item;

            if (!isReset)
            {
                if (!(await CheckAvailabilityAsync()))
                {
                    CurrentItem = default(BagItem);
                    return false;
                }
            }

            // Sections are rebuilt only once the item has been accepted.
            RebuildSections();

            return true;
        }

        /// <summary>
        /// Accepts a location only in positionOut or positionIn and only in the warehouse held in
        /// Globale.MagazzinoCodice. For example, a scanned location in another warehouse returns
        /// false, and ParseBarcodeAsync signals failure.
        /// </summary>
        private async Task<bool> ProcessLocationAsync(Ubicazione location)
        {
            if (CurrentDataType != TipoDato.positionOut && CurrentDataType != TipoDato.positionIn)
            {
                return false;
            }

            if (SyroTo.Classi.Globale.MagazzinoCodice != location.Magazzino)
            {
                return false;
            }

            // IsDepositAllSelected places every unit at the location. Its failure is reported with a
            // specific message.
            if (IsDepositAllSelected)
            {
                if (!(await SaveAllocationAsync(location.Magazzino,
                                            location.Settore,
                                            location.Codice)))
                {
                    ServiceClient.rispostaServer(Labels.Format(Labels.Memorizzazione_Deposito_Tutto));
                    return false;
                }
            }
            else
            {
                // SetLocationAsync refuses the location while the item still awaits its unit.
                if (!(await SetLocationAsync(location.Magazzino,
                                             location.Settore,
                                             location.Codice,
                                             "",
                                             false)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// In positionOut and positionIn the unit goes to the matching validation, and in any other
        /// mode tag alone picks the item. From the Udm branch of ParseBarcodeAsync, name is the raw
        /// scan and tag is the cleaned code.
        /// </summary>
        private async Task<bool> CheckUdmAsync(bool isPart, string name, string tag, Udm udm)
        {
            if (CurrentDataType == TipoDato.positionOut)
            {
                return await ValidateTransferAsync(isPart, name, tag, udm);
            }
            if (CurrentDataType == TipoDato.positionIn)
            {
                return await ValidateUbicazioneAsync(isPart, name, tag, udm);
            }
            return SelectItemByCode(tag);
        }
    }
}
