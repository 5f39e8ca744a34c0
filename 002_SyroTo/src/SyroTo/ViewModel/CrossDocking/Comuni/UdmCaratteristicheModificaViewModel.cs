using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.Comuni;
using SyroTo.ViewModel.Comuni;

namespace SyroTo.ViewModel.CrossDocking.Comuni;

/// <summary>
/// Modifica delle caratteristiche delle Udm (UdmCaratteristicheModificaPage): il barcode
/// sorgente, letto o scritto, diventa il codice esterno della prima Udm che non lo ha; Riporta
/// invia le Udm.
/// </summary>
public partial class UdmCaratteristicheModificaViewModel : BaseViewModel
{
    #region Attributi

    private readonly List<UdmCompleto> udms;

    #endregion

    #region Costruttore

    public UdmCaratteristicheModificaViewModel(List<UdmCompleto> udms)
    {
        this.udms = udms;
        Titolo = Labels.Format(Labels.Caratteristiche);
        TestoBottoneBarcode = Labels.Format(Labels.Barcode);
        BottoneBarcodeVisibile = true;
        RiportaVisibile = true;
        AggiornaRighe();
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> listaCaratteristiche;

    [ObservableProperty]
    private string testoBottoneBarcode;

    [ObservableProperty]
    private bool bottoneBarcodeVisibile;

    [ObservableProperty]
    private bool riportaVisibile;

    #endregion

    #region Comandi

    /// <summary>
    /// Il barcode sorgente scritto a mano.
    /// </summary>
    [RelayCommand]
    private async Task BarcodeSorgente()
    {
        await Shell.Current.Navigation.PushAsync(new SelezioneAlfaNumericaPage(new SelezioneAlfaNumericaViewModel(Labels.Format(Labels.Barcode), "") { Riporta = codice => ImpostaBarcode(codice) }));
    }

    /// <summary>
    /// Il barcode sorgente scritto in BarcodeSupportoPage, che lo riporta come una lettura.
    /// </summary>
    [RelayCommand]
    private async Task Scan()
    {
        await Shell.Current.GoToAsync(nameof(BarcodeSupportoPage));
    }

    /// <summary>
    /// Toglie l'ultimo codice esterno assegnato.
    /// </summary>
    [RelayCommand]
    private void Elimina()
    {
        int i = udms.FindLastIndex(u => StringChecks.HasValue(u.CodiceEsterno));
        if (i >= 0)
            udms[i] = new UdmCompleto(udms[i].Anno, udms[i].Gruppo, udms[i].Numero, "");
        AggiornaRighe();
    }

    /// <summary>
    /// Invia le Udm con le loro caratteristiche, poi chiude.
    /// </summary>
    [RelayCommand]
    private async Task Riporta()
    {
        IsBusy = true;
        UdmCharacteristicsService invio = new UdmCharacteristicsService();
        bool esito = await invio.SendCharacteristics(udms);
        IsBusy = false;
        if (!esito)
        {
            await ServiceClient.rispostaServer(invio.RispostaWs);
            return;
        }
        await Shell.Current.Navigation.PopAsync();
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Shell.Current.Navigation.PopAsync();
    }

    #endregion

    #region Metodi

    private void AggiornaRighe()
    {
        List<RigaInfo> righe = new List<RigaInfo>();
        foreach (UdmCompleto udm in udms)
        {
            righe.Add(new RigaInfo(Labels.Format(Labels.Udm), FormatHelper.FormatOffsetLabel(udm.Anno, udm.Gruppo, udm.Numero)));
            righe.Add(new RigaInfo(Labels.Format(Labels.Esterno), udm.CodiceEsterno));
        }
        ListaCaratteristiche = righe;
    }

    /// <summary>
    /// Il barcode sorgente diventa il codice esterno della prima Udm che non lo ha; false se
    /// tutte lo hanno già.
    /// </summary>
    public bool ImpostaBarcode(string barcode)
    {
        int i = udms.FindIndex(u => !StringChecks.HasValue(u.CodiceEsterno));
        if (i < 0)
            return false;
        udms[i] = new UdmCompleto(udms[i].Anno, udms[i].Gruppo, udms[i].Numero, barcode);
        AggiornaRighe();
        return true;
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera): il barcode sorgente.
    /// </summary>
    public Task ScansioneEseguita(string barcode)
    {
        if (ImpostaBarcode(barcode))
            ServiceClient.NotifySuccess();
        else
            ServiceClient.NotifyFailure();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector: il tasto del barcode manuale apre il
    /// barcode sorgente, R riporta, Esc chiude.
    /// </summary>
    public void GestisciSequenza(string sequenza)
    {
        if (sequenza == "OPENBARCODEMANUALITEM")
            BarcodeSorgenteCommand.Execute(null);
        else if (sequenza == Costanti.ENTERS)
            RiportaCommand.Execute(null);
        else if (sequenza == Costanti.SCANS)
            FineCommand.Execute(null);
    }

    #endregion
}
