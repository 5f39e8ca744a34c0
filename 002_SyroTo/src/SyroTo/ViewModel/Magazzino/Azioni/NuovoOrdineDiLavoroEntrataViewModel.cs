namespace SyroTo.ViewModel.Magazzino.Azioni;

/// <summary>
/// Nuovo ordine di lavoro in entrata (causale, descrizione, riferimento, cliente). I percorsi che
/// la pagina collega sono vuoti, quindi qui ci sono solo i metodi che la pagina chiama.
/// </summary>
public partial class NuovoOrdineDiLavoroEntrataViewModel : BaseViewModel
{
    #region Metodi

    /// <summary>
    /// Barcode arrivato dal lettore.
    /// </summary>
    public Task SetOperationeCommand(string barcode)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequenza arrivata dallo ShortcutDetector.
    /// </summary>
    public void VaiAMagazzinoCommand(string sequenza)
    {
    }

    #endregion
}
