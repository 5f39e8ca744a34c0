using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi.Structs;

namespace SyroTo.ViewModel.Comuni;

/// <summary>
/// Acquisizione delle foto (scatto o caricamento), visualizzazione e riporto al passo chiamante.
/// </summary>
public partial class AcquisizioneFotoViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private ObservableCollection<ArcDocImmagineFile> lstFoto;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task ApriFoto(ArcDocImmagineFile foto)
    {
    }

    [RelayCommand]
    private async Task ScattaFoto()
    {
    }

    [RelayCommand]
    private async Task CaricaFoto()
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
}
