using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Magazzino;

namespace SyroTo.ViewModel.Magazzino.Altro;

/// <summary>
/// Informazioni su un barcode letto o scritto: articolo, lotto, ubicazione, contenitore, giacenza.
/// </summary>
public partial class InformazioniViewModel : BaseViewModel
{
    #region Costruttore

    public InformazioniViewModel()
    {
        Title = Labels.Info_Giac;
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string barcode;

    #endregion

    #region Comandi

    [RelayCommand]
    private async Task Indietro()
    {
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PopAsync());
    }

    /// <summary>
    /// Informazioni sul barcode scritto.
    /// </summary>
    [RelayCommand]
    private async Task Riporta()
    {
        await MostraInformazioni();
    }

    /// <summary>
    /// Fine: torna al menu.
    /// </summary>
    [RelayCommand]
    private async Task Fine()
    {
        await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PopToRootAsync());
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore.
    /// </summary>
    public async Task OnScann(string barcode)
    {
        Barcode = barcode;
        await MostraInformazioni();
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void HandleShortcut(string sequenza)
    {
        if (sequenza == Costanti.ENTERS)
            _ = Riporta();
        else if (sequenza == Costanti.UP)
            _ = Indietro();
        else if (sequenza == Costanti.SCANS)
            _ = Fine();
    }

    /// <summary>
    /// Decodifica il barcode (StockLookupClient) e mostra che cosa è.
    /// </summary>
    private async Task MostraInformazioni()
    {
        if (!StringChecks.HasValue(Barcode))
            return;
        IsBusy = true;
        StockLookupClient ws = new StockLookupClient();
        bool trovato = await ws.ExecuteLookupAsync(0, "", Barcode.ToCharArray(), Globale.MagazzinoCodice, false);
        IsBusy = false;
        if (!trovato)
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        ServiceClient.NotifySuccess();
        StockLookupClient.BarcodeInfo dati = ws.Dati;
        DecoderArticoli articolo = dati.Articoli?.FirstOrDefault() ?? default;
        List<string> righe = new List<string>
        {
            $"{Labels.Tipo}: {dati.Tipo}",
            $"{Labels.Merce}: {articolo.Codice} {articolo.Descrizione} {dati.Lotto}",
            $"{Labels.Ubicazione}: {FormatHelper.JoinWithSeparatorIfPresent(dati.Magazzino, dati.Settore, dati.Ubicazione)}",
            $"{Labels.Esterno}: {dati.ContenitoreEsterno}",
            $"{Labels.Info_Giac}: {dati.Quantita}"
        };
        await ServiceClient.messaggio(string.Join(Environment.NewLine, righe), dati.CodicePulito);
    }

    #endregion
}
