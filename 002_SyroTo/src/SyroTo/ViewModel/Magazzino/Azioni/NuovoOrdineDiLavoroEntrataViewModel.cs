using SyroTo.Classi;
using SyroTo.View.Comuni;
using SyroTo.ViewModel.Comuni;
using static CyreNia.Magazzino.Mobile.Library.Comuni.Structs;

namespace SyroTo.ViewModel.Magazzino.Azioni;

/// <summary>
/// Nuovo ordine di lavoro in entrata (causale, descrizione, riferimento, cliente). I percorsi che
/// la pagina collega sono vuoti, quindi qui ci sono solo i metodi che la pagina chiama.
/// </summary>
public partial class NuovoOrdineDiLavoroEntrataViewModel : BaseViewModel
{
    #region Attributi

    private string causale = "";
    private string descrizione = "";
    private string riferimento = "";
    private int cliente;

    #endregion

    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore: il documento ricevuto letto dà cliente e causale
    /// (CustomerLookup), il suo codice è il riferimento.
    /// </summary>
    public async Task BarCodeRilevato(string barcode)
    {
        IsBusy = true;
        StockLookupClient lettura = new StockLookupClient();
        if (!await lettura.ExecuteLookupAsync(0, "", barcode.ToCharArray(), Globale.MagazzinoCodice, false))
        {
            IsBusy = false;
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(lettura.RispostaWs);
            return;
        }
        AnnoFilialeNumero documento = lettura.Dati.Documento;
        if (documento.Numero == 0)
        {
            IsBusy = false;
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Labels.Anno_Filiale_Numero}: {barcode} ?");
            return;
        }
        CustomerLookup ws = new CustomerLookup();
        bool trovato = await ws.LookupAsync(documento.Anno, documento.Filiale, documento.Numero);
        IsBusy = false;
        if (!trovato)
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        ServiceClient.NotifySuccess();
        cliente = ws.Cliente;
        causale = ws.Causale;
        descrizione = ws.CausaleDescrizione;
        riferimento = lettura.Dati.CodicePulito;
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector: 1 cambia il riferimento, conferma salva
    /// l'ordine, fine chiude la pagina.
    /// </summary>
    public void GestisciSequenza(string sequenza)
    {
        if (sequenza == "1")
            _ = Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PushAsync(new SelezioneAlfaNumericaPage(new SelezioneAlfaNumericaViewModel(Labels.RIFERIMENTI, riferimento) { Riporta = valore => riferimento = valore })));
        else if (sequenza == Costanti.ENTERS)
            _ = Salva();
        else if (sequenza == Costanti.SCANS)
            _ = Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.Navigation.PopAsync());
    }

    /// <summary>
    /// Inserisce l'ordine di lavoro (senza documento di provenienza) e ne mostra la chiave.
    /// </summary>
    private async Task Salva()
    {
        IsBusy = true;
        InsertService ws = new InsertService();
        bool inserito = await ws.InsertAsync(causale, descrizione, riferimento, cliente, "", 0, "", 0);
        IsBusy = false;
        if (!inserito)
        {
            await ServiceClient.rispostaServer(ws.RispostaWs);
            return;
        }
        await ServiceClient.messaggio($"{Labels.Anno_Filiale_Numero}: {FormatHelper.FormatOffsetLabel(ws.OdlInserito.Anno, ws.OdlInserito.Filiale, ws.OdlInserito.Numero)}");
    }

    #endregion
}
