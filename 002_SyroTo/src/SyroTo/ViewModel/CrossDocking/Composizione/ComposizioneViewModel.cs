using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.CrossDocking.Composizione;

namespace SyroTo.ViewModel.CrossDocking.Composizione;

/// <summary>
/// Composizione delle Udm (ComposizionePage): si legge la riga dell'ordine di lavoro, se ne
/// compongono le Udm (ComposizioneUdmPage) e con Esegui si chiude la composizione.
/// </summary>
public partial class ComposizioneViewModel : BaseViewModel
{
    #region Attributi

    private short anno;
    private string filiale;
    private int numero;
    private short numeroRiga;

    /// <summary>
    /// Composizione della riga letta.
    /// </summary>
    private CompositionLookup.CompositionDetails composizione;

    /// <summary>
    /// Udm composte, riportate da ComposizioneUdmPage.
    /// </summary>
    private readonly List<Udm> udmComposte = new List<Udm>();

    #endregion

    #region Costruttore

    public ComposizioneViewModel()
    {
        Titolo = "Composizione";
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<RigaInfo> righe;

    [ObservableProperty]
    private bool isPulsante2Abilitato;

    [ObservableProperty]
    private bool isPulsante3Abilitato;

    [ObservableProperty]
    private bool isEseguiAbilitato;

    #endregion

    #region Comandi

    /// <summary>
    /// Compone una Udm sulla riga letta.
    /// </summary>
    [RelayCommand]
    private async Task Pulsante1()
    {
        if (numero == 0)
            return;
        await Shell.Current.Navigation.PushAsync(new ComposizioneUdmPage(new ComposizioneUdmViewModel(anno, filiale, numero, numeroRiga) { Riporta = RiportaUdm }));
    }

    [RelayCommand]
    private async Task Pulsante2()
    {
    }

    [RelayCommand]
    private async Task Pulsante3()
    {
    }

    /// <summary>
    /// Chiude la composizione della riga con ciascuna Udm composta, poi ricarica la riga.
    /// </summary>
    [RelayCommand]
    private async Task Esegui()
    {
        IsBusy = true;
        OdlSelettivoCloseService chiusura = new OdlSelettivoCloseService();
        for (int i = 0; i < udmComposte.Count; i++)
        {
            if (!await chiusura.CloseUdmAsync(anno, filiale, numero, (byte)(i + 1), udmComposte[i]))
            {
                IsBusy = false;
                await ServiceClient.rispostaServer(chiusura.RispostaWs);
                return;
            }
        }
        udmComposte.Clear();
        await CaricaRigaAsync();
        IsBusy = false;
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Shell.Current.Navigation.PopAsync();
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Carica la riga (controllo della riga e composizione); false con il messaggio del servizio
    /// se una delle due chiamate fallisce.
    /// </summary>
    private async Task<bool> CaricaRigaAsync()
    {
        LineService riga = new LineService();
        CompositionLookup lookup = new CompositionLookup();
        if (!await riga.LoadLine(numero, numeroRiga))
        {
            await ServiceClient.rispostaServer(riga.RispostaWs);
            return false;
        }
        if (!await lookup.LookupAsync(anno, filiale, numero, numeroRiga))
        {
            await ServiceClient.rispostaServer(lookup.RispostaWs);
            return false;
        }

        composizione = lookup.Info;
        AggiornaRighe();
        return true;
    }

    private void AggiornaRighe()
    {
        List<RigaInfo> righe = new List<RigaInfo>
        {
            new RigaInfo(Labels.Format(Labels.Anno_Filiale_Numero), FormatHelper.FormatOffsetLabel(anno, filiale, numero) + " / " + numeroRiga),
            new RigaInfo(Labels.Format(Labels.UDMS), composizione.Udms?.Count ?? 0)
        };
        foreach (Udm udm in udmComposte)
            righe.Add(new RigaInfo(Labels.Format(Labels.Udm), FormatHelper.FormatOffsetLabel(udm.Anno, udm.Gruppo, udm.Numero)));
        Righe = righe;
        IsEseguiAbilitato = udmComposte.Count > 0;
    }

    /// <summary>
    /// Udm composte su ComposizioneUdmPage.
    /// </summary>
    public void RiportaUdm(List<Udm> udms)
    {
        udmComposte.AddRange(udms);
        AggiornaRighe();
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera): la riga dell'ordine di lavoro da comporre.
    /// </summary>
    public async Task Scansione(string barcode)
    {
        BarcodeDataLoader lettore = new BarcodeDataLoader();
        if (!await lettore.LoadBarcodeDataAsync(barcode.ToCharArray()))
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(lettore.RispostaWs);
            return;
        }
        if (lettore.Dati.TrasportoNumero == 0)
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Labels.Format(Labels.Anno_Filiale_Numero)}: {barcode} ?");
            return;
        }

        IsBusy = true;
        anno = lettore.Dati.TrasportoAnno;
        filiale = lettore.Dati.TrasportoFiliale;
        numero = lettore.Dati.TrasportoNumero;
        numeroRiga = lettore.Dati.TrasportoNumeroRiga;
        udmComposte.Clear();
        bool esito = await CaricaRigaAsync();
        IsBusy = false;
        if (esito)
            ServiceClient.NotifySuccess();
        else
            ServiceClient.NotifyFailure();
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector: R esegue, Esc chiude.
    /// </summary>
    public void GestisciShortcutTastiera(string sequenza)
    {
        if (sequenza == Costanti.ENTERS && IsEseguiAbilitato)
            EseguiCommand.Execute(null);
        else if (sequenza == Costanti.SCANS)
            FineCommand.Execute(null);
    }

    #endregion
}
