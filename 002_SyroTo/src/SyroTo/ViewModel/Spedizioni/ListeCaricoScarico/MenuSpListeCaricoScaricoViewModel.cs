using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.View.Spedizioni.ListeCaricoScarico;

namespace SyroTo.ViewModel.Spedizioni.ListeCaricoScarico;

/// <summary>
/// Menu delle liste di carico e scarico: Carico, Scarico, Ritiro e Fine. I percorsi che la pagina
/// lega (titolo, caricamento, comandi) sono nascosti (StringTable): le voci si aprono anche con i
/// tasti 1-3, Fine con il tasto di fine. Su uno schermo di 11 pollici o meno si aprono le pagine
/// piccole.
/// </summary>
public partial class MenuSpListeCaricoScaricoViewModel : BaseViewModel
{
    #region Costruttore

    public MenuSpListeCaricoScaricoViewModel()
    {
        Title = Labels.Spedizioni;
    }

    #endregion

    #region Comandi

    [RelayCommand]
    private Task Carico() => Apri(() => Viaggi(true));

    [RelayCommand]
    private Task Scarico() => Apri(() => Viaggi(false));

    [RelayCommand]
    private Task Ritiro() => Apri(() => PaginaPiccola ? new RitiriDaCorrispondentePiccolaPage(new RitiriDaCorrispondenteViewModel()) : new RitiriDaCorrispondentePage(new RitiriDaCorrispondenteViewModel()));

    [RelayCommand]
    private Task Fine() => Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.GoToAsync(".."));

    #endregion

    #region Metodi

    /// <summary>
    /// I tasti 1-3 aprono Carico, Scarico e Ritiro nell'ordine dei pulsanti, Fine torna indietro.
    /// </summary>
    public void OnSequenceDetected(string sequenza)
    {
        _ = sequenza switch
        {
            "1" => Carico(),
            "2" => Scarico(),
            "3" => Ritiro(),
            Costanti.SCANS => Fine(),
            _ => Task.CompletedTask
        };
    }

    private static bool PaginaPiccola => Globale.SchermoPollici <= 11;

    private static Page Viaggi(bool carico)
    {
        ViaggiPerCaricoScaricoViewModel viaggi = new ViaggiPerCaricoScaricoViewModel(carico);
        return PaginaPiccola ? new ViaggiPerCaricoScaricoPiccolaPage(viaggi) : new ViaggiPerCaricoScaricoPage(viaggi);
    }

    private static Task Apri(Func<Page> pagina) => Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PushAsync(pagina()));

    #endregion
}
