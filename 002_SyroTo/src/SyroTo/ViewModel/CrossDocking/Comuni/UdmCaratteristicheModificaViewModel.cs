using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.Comuni;

/// <summary>
/// Modifica delle caratteristiche delle Udm (UdmCaratteristicheModificaPage).
/// </summary>
public partial class UdmCaratteristicheModificaViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> listaCaratteristiche;

    [ObservableProperty]
    private string testoBottoneBarcode;

    [ObservableProperty]
    private bool bottoneBarcodeVisibile;

    [ObservableProperty]
    private bool riportaVisibile;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task BarcodeSorgente()
    {
    }

    [RelayCommand]
    private async Task Scan()
    {
    }

    [RelayCommand]
    private async Task Elimina()
    {
    }

    [RelayCommand]
    private async Task Riporta()
    {
    }

    [RelayCommand]
    private async Task Fine()
    {
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera).
    /// </summary>
    public Task ScansioneEseguita(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void ExecuteBarcodeSorgenteCommand(string sequenza)
    {
    }

    #endregion
}
