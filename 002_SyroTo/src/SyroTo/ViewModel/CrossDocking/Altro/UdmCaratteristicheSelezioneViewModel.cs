using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.CrossDocking.Comuni;
using SyroTo.ViewModel.CrossDocking.Comuni;

namespace SyroTo.ViewModel.CrossDocking.Altro;

/// <summary>
/// Selezione della Udm di cui vedere le caratteristiche (UdmCaratteristicheSelezionePage): il
/// barcode della Udm si legge o si scrive, poi si sceglie la causale fra quelle dei parametri di
/// cross docking.
/// </summary>
public partial class UdmCaratteristicheSelezioneViewModel : BaseViewModel
{
    #region Attributi

    /// <summary>
    /// Causali dei parametri di cross docking.
    /// </summary>
    private List<CodiceDescrizione> causali = new List<CodiceDescrizione>();

    #endregion

    #region Costruttore

    public UdmCaratteristicheSelezioneViewModel()
    {
        Title = Labels.Format(Labels.Caratteristiche);
        Caricamento = CaricaAsync();
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string barcode = "";

    /// <summary>
    /// Caricamento delle causali, avviato alla creazione.
    /// </summary>
    public Task Caricamento { get; }

    #endregion

    #region Comandi

    /// <summary>
    /// Cancella il barcode scritto.
    /// </summary>
    [RelayCommand]
    private void Immagine()
    {
        Barcode = "";
    }

    /// <summary>
    /// Udm del barcode e causale scelta: il servizio ne recupera le caratteristiche, poi si
    /// apre UdmCaratteristichePage.
    /// </summary>
    [RelayCommand]
    private async Task<bool> Riporta()
    {
        BarcodeUdmLookup lettore = new BarcodeUdmLookup();
        if (!await lettore.LookupAsync(Barcode.ToCharArray()))
        {
            await ServiceClient.rispostaServer(lettore.RispostaWs);
            return false;
        }
        CodiceDescrizione causale = await ServiceClient.ShowSelectionAsync(Labels.Format(Labels.Caratteristiche), causali, Labels.Fine, false);
        if (causale == null)
            return false;

        UdmCompleto udm = new UdmCompleto(lettore.Udm.Anno, lettore.Udm.Gruppo, lettore.Udm.Numero, "");
        UdmCauseService caratteristiche = new UdmCauseService();
        IsBusy = true;
        bool esito = await caratteristiche.SendUdmWithCause(causale.Codice, udm);
        IsBusy = false;
        if (!esito)
        {
            await ServiceClient.rispostaServer(caratteristiche.RispostaWs);
            return false;
        }

        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PushAsync(new UdmCaratteristichePage(new UdmCaratteristicheViewModel(udm))));
        return true;
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Shell.Current.GoToAsync("..");
    }

    #endregion

    #region Metodi

    private async Task CaricaAsync()
    {
        ParametersLoader parametri = new ParametersLoader();
        if (!await parametri.LoadParametersAsync())
        {
            await ServiceClient.rispostaServer(parametri.RispostaWs);
            return;
        }
        ParametersLoader.CrossDockingParameters p = parametri.Parametri;
        causali = new[] { p.CausaleEntrata, p.CausaleTrasferimento, p.CausaleComposizione, p.CausaleUscita }
            .Where(StringChecks.HasValue).Distinct().Select(c => new CodiceDescrizione(c, c)).ToList();
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera): il barcode della Udm, subito confermato.
    /// </summary>
    public async Task BarCodeRilevato(string barcode)
    {
        Barcode = barcode;
        if (await Riporta())
            ServiceClient.NotifySuccess();
        else
            ServiceClient.NotifyFailure();
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector: R conferma, Esc chiude.
    /// </summary>
    public void ShortcutDetected(string sequenza)
    {
        if (sequenza == Costanti.ENTERS)
            RiportaCommand.Execute(null);
        else if (sequenza == Costanti.SCANS)
            FineCommand.Execute(null);
    }

    #endregion
}
