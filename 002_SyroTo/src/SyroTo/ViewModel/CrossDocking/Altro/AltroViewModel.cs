namespace SyroTo.ViewModel.CrossDocking.Altro;

/// <summary>
/// Menu delle altre funzioni di cross docking (AltroPage).
/// </summary>
public partial class AltroViewModel : BaseViewModel
{
    #region Metodi chiamati dalla pagina

    /// <summary>
    /// Sequenza di tasti rilevata dallo ShortcutDetector.
    /// </summary>
    public void ExecuteFromShortcut(string sequenza)
    {
    }

    #endregion
}
