using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.Composizione;

/// <summary>
/// Composizione delle Udm (ComposizionePage).
/// </summary>
public partial class ComposizioneViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> righe;

    [ObservableProperty]
    private bool isPulsante2Abilitato;

    [ObservableProperty]
    private bool isPulsante3Abilitato;

    [ObservableProperty]
    private bool isEseguiAbilitato;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Pulsante1()
    {
    }

    [RelayCommand]
    private async Task Pulsante2()
    {
    }

    [RelayCommand]
    private async Task Pulsante3()
    {
    }

    [RelayCommand]
    private async Task Esegui()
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
    public void Scansione(string barcode)
    {
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void GestisciShortcutTastiera(string sequenza)
    {
    }

    #endregion
}
