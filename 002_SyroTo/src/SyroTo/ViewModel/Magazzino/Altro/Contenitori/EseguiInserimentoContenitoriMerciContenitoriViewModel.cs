using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.Magazzino.Altro.Contenitori;

/// <summary>
/// Lettura delle merci e dei contenitori in cui vanno.
/// </summary>
public partial class EseguiInserimentoContenitoriMerciContenitoriViewModel : BaseViewModel
{
    #region Attributi

    /// <summary>
    /// Contenitori letti in questa pagina.
    /// </summary>
    private readonly List<Contenitore> contenitori = new List<Contenitore>();

    #endregion

    #region Costruttore

    public EseguiInserimentoContenitoriMerciContenitoriViewModel()
    {
        Titolo = Labels.Barcode;
        ResetDatiPagina = new AsyncRelayCommand(End);
        Aggiorna();
    }

    #endregion

    #region Proprietà

    /// <summary>
    /// Metodo del chiamante che riceve i contenitori letti.
    /// </summary>
    public Action<List<Contenitore>> Riporta { get; set; }

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private bool isLoading;

    [ObservableProperty]
    private List<RigaInfo> listaDettaglio;

    [ObservableProperty]
    private Color backgroundCampoCollo;

    [ObservableProperty]
    private bool isInputCollo;

    [ObservableProperty]
    private string stampaColloStringa;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task OpenCamera()
    {
    }

    /// <summary>
    /// Indietro senza riportare i contenitori letti.
    /// </summary>
    [RelayCommand]
    private async Task Back()
    {
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PopAsync());
    }

    /// <summary>
    /// Toglie l'ultimo contenitore letto.
    /// </summary>
    [RelayCommand]
    private void DeletePreparazione()
    {
        if (contenitori.Count > 0)
            contenitori.RemoveAt(contenitori.Count - 1);
        Aggiorna();
    }

    /// <summary>
    /// Riporta i contenitori letti all'elenco.
    /// </summary>
    public ICommand ResetDatiPagina { get; set; }

    [RelayCommand]
    private async Task End()
    {
        Riporta?.Invoke(contenitori);
        await Back();
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore: il contenitore letto (ContainerFetcher) si aggiunge al documento.
    /// </summary>
    public async Task ExecuteScanBarcode(string barcode)
    {
        IsLoading = true;
        ContainerFetcher ws = new ContainerFetcher();
        bool trovato = await ws.LoadContainerAsync(barcode);
        IsLoading = false;
        if (!trovato)
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        ServiceClient.NotifySuccess();
        contenitori.Add(ws.Caratteristiche);
        Aggiorna();
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void GestisciSequenza(string sequenza)
    {
        if (sequenza == "{TASTO_CANCELLA}")
            DeletePreparazione();
        else if (sequenza == Costanti.ENTERS)
            EndCommand.Execute(null);
        else if (sequenza == Costanti.SCANS)
            BackCommand.Execute(null);
    }

    private void Aggiorna()
    {
        ListaDettaglio = contenitori.Select(c => new RigaInfo(c.Codice, c.Descrizione)).ToList();
    }

    #endregion
}
