using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.Magazzino.Manuale;

/// <summary>
/// Entrata merce per lettura di barcode: più e meno quantità, filtro, foto, poi memorizza o annulla.
/// </summary>
public partial class EntrataDaBarcodeViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string intestazione;

    [ObservableProperty]
    private bool caricamento;

    [ObservableProperty]
    private List<RigaInfo> datiTabella;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task TerminaMemorizzazioneLocazione()
    {
    }

    public ICommand EseguiDecremento { get; set; }

    public ICommand EseguiIncremento { get; set; }

    [RelayCommand]
    private async Task ApriInformazioni()
    {
    }

    [RelayCommand]
    private async Task ApriTastiera()
    {
    }

    [RelayCommand]
    private async Task ApriFiltro()
    {
    }

    [RelayCommand]
    private async Task CaptureImage()
    {
    }

    [RelayCommand]
    private async Task AnnullaEAggiorna()
    {
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore.
    /// </summary>
    public Task ElaboraBarcode(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void GestisciSequenza(string sequenza)
    {
    }

    #endregion
}
