using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.DataLayer.Base;
using SyroTo.Model.Base;
using SyroTo.View.Base.Utility;

namespace SyroTo.ViewModel.Base;

/// <summary>
/// Accesso dell'operatore con utente e password, con il badge letto dallo scanner o con l'utente
/// Windows, e scelta della lingua dell'interfaccia.
/// </summary>
public partial class LoginViewModel : BaseViewModel
{
    [ObservableProperty]
    private string utente;

    [ObservableProperty]
    private string password;

    [ObservableProperty]
    private ObservableCollection<Lingua> lingue = new ObservableCollection<Lingua>();

    public LoginViewModel()
    {
        Title = "Accesso";
        Caricamento = CaricaLingueAsync();
    }

    /// <summary>
    /// Caricamento delle lingue disponibili, avviato alla creazione.
    /// </summary>
    public Task Caricamento { get; }

    #region "Accesso"

    [RelayCommand]
    private async Task Accedi()
    {
        if (!StringChecks.HasValue(Utente) || !StringChecks.HasValue(Password))
        {
            await ServiceClient.messaggio("Inserire utente e password");
            return;
        }
        Login login = new Login();
        await Esegui(login, login.EseguiUtentePassword(Utente, Password), Utente);
    }

    [RelayCommand]
    private async Task AccediWindows()
    {
        Login login = new Login();
        await Esegui(login, login.EseguiUtenteWindows(), Environment.UserName);
    }

    /// <summary>
    /// Accesso con il badge: ogni lettura dello scanner su questa pagina è il badge dell'operatore.
    /// </summary>
    public async Task AccediBadge(string barcode)
    {
        Login login = new Login();
        await Esegui(login, login.EseguiBarcode(barcode.ToCharArray()), null);
    }

    /// <summary>
    /// Attende l'accesso; se riesce riempie Globale con i dati dell'operatore, carica i dati
    /// globali e passa alla scelta di magazzino e attrezzatura, altrimenti mostra la risposta.
    /// </summary>
    private async Task Esegui(Login login, Task<bool> accesso, string utente)
    {
        IsBusy = true;
        try
        {
            if (!await accesso)
            {
                await ServiceClient.rispostaServer(login.RispostaWs);
                return;
            }
            Login.Content dati = login.Item;
            Globale.Accesso = dati;
            Globale.Utente = StringChecks.HasValue(utente) ? utente : dati.Operatore;
            Globale.Operatore = dati.Operatore;
            Globale.OperatoreTipo = dati.OperatoreTipo;
            Globale.Lingua = dati.OperatoreLingua;
            Globale.MagazzinoAbilitato = dati.MagazzinoAbilitato;
            Globale.SuonoEsatto = dati.SuonoEsatto;
            Globale.SuonoErrato = dati.SuonoErrato;
            Globale.UtenteServerComandi = dati.UtenteServerComandi;
            Globale.IdSessioneServerComandi = dati.IdSessioneServerComandi;

            GlobalDataLoader datiGlobali = new GlobalDataLoader();
            if (!await datiGlobali.LoadGlobalDataAsync())
            {
                await ServiceClient.rispostaServer(datiGlobali.RispostaWs);
                return;
            }
            Application.Current.Dispatcher.Dispatch(async () => await Shell.Current.GoToAsync(nameof(SelezioneMagazzinoAttrezzaturaPage)));
        }
        finally
        {
            IsBusy = false;
        }
    }

    #endregion

    #region "Lingua"

    private async Task CaricaLingueAsync()
    {
        ItemListLoader elenco = new ItemListLoader();
        if (await elenco.LoadItems(Globale.Societa))
            Lingue = new ObservableCollection<Lingua>(elenco.Items.Select(codice => new Lingua { Codice = codice, Descrizione = codice }));
    }

    /// <summary>
    /// La lingua scelta carica il suo vocabolario nei testi dell'interfaccia.
    /// </summary>
    [RelayCommand]
    private async Task ScegliLingua(Lingua lingua)
    {
        if (lingua == null)
            return;
        TranslationLoader traduzioni = new TranslationLoader();
        if (await traduzioni.LoadTranslationsAsync(Globale.Societa, lingua.Codice))
            Globale.Lingua = lingua.Codice;
        else
            await ServiceClient.rispostaServer(traduzioni.RispostaWs);
    }

    #endregion
}
