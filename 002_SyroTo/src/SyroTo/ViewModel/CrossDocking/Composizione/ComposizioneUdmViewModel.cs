using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.Composizione;

/// <summary>
/// Composizione di una Udm (ComposizioneUdmPage).
/// </summary>
public partial class ComposizioneUdmViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> listaInfo;

    [ObservableProperty]
    private bool comando2Abilitato;

    [ObservableProperty]
    private bool comando6Abilitato;

    [ObservableProperty]
    private bool comando7Abilitato;

    [ObservableProperty]
    private ImageSource immagineComando2;

    [ObservableProperty]
    private string testoPulsante;

    [ObservableProperty]
    private Color colorePulsante;

    [ObservableProperty]
    private bool pulsanteVisibile;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Comando1()
    {
    }

    [RelayCommand]
    private async Task Comando2()
    {
    }

    [RelayCommand]
    private async Task Comando3()
    {
    }

    [RelayCommand]
    private async Task Comando4()
    {
    }

    [RelayCommand]
    private async Task Comando5()
    {
    }

    [RelayCommand]
    private async Task Comando6()
    {
    }

    [RelayCommand]
    private async Task Comando7()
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
    public Task GestioneLetturaBarcode(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void RiceviShortcutLettura(string sequenza)
    {
    }

    #endregion
}
