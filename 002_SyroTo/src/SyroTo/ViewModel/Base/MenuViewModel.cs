using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.DataLayer.Base;
using SyroTo.View.Base.Utility;
using SyroTo.View.Comuni;
using SyroTo.View.CrossDocking.Altro;
using SyroTo.View.CrossDocking.Composizione;
using SyroTo.View.CrossDocking.Trasferimento;
using SyroTo.View.CrossDocking.UscitaMerce;
using SyroTo.View.CrossDocking.VerificaEntrataMerce;
using SyroTo.View.CrossDocking.VerificaEntrataTrasporto;
using SyroTo.View.Magazzino.Azioni;
using SyroTo.View.Magazzino.Manuale;
using SyroTo.View.Spedizioni.ListeCaricoScarico;

namespace SyroTo.ViewModel.Base;

/// <summary>
/// Menu principale con i moduli abilitati all'operatore e sottomenu dei moduli (MenuBottoniPage).
/// Una voce si apre toccandola, con il suo numero sulla tastiera o leggendo il suo codice.
/// </summary>
public partial class MenuViewModel : BaseViewModel
{
    /// <summary>
    /// Voce del menu: Codice è la rotta della pagina o il nome del sottomenu.
    /// </summary>
    public record VoceMenu(string Codice, string Testo, List<VoceMenu> Sottomenu = null);

    private readonly bool principale;

    [ObservableProperty]
    private List<VoceMenu> voci;

    [ObservableProperty]
    private VoceMenu voceSelezionata;

    /// <summary>
    /// Menu principale: i moduli che l'accesso dell'operatore abilita e attiva.
    /// </summary>
    public MenuViewModel()
    {
        principale = true;
        Title = "Menu";
        Login.Content accesso = Globale.Accesso;
        List<VoceMenu> moduli = new List<VoceMenu>();
        if (accesso.MagazzinoAbilitato && accesso.AttivazioneModuliMagazzinoLogistica)
            moduli.Add(new VoceMenu("Magazzino", Labels.Magazzino, new List<VoceMenu>
            {
                new VoceMenu(nameof(SelezioneAttivitaEseguiPage), "Entrata merce"),
                new VoceMenu(nameof(EntrataDaBarcodePage), "Entrata da barcode"),
                new VoceMenu(nameof(NuovoOrdineDiLavoroEntrataPage), "Nuovo ordine di lavoro entrata")
            }));
        if (accesso.CrossDockingAbilitato && accesso.AttivazioneModuliCrossDocking)
            moduli.Add(new VoceMenu("CrossDocking", "Cross docking", new List<VoceMenu>
            {
                new VoceMenu(nameof(SceltaOrdineDiLavoroDocumentiPage), "Verifica entrata merce"),
                new VoceMenu(nameof(SceltaOrdineDiLavoroTrasportoPage), "Verifica entrata trasporto"),
                new VoceMenu(nameof(TrasferimentoPage), Labels.Trasferimento),
                new VoceMenu(nameof(TrasferimentoMassivoPage), "Trasferimento massivo"),
                new VoceMenu(nameof(View.CrossDocking.Visualizzazione.UdmsPage), Labels.UDMS),
                new VoceMenu(nameof(ComposizionePage), "Composizione"),
                new VoceMenu(nameof(UscitaPage), "Uscita merce")
            }));
        if (accesso.SpedizioniAbilitato && (accesso.AttivazioneModuliSpedizioniDeposito || accesso.AttivazioneModuliSpedizioniMare))
            moduli.Add(new VoceMenu(nameof(MenuSpListeCaricoScaricoPage), Labels.Spedizioni));
        moduli.Add(new VoceMenu(nameof(MenuUtilityPage), "Utility"));
        if (accesso.CrossDockingAbilitato && accesso.AttivazioneModuliCrossDocking)
            moduli.Add(new VoceMenu(nameof(AltroPage), "Altro"));
        Voci = moduli;
    }

    /// <summary>
    /// Sottomenu di un modulo.
    /// </summary>
    public MenuViewModel(string titolo, List<VoceMenu> voci)
    {
        Title = titolo;
        Voci = voci;
    }

    /// <summary>
    /// La voce toccata si apre e la selezione si libera, così la si può toccare di nuovo.
    /// </summary>
    partial void OnVoceSelezionataChanged(VoceMenu value)
    {
        if (value == null)
            return;
        VoceSelezionata = null;
        _ = Apri(value);
    }

    /// <summary>
    /// Apre la voce: il sottomenu del modulo o la pagina della sua rotta.
    /// </summary>
    [RelayCommand]
    private async Task Apri(VoceMenu voce)
    {
        if (voce == null)
            return;
        await Application.Current.Dispatcher.DispatchAsync(async () =>
        {
            if (voce.Sottomenu != null)
                await Shell.Current.Navigation.PushAsync(new MenuBottoniPage(new MenuViewModel(voce.Testo, voce.Sottomenu)));
            else
                await Shell.Current.GoToAsync(voce.Codice);
        });
    }

    /// <summary>
    /// Fine: dal menu principale chiude la sessione, da un sottomenu torna indietro.
    /// </summary>
    [RelayCommand]
    private async Task Fine()
    {
        if (principale)
            await App.LogoutEsegui();
        else
            await Application.Current.Dispatcher.DispatchAsync(() => Shell.Current.GoToAsync(".."));
    }

    /// <summary>
    /// Barcode di funzione: il codice di una voce del menu.
    /// </summary>
    public async Task BarCodeRilevato(string barcode)
    {
        VoceMenu voce = Voci.FirstOrDefault(v => string.Equals(v.Codice, barcode, StringComparison.OrdinalIgnoreCase));
        if (voce != null)
        {
            ServiceClient.NotifySuccess();
            await Apri(voce);
        }
        else
        {
            ServiceClient.NotifyFailure();
            await ServiceClient.messaggio(barcode + " ?");
        }
    }

    /// <summary>
    /// Scorciatoia da tastiera: il numero di una voce apre la voce, Fine esce.
    /// </summary>
    public void GestisciSequenza(string sequenza)
    {
        if (sequenza == Costanti.SCANS)
            _ = Fine();
        else if (int.TryParse(sequenza, out int numero) && numero >= 1 && numero <= Voci.Count)
            _ = Apri(Voci[numero - 1]);
    }
}
