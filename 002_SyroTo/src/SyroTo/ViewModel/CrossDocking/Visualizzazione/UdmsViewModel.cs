using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

namespace SyroTo.ViewModel.CrossDocking.Visualizzazione;

/// <summary>
/// Visualizzazione delle Udm (UdmsPage): le Udm dell'ubicazione, dell'ordine o del codice esterno
/// letto, una pagina di righe alla volta.
/// </summary>
public partial class UdmsViewModel : BaseViewModel
{
    #region Attributi

    private const int RighePerPagina = 10;
    private List<Udm> elenco = new List<Udm>();
    private int pagina;

    #endregion

    #region Costruttore

    public UdmsViewModel()
    {
        Title = Labels.UDMS;
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private List<RigaInfo> udms;

    [ObservableProperty]
    private bool canGoPrevious;

    [ObservableProperty]
    private bool canGoNext;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Back()
    {
        await Shell.Current.Navigation.PopAsync();
    }

    [RelayCommand]
    private void Previous()
    {
        if (!CanGoPrevious)
            return;
        pagina--;
        Mostra();
    }

    [RelayCommand]
    private void Next()
    {
        if (!CanGoNext)
            return;
        pagina++;
        Mostra();
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Shell.Current.Navigation.PopAsync();
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode: le Udm dell'ubicazione, dell'ordine (documento) o del codice esterno letto.
    /// </summary>
    public async Task BarCodeEvent(string barcode)
    {
        BarcodeDataLoader lettura = new BarcodeDataLoader();
        if (!await lettura.LoadBarcodeDataAsync(barcode.ToCharArray()))
        {
            await ServiceClient.rispostaServer(lettura.RispostaWs);
            return;
        }
        BarcodeDataLoader.BarcodeData dati = lettura.Dati;
        UdmQueryService ws = new UdmQueryService();
        bool esito = dati.Tipo == TipiBarCode.Ubicazione ? await ws.FetchByLocation(dati.Ubicazione)
            : dati.DocumentoNumero != 0 ? await ws.FetchByOrder(dati.DocumentoAnno, dati.DocumentoFiliale, dati.DocumentoNumero)
            : await ws.FetchByExternalCode(dati.CodicePulito);
        if (!esito)
        {
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        ServiceClient.NotifySuccess();
        elenco = ws.Dati;
        pagina = 0;
        Mostra();
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public async Task GestisciSequenza(string sequenza)
    {
        if (sequenza == Costanti.UP)
            Previous();
        else if (sequenza == Costanti.DOWN)
            Next();
        else if (sequenza == Costanti.SCANS)
            await Fine();
    }

    #endregion

    #region Metodi

    private void Mostra()
    {
        Udms = elenco.Skip(pagina * RighePerPagina).Take(RighePerPagina).Select(u => new RigaInfo(Labels.Format(Labels.Udm), FormatHelper.FormatOffsetLabel(u.Anno, u.Gruppo, u.Numero))).ToList();
        CanGoPrevious = pagina > 0;
        CanGoNext = (pagina + 1) * RighePerPagina < elenco.Count;
    }

    #endregion
}
