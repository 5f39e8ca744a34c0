using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi.CustomControls;
using SyroTo.Platforms.Receiver;

namespace SyroTo.ViewModel.Comuni;

/// <summary>
/// Inserimento manuale di un barcode, o scelta da un elenco di debug, da riportare al chiamante:
/// chiusa la pagina, il barcode arriva alla pagina sotto come una lettura dello scanner.
/// </summary>
public partial class BarcodeSupportoViewModel : BaseViewModel
{
    #region Costruttore

    public BarcodeSupportoViewModel()
    {
        Titolo = Labels.Barcode;
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private string barcode;

    [ObservableProperty]
    private bool isDebug;

    private IEnumerable<string> listaBarcodeDebug;

    /// <summary>
    /// Barcode proposti dal popup di debug; il pulsante di debug si vede solo se il chiamante li dà.
    /// </summary>
    public IEnumerable<string> ListaBarcodeDebug
    {
        get => listaBarcodeDebug;
        set
        {
            listaBarcodeDebug = value;
            IsDebug = value != null;
        }
    }

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Riporta()
    {
        await GetBarcode();
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Shell.Current.Navigation.PopAsync();
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Chiude la pagina e passa il barcode inserito alla pagina sotto come una lettura; un barcode
    /// vuoto non è riportato.
    /// </summary>
    public async Task GetBarcode()
    {
        if (!StringChecks.HasValue(Barcode?.Trim()))
        {
            ServiceClient.NotifyFailure();
            return;
        }
        await Shell.Current.Navigation.PopAsync();
        BarcodeReceiver.Invia(Barcode.Trim(), "");
    }

    /// <summary>
    /// Apre l'elenco di debug e riporta il barcode scelto come GetBarcode.
    /// </summary>
    public async Task ConfermaBarcode()
    {
        if (ListaBarcodeDebug is null)
            return;
        var scelta = await Shell.Current.ShowPopupAsync<string>(new BottomSheet(ListaBarcodeDebug.ToList()));
        if (scelta?.Result is null)
            return;
        Barcode = scelta.Result;
        await GetBarcode();
    }

    #endregion
}
