using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.Comuni;

/// <summary>
/// Caratteristiche di una Udm per provenienza (UdmCaratteristichePage).
/// </summary>
public partial class UdmCaratteristicheViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> caratteristiche;

    [ObservableProperty]
    private bool canPrecedente;

    [ObservableProperty]
    private bool canSuccessivo;

    [ObservableProperty]
    private string udmTesto;

    [ObservableProperty]
    private bool isUdmVisible;

    [ObservableProperty]
    private Color udmColore;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Precedente()
    {
    }

    [RelayCommand]
    private async Task Successivo()
    {
    }

    [RelayCommand]
    private async Task Udm()
    {
    }

    [RelayCommand]
    private async Task Prosegui()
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
    public Task ElaboraProvenienzaScannerizzata(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void Shortcut(string sequenza)
    {
    }

    #endregion
}
