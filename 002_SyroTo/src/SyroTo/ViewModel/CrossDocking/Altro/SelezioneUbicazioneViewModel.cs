using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

namespace SyroTo.ViewModel.CrossDocking.Altro;

/// <summary>
/// Scelta di una ubicazione (SelezioneUbicazionePage): fino a dieci ubicazioni calcolate per
/// l'elemento (LocationCalculator), una per pulsante; quella scelta torna al chiamante attraverso
/// SelezioneEseguita.
/// </summary>
public partial class SelezioneUbicazioneViewModel : BaseViewModel
{
    #region Attributi

    private List<LocationCalculator.Location> ubicazioni = new List<LocationCalculator.Location>();

    #endregion

    #region Costruttore

    public SelezioneUbicazioneViewModel(Elemento elemento, string causale)
    {
        Titolo = Labels.Calcola_Ubicazione;
        Caricamento = CaricaAsync(elemento, causale);
    }

    #endregion

    #region Proprietà

    /// <summary>
    /// Metodo del chiamante che riceve magazzino, settore e ubicazione scelti.
    /// </summary>
    public delegate void SelezioneEseguitaDelegate(string magazzino, string settore, string ubicazione);

    public SelezioneEseguitaDelegate SelezioneEseguita { get; set; }

    /// <summary>
    /// Calcolo delle ubicazioni, avviato alla creazione.
    /// </summary>
    public Task Caricamento { get; }

    [ObservableProperty]
    private string titolo;

    public bool Pulsante1Visibile => ubicazioni.Count > 0;
    public string Pulsante1Testo => Testo(0);
    public bool Pulsante2Visibile => ubicazioni.Count > 1;
    public string Pulsante2Testo => Testo(1);
    public bool Pulsante3Visibile => ubicazioni.Count > 2;
    public string Pulsante3Testo => Testo(2);
    public bool Pulsante4Visibile => ubicazioni.Count > 3;
    public string Pulsante4Testo => Testo(3);
    public bool Pulsante5Visibile => ubicazioni.Count > 4;
    public string Pulsante5Testo => Testo(4);
    public bool Pulsante6Visibile => ubicazioni.Count > 5;
    public string Pulsante6Testo => Testo(5);
    public bool Pulsante7Visibile => ubicazioni.Count > 6;
    public string Pulsante7Testo => Testo(6);
    public bool Pulsante8Visibile => ubicazioni.Count > 7;
    public string Pulsante8Testo => Testo(7);
    public bool Pulsante9Visibile => ubicazioni.Count > 8;
    public string Pulsante9Testo => Testo(8);
    public bool Pulsante10Visibile => ubicazioni.Count > 9;
    public string Pulsante10Testo => Testo(9);

    [ObservableProperty]
    private Color pulsante1Colore;

    [ObservableProperty]
    private Color pulsante2Colore;

    [ObservableProperty]
    private Color pulsante3Colore;

    [ObservableProperty]
    private Color pulsante4Colore;

    [ObservableProperty]
    private Color pulsante5Colore;

    [ObservableProperty]
    private Color pulsante6Colore;

    [ObservableProperty]
    private Color pulsante7Colore;

    [ObservableProperty]
    private Color pulsante8Colore;

    [ObservableProperty]
    private Color pulsante9Colore;

    [ObservableProperty]
    private Color pulsante10Colore;

    [ObservableProperty]
    private bool immagine2Abilitato;

    [ObservableProperty]
    private bool immagine3Abilitato;

    #endregion

    #region Comandi

    [RelayCommand]
    private Task Pulsante1() => Scegli(0);

    [RelayCommand]
    private Task Pulsante2() => Scegli(1);

    [RelayCommand]
    private Task Pulsante3() => Scegli(2);

    [RelayCommand]
    private Task Pulsante4() => Scegli(3);

    [RelayCommand]
    private Task Pulsante5() => Scegli(4);

    [RelayCommand]
    private Task Pulsante6() => Scegli(5);

    [RelayCommand]
    private Task Pulsante7() => Scegli(6);

    [RelayCommand]
    private Task Pulsante8() => Scegli(7);

    [RelayCommand]
    private Task Pulsante9() => Scegli(8);

    [RelayCommand]
    private Task Pulsante10() => Scegli(9);

    [RelayCommand]
    private async Task Immagine1()
    {
    }

    [RelayCommand]
    private async Task Immagine2()
    {
    }

    [RelayCommand]
    private async Task Immagine3()
    {
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Shell.Current.Navigation.PopAsync();
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera).
    /// </summary>
    public Task BarCodeRilevato(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void GestisciSequenza(string sequenza)
    {
        if (int.TryParse(sequenza, out int numero) && numero >= 1 && numero <= ubicazioni.Count)
            _ = Scegli(numero - 1);
        else if (sequenza == Costanti.SCANS)
            _ = Fine();
    }

    #endregion

    #region Metodi

    private async Task CaricaAsync(Elemento elemento, string causale)
    {
        IsBusy = true;
        LocationCalculator ws = new LocationCalculator();
        if (await ws.CalculateLocationsAsync(elemento, causale, 0, "", "", "", "", "", 0, 0, 0, 0))
        {
            ubicazioni = ws.UbicazioniCalcolate.Take(10).ToList();
            OnPropertyChanged(string.Empty);
        }
        else
            await ServiceClient.rispostaServer(ws.RispostaWs);
        IsBusy = false;
    }

    private string Testo(int indice)
    {
        return indice < ubicazioni.Count ? FormatHelper.JoinWithSeparatorIfPresent(Globale.MagazzinoCodice, ubicazioni[indice].Settore, ubicazioni[indice].Ubicazione) : "";
    }

    /// <summary>
    /// L'ubicazione scelta torna al chiamante, dopo la chiusura della pagina.
    /// </summary>
    private async Task Scegli(int indice)
    {
        await Shell.Current.Navigation.PopAsync();
        SelezioneEseguita?.Invoke(Globale.MagazzinoCodice, ubicazioni[indice].Settore, ubicazioni[indice].Ubicazione);
    }

    #endregion
}
