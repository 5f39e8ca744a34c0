using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using SyroTo.Model.Spedizioni.ListeCaricoScarico;

namespace SyroTo.ViewModel.Spedizioni.ListeCaricoScarico;

/// <summary>
/// Spedizioni del viaggio scelto (pagina normale e scheda per scheda sulla pagina piccola). I
/// percorsi che le pagine legano sono nascosti (StringTable o segnaposto).
/// </summary>
public partial class ViaggiPerCaricoScaricoDettaglioViewModel : BaseViewModel
{
    #region Costruttore

    public ViaggiPerCaricoScaricoDettaglioViewModel(Viaggio viaggio)
    {
        PageTitle = $"{Labels.Viaggio} {viaggio.ViaggioAnno} {viaggio.ViaggioFiliale} {viaggio.ViaggioNumero}";
        Caricamento = CaricaAsync(viaggio);
    }

    #endregion

    #region Proprietà

    [ObservableProperty] private string pageTitle;
    [ObservableProperty] private bool isLoading;
    [ObservableProperty] private ObservableCollection<Spedizione> lstSpedizioni = new();

    /// <summary>
    /// Caricamento delle spedizioni, avviato alla creazione.
    /// </summary>
    public Task Caricamento { get; }

    #endregion

    #region Metodi

    private async Task CaricaAsync(Viaggio viaggio)
    {
        IsLoading = true;
        ViaggiCaricoScaricoLoader spedizioni = new ViaggiCaricoScaricoLoader();
        if (await spedizioni.LoadSpedizioniAsync(viaggio.ViaggioAnno, viaggio.ViaggioFiliale, viaggio.ViaggioNumero))
            LstSpedizioni = new ObservableCollection<Spedizione>(spedizioni.LstSpedizioni);
        else
            await ServiceClient.rispostaServer(spedizioni.RispostaWs);
        IsLoading = false;
    }

    #endregion
}
