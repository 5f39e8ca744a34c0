using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.Comuni;
using SyroTo.ViewModel.Comuni;
using AnnoFilialeNumero = CyreNia.Magazzino.Mobile.Library.Comuni.Structs.AnnoFilialeNumero;

namespace SyroTo.ViewModel.CrossDocking.UscitaMerce;

/// <summary>
/// Creazione di un ordine di uscita (UscitaCreazioneOrdinePage): il riferimento si legge, il
/// cliente si digita; l'ordine creato torna al chiamante attraverso Riporta.
/// </summary>
public partial class UscitaCreazioneOrdineViewModel : BaseViewModel
{
    #region Attributi

    private readonly string causale;
    private string riferimento = "";
    private int cliente;

    #endregion

    #region Costruttore

    public UscitaCreazioneOrdineViewModel(string causale)
    {
        this.causale = causale;
        TestoPulsante = Labels.Format(Labels.Conferma);
        ColorePulsante = Colors.Green;
        AggiornaRighe();
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> listaRighe;

    [ObservableProperty]
    private string testoPulsante;

    [ObservableProperty]
    private bool pulsanteVisibile;

    [ObservableProperty]
    private Color colorePulsante;

    /// <summary>
    /// Metodo del chiamante che riceve l'ordine creato.
    /// </summary>
    public Func<AnnoFilialeNumero, Task> Riporta { get; set; }

    #endregion

    #region Comandi

    /// <summary>
    /// Il cliente dell'ordine, con il tastierino numerico.
    /// </summary>
    [RelayCommand]
    private async Task Azione()
    {
        await Shell.Current.Navigation.PushAsync(new SelezioneNumericaPage(new SelezioneNumericaViewModel(Labels.Format(Labels.Cliente), cliente, 0, false) { Riporta = ImpostaCliente }));
    }

    [RelayCommand]
    private void Elimina()
    {
        riferimento = "";
        cliente = 0;
        AggiornaRighe();
    }

    /// <summary>
    /// Crea l'ordine di uscita, senza documento di provenienza.
    /// </summary>
    [RelayCommand]
    private async Task Pulsante()
    {
        IsBusy = true;
        InsertService inserimento = new InsertService();
        bool esito = await inserimento.InsertAsync(causale, "", riferimento, cliente, "", 0, "", 0);
        IsBusy = false;
        if (!esito)
        {
            await ServiceClient.rispostaServer(inserimento.RispostaWs);
            return;
        }

        await Shell.Current.Navigation.PopAsync();
        if (Riporta != null)
            await Riporta(inserimento.OdlInserito);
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
        ListaRighe = new List<RigaInfo>
        {
            new RigaInfo(Labels.Format(Labels.Cliente), cliente),
            new RigaInfo(Labels.Format(Labels.RIFERIMENTI), riferimento)
        };
        PulsanteVisibile = cliente != 0;
    }

    /// <summary>
    /// Cliente confermato su SelezioneNumericaPage.
    /// </summary>
    public void ImpostaCliente(decimal valore)
    {
        cliente = (int)valore;
        AggiornaRighe();
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera): il riferimento dell'ordine.
    /// </summary>
    public Task BarCodeRilevato(string barcode)
    {
        riferimento = barcode;
        ServiceClient.NotifySuccess();
        AggiornaRighe();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector: R crea l'ordine, Esc chiude.
    /// </summary>
    public async Task GestisciSequenza(string sequenza)
    {
        if (sequenza == Costanti.ENTERS && PulsanteVisibile)
            await PulsanteCommand.ExecuteAsync(null);
        else if (sequenza == Costanti.SCANS)
            await FineCommand.ExecuteAsync(null);
    }

    #endregion
}
