using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;

namespace SyroTo.ViewModel.Base.Utility;

/// <summary>
/// Associazione della stampante all'operatore, leggendone il barcode o scegliendola nello slider.
/// </summary>
public partial class AssociaStampanteViewModel : BaseViewModel
{
    #region Costruttore

    /// <summary>
    /// Lo slider parte dalla stampante già associata all'operatore, se c'è.
    /// </summary>
    public AssociaStampanteViewModel()
    {
        Titolo = Labels.Associa_Stampante;
        ListaStampanti = StringChecks.HasValue(Globale.OperatoreStampante) ? new List<CodiceDescrizione> { new CodiceDescrizione(Globale.OperatoreStampante, Globale.OperatoreStampante) } : new List<CodiceDescrizione>();
        StampanteSelezionata = ListaStampanti.FirstOrDefault();
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<CodiceDescrizione> listaStampanti;

    [ObservableProperty]
    private CodiceDescrizione stampanteSelezionata;

    #endregion

    #region Comandi

    /// <summary>
    /// La stampante scelta nello slider diventa quella dell'operatore.
    /// </summary>
    [RelayCommand]
    private async Task Conferma()
    {
        if (StampanteSelezionata == null)
        {
            await ServiceClient.messaggio(Labels.Associa_Stampante);
            return;
        }
        Globale.OperatoreStampante = StampanteSelezionata.Codice;
        await Shell.Current.GoToAsync("..");
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Shell.Current.GoToAsync("..");
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Associa la stampante del barcode letto: il web service decodifica il barcode e ne indica la
    /// stampante; un barcode che non è di una stampante è rifiutato.
    /// </summary>
    public async Task AssociaStampante(string barcode)
    {
        IsBusy = true;
        StockLookupClient decodifica = new StockLookupClient();
        bool letto = await decodifica.ExecuteLookupAsync(0, "", barcode.ToCharArray(), Globale.MagazzinoCodice, Globale.ParametriOperatore.MagazzinoUbicazioniAlias);
        IsBusy = false;
        if (!letto)
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.rispostaServer(decodifica.RispostaWs);
            return;
        }
        string stampante = decodifica.Dati.Stampante;
        if (!StringChecks.HasValue(stampante))
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio($"{Labels.Associa_Stampante}: {barcode} ?");
            return;
        }
        Globale.OperatoreStampante = stampante;
        CodiceDescrizione voce = ListaStampanti.FirstOrDefault(s => s.Codice == stampante) ?? new CodiceDescrizione(stampante, stampante);
        ListaStampanti = ListaStampanti.Contains(voce) ? ListaStampanti : ListaStampanti.Append(voce).ToList();
        StampanteSelezionata = voce;
        ServiceClient.NotifySuccess();
    }

    #endregion
}
