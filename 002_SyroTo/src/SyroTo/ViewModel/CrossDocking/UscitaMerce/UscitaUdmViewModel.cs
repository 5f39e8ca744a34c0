using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using SyroTo.Classi;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.UscitaMerce;

/// <summary>
/// Udm in uscita su un ordine (UscitaUdmPage): si leggono i codici esterni delle Udm che escono e
/// si memorizzano sull'ordine; le Udm memorizzate tornano al chiamante attraverso Riporta.
/// </summary>
public partial class UscitaUdmViewModel : BaseViewModel
{
    #region Attributi

    private readonly short anno;
    private readonly string filiale;
    private readonly int numero;

    /// <summary>
    /// Udm dell'ordine.
    /// </summary>
    private List<Udm> udmOrdine = new List<Udm>();

    /// <summary>
    /// Letture da memorizzare: una per codice esterno letto, con le sue Udm.
    /// </summary>
    private readonly List<GestioneEntrata> letture = new List<GestioneEntrata>();

    #endregion

    #region Costruttore

    public UscitaUdmViewModel(short anno, string filiale, int numero)
    {
        this.anno = anno;
        this.filiale = filiale;
        this.numero = numero;
        Caricamento = CaricaAsync();
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private List<RigaInfo> righe;

    /// <summary>
    /// Metodo del chiamante che riceve le Udm memorizzate.
    /// </summary>
    public Action<List<UdmCompleto>> Riporta { get; set; }

    /// <summary>
    /// Caricamento delle Udm dell'ordine, avviato alla creazione.
    /// </summary>
    public Task Caricamento { get; }

    #endregion

    #region Comandi

    /// <summary>
    /// Memorizza le letture sull'ordine, dall'ubicazione di cross docking dell'operatore.
    /// </summary>
    [RelayCommand]
    private async Task Memorizza()
    {
        if (letture.Count == 0)
            return;

        IsBusy = true;
        UdmInsertService inserimento = new UdmInsertService();
        bool esito = await inserimento.InsertUdmAsync(Globale.OperatoreCrDkUbicazione, anno, filiale, numero, letture, new UdmInsertService.VehicleInfo());
        IsBusy = false;
        if (!esito)
        {
            await ServiceClient.rispostaServer(inserimento.RispostaWs);
            return;
        }

        Riporta?.Invoke(inserimento.UdmInseriti ?? new List<UdmCompleto>());
        await Shell.Current.Navigation.PopAsync();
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
        IsBusy = true;
        UdmQueryService udms = new UdmQueryService();
        if (await udms.FetchByOrder(anno, filiale, numero))
            udmOrdine = udms.Dati ?? new List<Udm>();
        else
            await ServiceClient.rispostaServer(udms.RispostaWs);
        AggiornaRighe();
        IsBusy = false;
    }

    private void AggiornaRighe()
    {
        List<RigaInfo> righe = new List<RigaInfo>
        {
            new RigaInfo(Labels.Format(Labels.Anno_Filiale_Numero), FormatHelper.FormatOffsetLabel(anno, filiale, numero)),
            new RigaInfo(Labels.Format(Labels.UDMS), udmOrdine.Count),
            new RigaInfo(Labels.Format(Labels.Quantita_Udm), letture.Sum(l => l.QuantitaUdm))
        };
        foreach (GestioneEntrata lettura in letture)
            righe.Add(new RigaInfo(Labels.Format(Labels.Esterno), lettura.Barcode[0].CodiceEsterno));
        Righe = righe;
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera): il codice esterno delle Udm in uscita.
    /// </summary>
    public async Task OnBarcodeDetection(string barcode)
    {
        UdmQueryService udms = new UdmQueryService();
        if (!await udms.FetchByExternalCode(barcode))
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(udms.RispostaWs);
            return;
        }
        if (udms.Dati == null || udms.Dati.Count == 0)
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Labels.Format(Labels.Udm)}: {barcode} ?");
            return;
        }

        letture.Add(new GestioneEntrata(null)
        {
            Barcode = udms.Dati.Select(u => new Barcode(0, "", barcode, u.Anno, "", u.Numero)).ToList(),
            QuantitaUdm = udms.Dati.Count
        });
        ServiceClient.NotifySuccess();
        AggiornaRighe();
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector: R memorizza, Esc chiude.
    /// </summary>
    public void RispondiScorciatoia(string sequenza)
    {
        if (sequenza == Costanti.ENTERS)
            MemorizzaCommand.Execute(null);
        else if (sequenza == Costanti.SCANS)
            FineCommand.Execute(null);
    }

    #endregion
}
