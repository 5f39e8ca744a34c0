/*
 * View model for finding pickups by correspondent. The search fields bind to the page, and
 * CercaCorrispondente turns the typed text into the Corrispondente code and description, asking
 * the user to choose when several match. CercaRitiriCorrispondente then reads that code, the two
 * dates and the reference, and replaces LstRitiri with the result. A correspondent must be chosen
 * before the pickup search, because its code is parsed as a number. Item_Click shows every field
 * of one pickup in a message.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using static SyroTo.Classi.Globale;
using SyroTo.Model.Comune;
using System.Collections.ObjectModel;
using System.Diagnostics;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi.CustomControls;
using SyroTo.Model.Spedizioni;
using CyreNia.Magazzino.Mobile.Library.Spedizioni.Structs;
using SyroTo.View.Spedizioni.ListeCaricoScarico;
using SyroTo.View.Spedizioni;
using SyroTo.Classi.Helpers;

namespace SyroTo.ViewModel.Spedizioni.ListeCaricoScarico
{
    public partial class RitiriDaCorrispondenteViewModel : BaseViewModel
    {
        public RitiriDaCorrispondenteViewModel()
        {
        }
        #region Proprietà

        [ObservableProperty] private string? _txtCercaDa;
        [ObservableProperty] private string? _txtCercaA;
        [ObservableProperty] private string? _txtCercaItnRif;
        [ObservableProperty] private string? _txtCorrispondenteCerca;
        #endregion

        #region Metodi
        private ObservableCollection<ListeCaricoScaricoRitiro>? _lstRitiri;
        public ObservableCollection<ListeCaricoScaricoRitiro>? LstRitiri
        {
            get => _lstRitiri;
            // The whole collection is swapped out on each search, and SetProperty tells the page
            // about the new instance.
            set => SetProperty(ref _lstRitiri, value);
        }
        [RelayCommand]
        public async Task CercaRitiriCorrispondente()
        {

            IsBusy = true;

            try
            {
                // Dates are expected as text with hyphens. "2024-03-15" becomes 20240315. A null
                // or non-numeric value throws here, and the error dialog shown in catch reports
                // it; so does an empty correspondent code.
                int dtfrom = Convert.ToInt32(TxtCercaDa.Replace("-", ""));
                int dtto = Convert.ToInt32(TxtCercaA.Replace("-", ""));
                // The parse fails if no correspondent has been chosen, since Codice is then empty.
                int corrispondente = int.Parse(Corrispondente.Codice);

                LstRitiri = await Services.ListeCaricoScarico.ListeCaricoScaricoBl.GetListaRitiriByCorrispondente(ParametriSpedizioni, corrispondente, dtfrom, dtto, TxtCercaItnRif);
            }
            catch (Exception ex)
            {
                // The returned task is discarded, so finally clears IsBusy without waiting for the
                // message.
                _ = ServiceClient.rispostaServer(ex.Message);
            }
            finally
            {
                IsBusy = false;
            }

            // This runs after finally, even when the search failed, and saves only when the
            // settings changed.
            if (Tools.IsImpostazioniChanged) { await Tools.SalvaPreferenze(); }
        }


        #region Filtri
        /// <summary>
        /// The field starts as a new object, so the bindings never see null.
        /// </summary>
        [ObservableProperty] private CodiceDescrizione _corrispondente = new();
        [RelayCommand]
        public async Task CercaCorrispondente()
        {

            IsBusy = true;

            try
            {
                CorrispondentiLoader loader = new CorrispondentiLoader();
                // A false result from the loader leads to the same "not found" branch as an empty
                // list.
                List<CorrispondentiLoader.Corrispondente>? retCorr = await loader.LoadCorrispondentiAsync(TxtCorrispondenteCerca) ? loader.LstCorrispondenti : null;
                if (retCorr == null || retCorr.Count == 0)
                {
                    // The description carries the message to the user, and the empty code makes a
                    // later pickup search fail.
                    Corrispondente.Codice = "";
                    Corrispondente.Descrizione = "Nessun corrispondente trovato";
                    return;
                }

                if (retCorr.Count == 1)
                {
                    Corrispondente.Codice = retCorr[0].Codice.ToString();
                    Corrispondente.Descrizione = retCorr[0].RagioneSociale;
                    return;
                }

                string[] lst = new string[retCorr.Count];
                for (int i = 0; i < retCorr.Count; i++)
                {
                    // Each entry reads as "code - business name", for example "123 - ACME SRL".
                    lst[i] = retCorr[i].Codice + " - " + retCorr[i].RagioneSociale;
                }

                // "Chiudi" stands for cancel, and a null selection is also treated as "Chiudi".
                string lstValore = (await ServiceClient.ShowSelectionAsync("RICERCA CORRISPONDENTE", lst.Select(l => new CodiceDescrizione("", l)).ToList(), "Chiudi", false))?.Descrizione ?? "Chiudi";

                Debug.WriteLine("Action: {0}", lstValore);
                if (lstValore != @"Chiudi")
                {
                    // Splitting at the first hyphen only keeps hyphens that belong to the name:
                    // "123 - Rossi-Bianchi" gives "123" and "Rossi-Bianchi".
                    string[] parti = lstValore.Split('-', 2);
                    if (parti.Count() > 1)
                    {
                        Corrispondente.Codice = parti[0].Trim();
                        Corrispondente.Descrizione = parti[1].Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                _ = ServiceClient.rispostaServer(ex.Message);
            }
            finally
            {
                IsBusy = false;
                // Codice and Descrizione change inside the same object: the page is told here.
                OnPropertyChanged(nameof(Corrispondente));
            }
        }
        #endregion

        #region Elenco
        /// <summary>
        /// Apre il ritiro scelto: ne mostra tutti i dati, anche quelli che l'elenco non ha in colonna.
        /// </summary>
        [RelayCommand]
        private async Task Item_Click(ListeCaricoScaricoRitiro ritiro)
        {
            // Peso uses the format "0.0#", so 3 shows as "3.0" and 1.257 as "1.26".
            await ServiceClient.messaggio(string.Join(Environment.NewLine,
                $"{Labels.Ritiro}: {ritiro.Campo1A} {ritiro.Campo1B} {ritiro.Campo1C}",
                $"{ritiro.Campo2A} {ritiro.Campo2B} {ritiro.Campo2C}",
                $"{Labels.Corrispondente}: {ritiro.DesAnagrCorr}",
                $"{Labels.Mittente}: {ritiro.RagSocMitt}",
                $"{Labels.Destinatario}: {ritiro.RagSocDest}",
                ritiro.Campo6,
                ritiro.Campo7,
                $"{Labels.Peso}: {ritiro.Peso:0.0#}",
                ritiro.Campo9,
                $"{Labels.Udm}: {ritiro.IdSydalorUM}"), Labels.Ritiro);
        }
        #endregion

        #endregion

    }
}
