using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.UscitaMerce;

/// <summary>
/// Creazione di un ordine di uscita (UscitaCreazioneOrdinePage).
/// </summary>
public partial class UscitaCreazioneOrdineViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> listaRighe;

    [ObservableProperty]
    private string testoPulsante;

    [ObservableProperty]
    private bool pulsanteVisibile;

    [ObservableProperty]
    private Color colorePulsante;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Azione()
    {
    }

    [RelayCommand]
    private async Task Elimina()
    {
    }

    [RelayCommand]
    private async Task Pulsante()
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
    public Task BarcodeScannerCommand(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public Task CalcolaShortcutCommand(string sequenza)
    {
        return Task.CompletedTask;
    }

    #endregion
}
