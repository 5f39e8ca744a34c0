using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.Comuni;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using Ubicazione = SyroTo.Classi.Structs.Ubicazione;

namespace SyroTo.ViewModel.CrossDocking.Trasferimento;

/// <summary>
/// Trasferimento di più Udm insieme (TrasferimentoMassivoPage): la prima ubicazione letta dà le
/// Udm che vi si trovano, la seconda è la destinazione, Riporta le sposta tutte.
/// </summary>
public partial class TrasferimentoMassivoViewModel : BaseViewModel
{
    #region Attributi

    private List<Udm> udms = new List<Udm>();
    private Ubicazione origine;
    private Ubicazione destinazione;
    private int indice;

    #endregion

    #region Costruttore

    public TrasferimentoMassivoViewModel()
    {
        Title = Labels.Trasferimento;
        Mostra();
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private List<RigaInfo> items;

    [ObservableProperty]
    private string position;

    #endregion

    #region Comandi

    [RelayCommand]
    private void Previous()
    {
        indice = Math.Max(indice - 1, 0);
        Mostra();
    }

    [RelayCommand]
    private void Next()
    {
        indice = Math.Max(Math.Min(indice + 1, udms.Count - 1), 0);
        Mostra();
    }

    /// <summary>
    /// Barcode inserito a mano: la pagina di supporto lo riporta come una lettura, che arriva a
    /// BarCodeRilevato.
    /// </summary>
    [RelayCommand]
    private async Task Scan()
    {
        await Shell.Current.GoToAsync(nameof(BarcodeSupportoPage));
    }

    /// <summary>
    /// Sposta tutte le Udm lette nell'ubicazione di destinazione.
    /// </summary>
    [RelayCommand]
    private async Task Riporta()
    {
        if (udms.Count == 0 || !StringChecks.HasValue(destinazione.Codice))
        {
            ServiceClient.NotifyFailure();
            return;
        }
        IsBusy = true;
        ParametersLoader parametri = new ParametersLoader();
        CrossDockingSubmitter ws = new CrossDockingSubmitter();
        if (!await parametri.LoadParametersAsync())
            await ServiceClient.rispostaServer(parametri.RispostaWs);
        else if (!await ws.SubmitAsync(destinazione.Settore, destinazione.Magazzino, destinazione.Codice, parametri.Parametri.CausaleTrasferimento, udms.Select(u => new UdmCompleto(u.Anno, u.Gruppo, u.Numero, "")).ToList()))
            await ServiceClient.rispostaServer(ws.RispostaWs);
        else
        {
            udms = new List<Udm>();
            origine = destinazione = default;
            indice = 0;
            Mostra();
        }
        IsBusy = false;
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Shell.Current.Navigation.PopAsync();
    }

    #endregion

    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un'ubicazione: la prima è quella delle Udm da spostare, la seguente la destinazione.
    /// </summary>
    public async Task BarCodeRilevato(string barcode)
    {
        BarcodeDataLoader lettura = new BarcodeDataLoader();
        if (!await lettura.LoadBarcodeDataAsync(barcode.ToCharArray(), null, TipoDato.Ubicazione))
        {
            await ServiceClient.rispostaServer(lettura.RispostaWs);
            return;
        }
        if (lettura.Dati.Tipo != TipiBarCode.Ubicazione)
        {
            ServiceClient.NotifyFailure();
            return;
        }
        if (udms.Count == 0)
        {
            UdmQueryService ws = new UdmQueryService();
            if (!await ws.FetchByLocation(lettura.Dati.Ubicazione))
            {
                await ServiceClient.rispostaServer(ws.RispostaWs);
                return;
            }
            origine = lettura.Dati.Ubicazione;
            udms = ws.Dati;
            indice = 0;
        }
        else
            destinazione = lettura.Dati.Ubicazione;
        ServiceClient.NotifySuccess();
        Mostra();
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void Elabora(string sequenza)
    {
        if (sequenza == Costanti.UP)
            Previous();
        else if (sequenza == Costanti.DOWN)
            Next();
        else if (sequenza == Costanti.ENTERS)
            _ = Riporta();
        else if (sequenza == Costanti.SCANS)
            _ = Fine();
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Righe della Udm mostrata, con l'ubicazione di provenienza e quella di destinazione.
    /// </summary>
    private void Mostra()
    {
        List<RigaInfo> righe = new List<RigaInfo> { new RigaInfo(Labels.Format(Labels.Prov), FormatHelper.JoinWithSeparatorIfPresent(origine.Magazzino, origine.Settore, origine.Codice)) };
        if (udms.Count > 0)
            righe.Add(new RigaInfo(Labels.Format(Labels.Udm), FormatHelper.FormatOffsetLabel(udms[indice].Anno, udms[indice].Gruppo, udms[indice].Numero)));
        righe.Add(new RigaInfo(Labels.Format(Labels.Depositare), FormatHelper.JoinWithSeparatorIfPresent(destinazione.Magazzino, destinazione.Settore, destinazione.Codice)));
        Items = righe;
        Position = Labels.Format(Labels.Nr_Di_Totale, (indice + 1).ToString(), udms.Count.ToString());
    }

    #endregion
}
