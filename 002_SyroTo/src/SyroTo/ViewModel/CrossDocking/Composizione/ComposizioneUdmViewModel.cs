using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using SyroTo.Classi;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.CrossDocking.Composizione;

/// <summary>
/// Composizione di una Udm (ComposizioneUdmPage): si leggono le Udm e l'ubicazione, con il
/// pulsante le Udm si allocano nell'ubicazione e tornano al chiamante attraverso Riporta.
/// </summary>
public partial class ComposizioneUdmViewModel : BaseViewModel
{
    #region Attributi

    private readonly short anno;
    private readonly string filiale;
    private readonly int numero;
    private readonly short numeroRiga;

    private readonly List<Udm> udms = new List<Udm>();
    private Classi.Structs.Ubicazione? ubicazione;

    #endregion

    #region Costruttore

    public ComposizioneUdmViewModel(short anno, string filiale, int numero, short numeroRiga)
    {
        this.anno = anno;
        this.filiale = filiale;
        this.numero = numero;
        this.numeroRiga = numeroRiga;
        Titolo = FormatHelper.FormatOffsetLabel(anno, filiale, numero);
        TestoPulsante = Labels.Format(Labels.Conferma);
        ColorePulsante = Colors.Green;
        AggiornaRighe();
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> listaInfo;

    [ObservableProperty]
    private bool comando2Abilitato;

    [ObservableProperty]
    private bool comando6Abilitato;

    [ObservableProperty]
    private bool comando7Abilitato;

    [ObservableProperty]
    private ImageSource immagineComando2;

    [ObservableProperty]
    private string testoPulsante;

    [ObservableProperty]
    private Color colorePulsante;

    [ObservableProperty]
    private bool pulsanteVisibile;

    /// <summary>
    /// Metodo del chiamante che riceve le Udm composte.
    /// </summary>
    public Action<List<Udm>> Riporta { get; set; }

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Comando1()
    {
    }

    [RelayCommand]
    private async Task Comando2()
    {
    }

    [RelayCommand]
    private async Task Comando3()
    {
    }

    [RelayCommand]
    private async Task Comando4()
    {
    }

    /// <summary>
    /// Toglie l'ultima Udm letta.
    /// </summary>
    [RelayCommand]
    private void Comando5()
    {
        if (udms.Count > 0)
            udms.RemoveAt(udms.Count - 1);
        AggiornaRighe();
    }

    [RelayCommand]
    private async Task Comando6()
    {
    }

    [RelayCommand]
    private async Task Comando7()
    {
    }

    /// <summary>
    /// Alloca ogni Udm letta nell'ubicazione letta, poi riporta le Udm e chiude.
    /// </summary>
    [RelayCommand]
    private async Task Pulsante()
    {
        if (ubicazione is not Classi.Structs.Ubicazione dove)
            return;

        IsBusy = true;
        LocationAssignService allocazione = new LocationAssignService();
        for (int i = 0; i < udms.Count; i++)
        {
            if (!await allocazione.AssignLocationAsync(anno, filiale, numero, numeroRiga, dove, new UdmCompleto(udms[i].Anno, udms[i].Gruppo, udms[i].Numero, ""), (short)(i + 1), null))
            {
                IsBusy = false;
                await ServiceClient.rispostaServer(allocazione.RispostaWs);
                return;
            }
        }
        IsBusy = false;

        Riporta?.Invoke(new List<Udm>(udms));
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
        List<RigaInfo> righe = new List<RigaInfo>
        {
            new RigaInfo(Labels.Format(Labels.Anno_Filiale_Numero), FormatHelper.FormatOffsetLabel(anno, filiale, numero) + " / " + numeroRiga)
        };
        foreach (Udm udm in udms)
            righe.Add(new RigaInfo(Labels.Format(Labels.Udm), FormatHelper.FormatOffsetLabel(udm.Anno, udm.Gruppo, udm.Numero)));
        if (ubicazione is Classi.Structs.Ubicazione dove)
            righe.Add(new RigaInfo(Labels.Format(Labels.Ubicazione), FormatHelper.JoinWithSeparatorIfPresent(dove.Magazzino, dove.Settore, dove.Codice)));
        ListaInfo = righe;
        PulsanteVisibile = udms.Count > 0 && ubicazione != null;
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera): una Udm da comporre o l'ubicazione.
    /// </summary>
    public async Task GestioneLetturaBarcode(string barcode)
    {
        BarcodeDataLoader lettore = new BarcodeDataLoader();
        if (!await lettore.LoadBarcodeDataAsync(barcode.ToCharArray()))
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(lettore.RispostaWs);
            return;
        }

        if (lettore.Dati.Tipo == TipiBarCode.Udm)
            udms.Add(lettore.Dati.Udm);
        else if (lettore.Dati.Tipo == TipiBarCode.Ubicazione)
            ubicazione = lettore.Dati.Ubicazione;
        else
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Labels.Format(Labels.Barcode)}: {barcode} ?");
            return;
        }

        ServiceClient.NotifySuccess();
        AggiornaRighe();
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector: R conferma, Esc chiude.
    /// </summary>
    public void RiceviShortcutLettura(string sequenza)
    {
        if (sequenza == Costanti.ENTERS && PulsanteVisibile)
            PulsanteCommand.Execute(null);
        else if (sequenza == Costanti.SCANS)
            FineCommand.Execute(null);
    }

    #endregion
}
