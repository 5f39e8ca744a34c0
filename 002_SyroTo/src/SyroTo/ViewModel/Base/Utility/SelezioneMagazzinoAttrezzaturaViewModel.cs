using CommunityToolkit.Mvvm.ComponentModel;
using SyroTo.Classi;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.Base.Utility;

/// <summary>
/// Scelta del magazzino e dell'attrezzatura dell'operatore, con gli slider o leggendone il codice.
/// </summary>
public partial class SelezioneMagazzinoAttrezzaturaViewModel : BaseViewModel
{
    [ObservableProperty]
    private List<CodiceDescrizione> listaMagazzini = new List<CodiceDescrizione>();

    [ObservableProperty]
    private CodiceDescrizione magazzinoSelezionato;

    [ObservableProperty]
    private List<CodiceDescrizione> listaAttrezzature = new List<CodiceDescrizione>();

    [ObservableProperty]
    private CodiceDescrizione attrezzaturaSelezionata;

    [ObservableProperty]
    private bool attrezzaturaAbilitata;

    public SelezioneMagazzinoAttrezzaturaViewModel()
    {
        Title = Labels.Magazzini;
        Caricamento = CaricaAsync();
    }

    /// <summary>
    /// Caricamento degli elenchi, avviato alla creazione.
    /// </summary>
    public Task Caricamento { get; }

    private async Task CaricaAsync()
    {
        IsBusy = true;
        WarehouseLoader elenchi = new WarehouseLoader();
        if (await elenchi.LoadWarehouseAsync())
        {
            AttrezzaturaAbilitata = elenchi.AttrezzaturaAbilitata;
            ListaMagazzini = elenchi.ListaMagazzini;
            ListaAttrezzature = elenchi.ListaAttrezzature;
            MagazzinoSelezionato = ListaMagazzini.FirstOrDefault(m => m.Codice == Globale.MagazzinoCodice) ?? ListaMagazzini.FirstOrDefault();
            AttrezzaturaSelezionata = ListaAttrezzature.FirstOrDefault(a => a.Codice == Globale.AttrezzaturaCodice) ?? ListaAttrezzature.FirstOrDefault();
        }
        else
            await ServiceClient.rispostaServer(elenchi.RispostaWs);
        IsBusy = false;
    }

    /// <summary>
    /// Il codice letto sceglie il magazzino o, se abilitata, l'attrezzatura.
    /// </summary>
    public async Task ScannaFisicoBarcode(string barcode)
    {
        CodiceDescrizione magazzino = ListaMagazzini.FirstOrDefault(m => m.Codice == barcode);
        CodiceDescrizione attrezzatura = AttrezzaturaAbilitata ? ListaAttrezzature.FirstOrDefault(a => a.Codice == barcode) : null;
        if (magazzino != null)
            MagazzinoSelezionato = magazzino;
        else if (attrezzatura != null)
            AttrezzaturaSelezionata = attrezzatura;
        else
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Labels.Magazzino} / {Labels.Attrezzature}: {barcode} ?");
            return;
        }
        ServiceClient.NotifySuccess();
    }

    /// <summary>
    /// Salva la scelta e le impostazioni dell'operatore per magazzino e attrezzatura, poi apre il menu.
    /// </summary>
    public async Task btnContinua_Click()
    {
        if (MagazzinoSelezionato == null)
        {
            await ServiceClient.messaggio(Labels.Magazzini);
            return;
        }
        string attrezzatura = AttrezzaturaAbilitata ? AttrezzaturaSelezionata?.Codice ?? "" : "";
        IsBusy = true;
        OperatorSettingsLoader impostazioni = new OperatorSettingsLoader();
        bool caricate = await impostazioni.LoadAsync(MagazzinoSelezionato.Codice, attrezzatura);
        IsBusy = false;
        if (!caricate)
        {
            await ServiceClient.rispostaServer(impostazioni.RispostaWs);
            return;
        }
        OperatorSettingsLoader.OperatorSettings parametri = impostazioni.Parametri;
        Globale.ParametriOperatore = parametri;
        Globale.MagazzinoCodice = MagazzinoSelezionato.Codice;
        Globale.MagazzinoDescrizione = MagazzinoSelezionato.Descrizione;
        Globale.MagazzinoFiliale = parametri.MagazzinoFiliale;
        Globale.AttrezzaturaCodice = StringChecks.HasValue(parametri.AttrezzaturaCodice) ? parametri.AttrezzaturaCodice : attrezzatura;
        Globale.AttrezzaturaTipo = parametri.AttrezzaturaTipo;
        Globale.OperatoreStampante = parametri.OperatoreStampante;
        Globale.OperatoreSpFiliale = parametri.OperatoreSpFiliale;
        Globale.OperatoreCrDkMagazzino = parametri.OperatoreCrDkMagazzino;
        Globale.OperatoreCrDkSettore = parametri.OperatoreCrDkSettore;
        Globale.OperatoreCrDkUbicazione = parametri.OperatoreCrDkUbicazione;
        await Shell.Current.GoToAsync("//Menu");
    }

    /// <summary>
    /// Torna alla pagina precedente senza cambiare la scelta.
    /// </summary>
    public async Task btnFine_Click()
    {
        await Shell.Current.GoToAsync("..");
    }
}
