using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Model.Base.Utility;
using SyroTo.View.Comuni;

namespace SyroTo.ViewModel.Base.Utility;

/// <summary>
/// Raccolta dei barcode problematici (lettore o fotocamera) e invio all'assistenza.
/// </summary>
public partial class InvioBarcodeAssistenzaViewModel : BaseViewModel
{
    #region Costruttore

    public InvioBarcodeAssistenzaViewModel()
    {
        Titolo = Labels.Invio_Barcode_Asssistenza_A_Velvotra;
        ListaBarcodes = new ObservableCollection<BarcodeAssistenza>();
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private ObservableCollection<BarcodeAssistenza> listaBarcodes;

    #endregion

    #region Comandi

    /// <summary>
    /// Barcode inserito a mano: la pagina di supporto lo riporta come una lettura, che arriva ad
    /// AggiungiBarcode.
    /// </summary>
    [RelayCommand]
    private async Task Scansiona()
    {
        await Shell.Current.GoToAsync(nameof(BarcodeSupportoPage));
    }

    [RelayCommand]
    private async Task SvuotaLista()
    {
        if (ListaBarcodes.Count > 0 && await ServiceClient.ShowQuestionAsync(Labels.Format(Labels.Eliminare_Tutte_Letture_Effettuate, ListaBarcodes.Count.ToString())))
            ListaBarcodes.Clear();
    }

    /// <summary>
    /// Invia l'elenco all'assistenza (società e utente dell'operatore); l'elenco inviato si svuota,
    /// se l'invio fallisce resta com'è.
    /// </summary>
    [RelayCommand]
    private async Task Invia()
    {
        if (ListaBarcodes.Count == 0)
            return;
        IsBusy = true;
        MessageSender invio = new MessageSender();
        bool inviato = await invio.SendMessage(string.Join(Environment.NewLine, ListaBarcodes.Select(b => $"{b.NumeroBarcode} {b.BarCodeAddInString}")));
        IsBusy = false;
        if (inviato)
            ListaBarcodes.Clear();
        else
            await ServiceClient.rispostaServer(invio.RispostaWs);
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Shell.Current.GoToAsync("..");
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Aggiunge all'elenco il barcode letto, numerato; nel testo aggiuntivo i caratteri di
    /// controllo (per esempio il separatore GS1) compaiono come codice.
    /// </summary>
    public async Task AggiungiBarcode(string barcode)
    {
        string aggiuntivo = string.Concat(barcode.Select(c => char.IsControl(c) ? $"<{(int)c}>" : c.ToString()));
        await Application.Current.Dispatcher.DispatchAsync(() => ListaBarcodes.Add(new BarcodeAssistenza { NumeroBarcode = ListaBarcodes.Count + 1, BarCodeString = barcode, BarCodeAddInString = aggiuntivo }));
        ServiceClient.NotifySuccess();
    }

    #endregion
}
