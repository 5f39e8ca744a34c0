namespace SyroTo.ViewModel.CrossDocking.Altro;

/// <summary>
/// Selezione della Udm di cui vedere le caratteristiche (UdmCaratteristicheSelezionePage).
/// </summary>
public partial class UdmCaratteristicheSelezioneViewModel : BaseViewModel
{
    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Lettura di un barcode (scanner o fotocamera).
    /// </summary>
    public Task ScannerBehavior(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void ShortcutDetected(string sequenza)
    {
    }

    #endregion
}
