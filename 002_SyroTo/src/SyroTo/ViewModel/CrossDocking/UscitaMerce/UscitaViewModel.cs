using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.UscitaMerce;

/// <summary>
/// Uscita merce (UscitaPage).
/// </summary>
public partial class UscitaViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private bool staCaricando;

    [ObservableProperty]
    private List<RigaInfo> dettagliOrizzontale;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task AggiungiDettaglioOrizzontale()
    {
    }

    [RelayCommand]
    private async Task RimuoviDettaglioOrizzontale()
    {
    }

    [RelayCommand]
    private async Task Esegui()
    {
    }

    [RelayCommand]
    private async Task MettiInPausa()
    {
    }

    [RelayCommand]
    private async Task Chiudi()
    {
    }

    [RelayCommand]
    private async Task StampaBarcode()
    {
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera).
    /// </summary>
    public Task esegueScrittura(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void Recupera(string sequenza)
    {
    }

    #endregion
}
