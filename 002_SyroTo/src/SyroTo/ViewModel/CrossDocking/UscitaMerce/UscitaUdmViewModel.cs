namespace SyroTo.ViewModel.CrossDocking.UscitaMerce;

/// <summary>
/// Udm in uscita su un ordine (UscitaUdmPage).
/// </summary>
public partial class UscitaUdmViewModel : BaseViewModel
{
    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera).
    /// </summary>
    public Task OnBarcodeDetection(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void RispondiScorciatoia(string sequenza)
    {
    }

    #endregion
}
