using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.Magazzino.Altro;
using SyroTo.ViewModel.Magazzino.Altro;
using Ubicazione = SyroTo.Classi.Structs.Ubicazione;

namespace SyroTo.ViewModel.Magazzino.Comuni;

/// <summary>
/// Allocazione: scorre le ubicazioni proposte, legge l'ubicazione, mostra la giacenza e conferma;
/// l'ubicazione scelta torna al chiamante attraverso SelezioneEseguita.
/// </summary>
public partial class AllocazioneViewModel : BaseViewModel
{
    #region Attributi

    private readonly List<Ubicazione> ubicazioni;

    /// <summary>
    /// Ubicazione proposta mostrata.
    /// </summary>
    private int indice;

    #endregion

    #region Costruttore

    public AllocazioneViewModel(List<Ubicazione> ubicazioni, string udm, List<RigaInfo> info)
    {
        this.ubicazioni = ubicazioni;
        cInfo = info;
        TitoloPagina = StringChecks.HasValue(udm) ? udm : Labels.Ubicazione;
        REFRESH = new AsyncRelayCommand(InfoGiacenza);
        MostraUbicazione();
    }

    #endregion

    #region Proprietà

    /// <summary>
    /// Metodo del chiamante che riceve magazzino, settore e ubicazione scelti.
    /// </summary>
    public delegate void SelezioneEseguitaDelegate(string magazzino, string settore, string ubicazione);

    public SelezioneEseguitaDelegate SelezioneEseguita { get; set; }

    [ObservableProperty]
    private string titoloPagina;

    private List<RigaInfo> _cInfo;
    public List<RigaInfo> cInfo
    {
        get => _cInfo;
        set => SetProperty(ref _cInfo, value);
    }

    [ObservableProperty]
    private string cIndex;

    #endregion

    #region Comandi

    /// <summary>
    /// Ubicazione proposta precedente (dalla prima si passa all'ultima).
    /// </summary>
    [RelayCommand]
    private void SegnaKey()
    {
        if (ubicazioni.Count == 0)
            return;
        indice = indice == 0 ? ubicazioni.Count - 1 : indice - 1;
        MostraUbicazione();
    }

    /// <summary>
    /// Ubicazione proposta successiva (dall'ultima si torna alla prima).
    /// </summary>
    [RelayCommand]
    private void SegnaInfo()
    {
        if (ubicazioni.Count == 0)
            return;
        indice = indice == ubicazioni.Count - 1 ? 0 : indice + 1;
        MostraUbicazione();
    }

    public ICommand RetroComand { get; set; }

    /// <summary>
    /// Conferma l'ubicazione proposta mostrata.
    /// </summary>
    [RelayCommand]
    private async Task Riporta()
    {
        if (ubicazioni.Count > 0)
            await Conferma(ubicazioni[indice]);
    }

    public ICommand REFRESH { get; set; }

    [RelayCommand]
    private async Task Exit()
    {
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PopAsync());
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore: un'ubicazione proposta viene confermata, le altre sono rifiutate.
    /// </summary>
    public async Task BarCodeRilevato(string barcode)
    {
        int trovata = ubicazioni.FindIndex(u => u.Codice == barcode);
        if (trovata < 0)
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.ubicazioneNonAmmessa();
            return;
        }
        indice = trovata;
        MostraUbicazione();
        if (await Conferma(ubicazioni[indice]))
            ServiceClient.NotifySuccess();
        else
            ServiceClient.NotifyFailure();
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void Shortcut_arrivato(string sequenza)
    {
        if (sequenza == Costanti.UP)
            SegnaKey();
        else if (sequenza == Costanti.DOWN)
            SegnaInfo();
        else if (sequenza == Costanti.ENTERS)
            _ = Riporta();
        else if (sequenza == Costanti.SCANS)
            _ = Exit();
    }

    /// <summary>
    /// L'ubicazione mostrata e la sua posizione tra le proposte.
    /// </summary>
    private void MostraUbicazione()
    {
        if (ubicazioni.Count == 0)
            return;
        Ubicazione u = ubicazioni[indice];
        CIndex = FormatHelper.JoinWithSeparatorIfPresent(u.Magazzino, u.Settore, u.Codice) + Environment.NewLine
            + Labels.Format(Labels.Nr_Di_Totale, (indice + 1).ToString(), ubicazioni.Count.ToString());
    }

    /// <summary>
    /// Conferma l'ubicazione al web service, la riporta al chiamante e chiude la pagina.
    /// </summary>
    private async Task<bool> Conferma(Ubicazione u)
    {
        if (IsBusy)
            return false;
        IsBusy = true;
        LocationConfirmService ws = new LocationConfirmService();
        bool confermata = await ws.ConfirmLocation(u.Magazzino, u.Settore, u.Codice);
        IsBusy = false;
        if (!confermata)
        {
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return false;
        }
        SelezioneEseguita?.Invoke(u.Magazzino, u.Settore, u.Codice);
        await Exit();
        return true;
    }

    /// <summary>
    /// Giacenza dell'ubicazione mostrata (pagina Informazioni).
    /// </summary>
    private async Task InfoGiacenza()
    {
        if (ubicazioni.Count == 0)
            return;
        string codice = ubicazioni[indice].Codice;
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PushAsync(new InformazioniPage(new InformazioniViewModel { Barcode = codice })));
    }

    #endregion
}
