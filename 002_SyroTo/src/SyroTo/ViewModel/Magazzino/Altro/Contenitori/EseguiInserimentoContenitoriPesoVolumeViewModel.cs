using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model;

namespace SyroTo.ViewModel.Magazzino.Altro.Contenitori;

/// <summary>
/// Peso, volume, posti pallet e colli dei contenitori di un documento, poi salvataggio. I parametri
/// generali danno il testo di ogni campo (vuoto: campo nascosto) e se è obbligatorio.
/// </summary>
public partial class EseguiInserimentoContenitoriPesoVolumeViewModel : BaseViewModel
{
    #region Attributi

    private readonly short anno;
    private readonly string filiale;
    private readonly int numero;
    private readonly List<Contenitore> contenitori;
    private readonly ParametriGeneraliLoader.MobileParameters parametri;

    #endregion

    #region Costruttore

    internal EseguiInserimentoContenitoriPesoVolumeViewModel(short anno, string filiale, int numero, List<Contenitore> contenitori, ParametriGeneraliLoader.MobileParameters parametri)
    {
        this.anno = anno;
        this.filiale = filiale;
        this.numero = numero;
        this.contenitori = contenitori;
        this.parametri = parametri;
        Titolo = FormatHelper.FormatOffsetLabel(anno, filiale, numero);
        Colli = contenitori.Count;
        Caricamento = CaricaPostiPallet();
    }

    #endregion

    #region Proprietà

    /// <summary>
    /// Proposta dei posti pallet, avviata alla creazione.
    /// </summary>
    public Task Caricamento { get; }

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private decimal peso;

    [ObservableProperty]
    private decimal volume;

    [ObservableProperty]
    private int postiPallet;

    [ObservableProperty]
    private int colli;

    public string TestoPeso => parametri.CampiContenitoriRduPesoLordo;
    public string TestoVolume => parametri.CampiContenitoriRduVolume;
    public string TestoPostiPallet => parametri.CampiContenitoriRduPostiPallet;
    public string TestoColli => parametri.CampiContenitoriRduColli;
    public bool VisibilePeso => StringChecks.HasValue(TestoPeso);
    public bool VisibileVolume => StringChecks.HasValue(TestoVolume);
    public bool VisibilePostiPallet => StringChecks.HasValue(TestoPostiPallet);
    public bool VisibileColli => StringChecks.HasValue(TestoColli);

    #endregion

    #region Comandi

    /// <summary>
    /// Salva i dati (ContainerService) se i campi obbligatori sono valorizzati, poi torna al menu.
    /// </summary>
    [RelayCommand]
    private async Task Conferma()
    {
        string mancante = parametri.CampiContenitoriRduPesoLordoObbligatorio && Peso == 0 ? TestoPeso
            : parametri.CampiContenitoriRduVolumeObbligatorio && Volume == 0 ? TestoVolume
            : parametri.CampiContenitoriRduPostiPalletObbligatorio && PostiPallet == 0 ? TestoPostiPallet
            : parametri.CampiContenitoriRduColliObbligatorio && Colli == 0 ? TestoColli
            : null;
        if (mancante != null)
        {
            await ServiceClient.messaggio(mancante);
            return;
        }
        IsBusy = true;
        ContainerService ws = new ContainerService();
        bool salvato = await ws.SaveContainersAsync(anno, filiale, numero, Colli, Peso, Volume, PostiPallet, contenitori);
        IsBusy = false;
        if (!salvato)
        {
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PopToRootAsync());
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PopAsync());
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Posti pallet proposti per il documento (PalletPositionsLoader).
    /// </summary>
    private async Task CaricaPostiPallet()
    {
        IsBusy = true;
        PalletPositionsLoader ws = new PalletPositionsLoader();
        bool caricati = await ws.LoadPalletPositionsAsync(anno, filiale, numero);
        IsBusy = false;
        if (!caricati)
        {
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        PostiPallet = ws.PostiPallet;
    }

    #endregion
}
