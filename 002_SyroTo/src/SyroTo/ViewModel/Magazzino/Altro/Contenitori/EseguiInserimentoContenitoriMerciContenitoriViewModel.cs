using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.Magazzino.Altro.Contenitori;

/// <summary>
/// Lettura delle merci e dei contenitori in cui vanno.
/// </summary>
public partial class EseguiInserimentoContenitoriMerciContenitoriViewModel : BaseViewModel
{
    #region Proprietà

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

    [RelayCommand]
    private async Task Back()
    {
    }

    [RelayCommand]
    private async Task DeletePreparazione()
    {
    }

    public ICommand ResetDatiPagina { get; set; }

    [RelayCommand]
    private async Task End()
    {
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore.
    /// </summary>
    public Task ExecuteScanBarcode(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void CheckBarcodeComando(string sequenza)
    {
    }

    #endregion
}
