using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi;
using SyroTo.Model.Comune;
using SyroTo.View.Comuni;

namespace SyroTo.ViewModel.Comuni;

/// <summary>
/// Scelta del report (o etichetta) e del numero di copie da riportare al chiamante.
/// </summary>
public partial class SelezioneReportViewModel : BaseViewModel
{
    #region Costruttore

    /// <summary>
    /// Lo slider propone i report caricati all'accesso (Globale.Reports), con il loro nome.
    /// </summary>
    public SelezioneReportViewModel()
    {
        Titolo = Labels.Report;
        Reports = Globale.Reports.Select(r => new CodiceDescrizione(r.Codice.ToString(), FormatHelper.GetReportName(r.Codice))).ToList();
        ReportSelezionato = Reports.FirstOrDefault();
        NumeroCopie = 1;
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private List<CodiceDescrizione> reports;

    [ObservableProperty]
    private CodiceDescrizione reportSelezionato;

    [ObservableProperty]
    private int numeroCopie;

    /// <summary>
    /// Metodo del chiamante che riceve il codice del report scelto e il numero di copie.
    /// </summary>
    public Action<int, int> Riporta { get; set; }

    #endregion

    #region Metodi

    /// <summary>
    /// Il numero di copie dal tastierino numerico.
    /// </summary>
    [RelayCommand]
    private async Task BtnTastiera_Click()
    {
        await Shell.Current.Navigation.PushAsync(new SelezioneNumericaPage(new SelezioneNumericaViewModel(Labels.Numero_Copie, NumeroCopie, 0, false) { Riporta = copie => NumeroCopie = (int)copie }));
    }

    /// <summary>
    /// Riporta report e copie e chiude la pagina; senza report scelto o con zero copie non riporta.
    /// </summary>
    [RelayCommand]
    public async Task BtnRiporta_Click()
    {
        if (ReportSelezionato == null)
        {
            await ServiceClient.messaggio(Labels.Report);
            return;
        }
        if (NumeroCopie <= 0)
        {
            await ServiceClient.messaggio(Labels.Numero_Copie);
            return;
        }
        await Shell.Current.Navigation.PopAsync();
        Riporta?.Invoke(int.Parse(ReportSelezionato.Codice), NumeroCopie);
    }

    [RelayCommand]
    private async Task BtnFine_Click()
    {
        await Shell.Current.Navigation.PopAsync();
    }

    #endregion
}
