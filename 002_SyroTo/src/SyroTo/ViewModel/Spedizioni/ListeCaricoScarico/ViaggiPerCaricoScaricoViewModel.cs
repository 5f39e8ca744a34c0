using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Spedizioni.ListeCaricoScarico;
using SyroTo.View.Spedizioni.ListeCaricoScarico;

namespace SyroTo.ViewModel.Spedizioni.ListeCaricoScarico;

/// <summary>
/// Elenco dei viaggi da caricare o scaricare (pagina normale e pagina piccola).
/// </summary>
public partial class ViaggiPerCaricoScaricoViewModel : BaseViewModel
{
    #region Attributi

    /// <summary>
    /// True: viaggi da caricare; false: viaggi da scaricare.
    /// </summary>
    private readonly bool carico;

    #endregion

    #region Costruttore

    public ViaggiPerCaricoScaricoViewModel(bool carico)
    {
        this.carico = carico;
        PageTitle = carico ? Labels.Carico : Labels.Scarico;
        Caricamento = CaricaAsync();
    }

    #endregion

    #region Proprietà

    [ObservableProperty] private string pageTitle;
    [ObservableProperty] private bool isLoading;
    [ObservableProperty] private ObservableCollection<Viaggio> lstViaggi = new();

    /// <summary>
    /// Larghezza delle righe dell'elenco; -1 lascia alle righe la larghezza dell'elenco.
    /// </summary>
    [ObservableProperty] private double rowWidth = -1;

    /// <summary>
    /// Quale dei due pulsanti "Action" del pannello laterale è visibile.
    /// </summary>
    [ObservableProperty] private bool showPrimaryAction;

    /// <summary>
    /// Caricamento dei viaggi, avviato alla creazione.
    /// </summary>
    public Task Caricamento { get; }

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task PrimaryAction()
    {
    }

    [RelayCommand]
    private async Task ImageAction()
    {
    }

    [RelayCommand]
    private void End() => ServiceClient.GoBack();

    /// <summary>
    /// Apre il viaggio scelto (doppio tocco sulla riga o sulla scheda, o lettura del suo barcode):
    /// le sue spedizioni, sulla pagina piccola se lo schermo è di 11 pollici o meno.
    /// </summary>
    [RelayCommand]
    private Task Item_Click(Viaggio viaggio) => Application.Current.Dispatcher.DispatchAsync(() =>
    {
        ViaggiPerCaricoScaricoDettaglioViewModel dettaglio = new ViaggiPerCaricoScaricoDettaglioViewModel(viaggio);
        return Shell.Current.Navigation.PushAsync(Globale.SchermoPollici <= 11 ? new ViaggiPerCaricoScaricoDettaglioPiccolaPage(dettaglio) : new ViaggiPerCaricoScaricoDettaglioPage(dettaglio));
    });

    #endregion

    #region Metodi

    private async Task CaricaAsync()
    {
        IsLoading = true;
        ViaggiCaricoScaricoLoader viaggi = new ViaggiCaricoScaricoLoader();
        if (await viaggi.LoadViaggiAsync(carico))
            LstViaggi = new ObservableCollection<Viaggio>(viaggi.LstViaggi);
        else
            await ServiceClient.rispostaServer(viaggi.RispostaWs);
        IsLoading = false;
    }

    /// <summary>
    /// Barcode letto: apre il viaggio che lo porta.
    /// </summary>
    public async Task OnScann(string barcode)
    {
        Viaggio viaggio = LstViaggi.FirstOrDefault(v => v.Barcode == barcode);
        if (viaggio != null)
        {
            ServiceClient.NotifySuccess();
            await Item_Click(viaggio);
        }
        else
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Labels.Viaggio}: {barcode} ?");
        }
    }

    #endregion
}
