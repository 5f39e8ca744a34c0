using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.CrossDocking.Comuni;

namespace SyroTo.ViewModel.CrossDocking.Comuni;

/// <summary>
/// Caratteristiche delle Udm (UdmCaratteristichePage): la Udm scelta e quelle lette qui si
/// scorrono con Precedente e Successivo; Prosegui le porta alla modifica.
/// </summary>
public partial class UdmCaratteristicheViewModel : BaseViewModel
{
    #region Attributi

    private readonly List<UdmCompleto> udms = new List<UdmCompleto>();
    private int indice;

    #endregion

    #region Costruttore

    public UdmCaratteristicheViewModel(UdmCompleto udm)
    {
        Titolo = Labels.Format(Labels.Caratteristiche);
        IsUdmVisible = true;
        UdmColore = ServiceClient.GetColor(default);
        udms.Add(udm);
        Caricamento = CaricaAsync();
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> caratteristiche;

    [ObservableProperty]
    private bool canPrecedente;

    [ObservableProperty]
    private bool canSuccessivo;

    [ObservableProperty]
    private string udmTesto;

    [ObservableProperty]
    private bool isUdmVisible;

    [ObservableProperty]
    private Color udmColore;

    /// <summary>
    /// Caricamento delle caratteristiche della Udm mostrata.
    /// </summary>
    public Task Caricamento { get; }

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Precedente()
    {
        indice--;
        await CaricaAsync();
    }

    [RelayCommand]
    private async Task Successivo()
    {
        indice++;
        await CaricaAsync();
    }

    /// <summary>
    /// Ricarica le caratteristiche della Udm mostrata.
    /// </summary>
    [RelayCommand]
    private async Task Udm()
    {
        await CaricaAsync();
    }

    [RelayCommand]
    private async Task Prosegui()
    {
        await Shell.Current.Navigation.PushAsync(new UdmCaratteristicheModificaPage(new UdmCaratteristicheModificaViewModel(new List<UdmCompleto>(udms))));
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Shell.Current.Navigation.PopAsync();
    }

    #endregion

    #region Metodi

    private async Task CaricaAsync()
    {
        UdmCompleto udm = udms[indice];
        UdmTesto = FormatHelper.FormatOffsetLabel(udm.Anno, udm.Gruppo, udm.Numero);
        CanPrecedente = indice > 0;
        CanSuccessivo = indice < udms.Count - 1;

        IsBusy = true;
        InboundLoader entrate = new InboundLoader();
        bool esito = await entrate.LoadInbound(udm.Anno, udm.Gruppo, udm.Numero);
        IsBusy = false;
        if (!esito)
        {
            Caratteristiche = new List<RigaInfo>();
            await ServiceClient.rispostaServer(entrate.RispostaWs);
            return;
        }
        Caratteristiche = entrate.Elementi.Select(e => new RigaInfo(e.Descrizione, e.Valore)).ToList();
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera): un'altra Udm, che diventa quella mostrata.
    /// </summary>
    public async Task ElaboraProvenienzaScannerizzata(string barcode)
    {
        BarcodeUdmLookup lettore = new BarcodeUdmLookup();
        if (!await lettore.LookupAsync(barcode.ToCharArray()))
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(lettore.RispostaWs);
            return;
        }

        ServiceClient.NotifySuccess();
        udms.Add(new UdmCompleto(lettore.Udm.Anno, lettore.Udm.Gruppo, lettore.Udm.Numero, ""));
        indice = udms.Count - 1;
        await CaricaAsync();
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector: frecce per scorrere, R prosegue, Esc
    /// chiude.
    /// </summary>
    public void Shortcut(string sequenza)
    {
        if (sequenza == Costanti.UP && CanPrecedente)
            PrecedenteCommand.Execute(null);
        else if (sequenza == Costanti.DOWN && CanSuccessivo)
            SuccessivoCommand.Execute(null);
        else if (sequenza == Costanti.ENTERS)
            ProseguiCommand.Execute(null);
        else if (sequenza == Costanti.SCANS)
            FineCommand.Execute(null);
    }

    #endregion
}
