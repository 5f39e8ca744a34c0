using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.Magazzino.Comuni;

/// <summary>
/// Contenitore di una riga dell'entrata merce: letto il suo codice (ContainerFetcher), torna al
/// chiamante attraverso Riporta.
/// </summary>
public partial class ContenitoreViewModel : BaseViewModel
{
    #region Attributi

    private Contenitore contenitore;

    #endregion

    #region Costruttore

    public ContenitoreViewModel()
    {
        Titolo = Labels.Caratteristiche;
    }

    #endregion

    #region Proprietà

    /// <summary>
    /// Metodo del chiamante che riceve il contenitore letto.
    /// </summary>
    public Action<Contenitore> Riporta { get; set; }

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> listaInfo;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task RiportaAsync()
    {
        if (!StringChecks.HasValue(contenitore.Codice))
            return;
        Riporta?.Invoke(contenitore);
        await Fine();
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PopAsync());
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore: il codice del contenitore.
    /// </summary>
    public async Task BarCodeRilevato(string barcode)
    {
        IsBusy = true;
        ContainerFetcher ws = new ContainerFetcher();
        bool trovato = await ws.LoadContainerAsync(barcode);
        IsBusy = false;
        if (!trovato)
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        ServiceClient.NotifySuccess();
        contenitore = ws.Caratteristiche;
        ListaInfo = new List<RigaInfo>
        {
            new RigaInfo(Labels.Format(Labels.Barcode), contenitore.Codice),
            new RigaInfo(Labels.Format(Labels.Caratteristiche), contenitore.Descrizione)
        };
    }

    #endregion
}
