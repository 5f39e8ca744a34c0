using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.View.Base.Utility;

namespace SyroTo.ViewModel.Base.Utility;

/// <summary>
/// Menu delle utilità: invio dei barcode all'assistenza, suoni, stampante, magazzino e attrezzatura.
/// </summary>
public partial class MenuUtilityViewModel : BaseViewModel
{
    public MenuUtilityViewModel()
    {
        Title = "Utility";
    }

    [RelayCommand]
    private Task InvioBarcode() => Apri(nameof(InvioBarcodeAssistenzaPage));

    [RelayCommand]
    private Task Suoni() => Apri(nameof(SuoniPage));

    [RelayCommand]
    private Task Stampante() => Apri(nameof(AssociaStampantePage));

    [RelayCommand]
    private Task Magazzino() => Apri(nameof(SelezioneMagazzinoAttrezzaturaPage));

    [RelayCommand]
    private Task Fine() => Apri("..");

    private Task Apri(string rotta) => Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.GoToAsync(rotta));

    /// <summary>
    /// I tasti 1-4 aprono le utilità nell'ordine dei pulsanti, Fine torna indietro.
    /// </summary>
    public void OnSequenceDetected(string sequenza)
    {
        _ = sequenza switch
        {
            "1" => InvioBarcode(),
            "2" => Suoni(),
            "3" => Stampante(),
            "4" => Magazzino(),
            Costanti.SCANS => Fine(),
            _ => Task.CompletedTask
        };
    }
}
