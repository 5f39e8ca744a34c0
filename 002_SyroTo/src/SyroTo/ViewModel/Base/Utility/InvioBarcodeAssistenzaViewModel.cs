using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Base.Utility;

namespace SyroTo.ViewModel.Base.Utility;

/// <summary>
/// Raccolta dei barcode problematici (lettore o fotocamera) e invio all'assistenza.
/// </summary>
public partial class InvioBarcodeAssistenzaViewModel : BaseViewModel
{
    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private ObservableCollection<BarcodeAssistenza> listaBarcodes;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Scansiona()
    {
    }

    [RelayCommand]
    private async Task SvuotaLista()
    {
    }

    [RelayCommand]
    private async Task Invia()
    {
    }

    [RelayCommand]
    private async Task Fine()
    {
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Aggiunge all'elenco il barcode letto.
    /// </summary>
    public Task AggiungiBarcode(string barcode)
    {
        return Task.CompletedTask;
    }

    #endregion
}
