namespace SyroTo.ViewModel.Base.Utility;

/// <summary>
/// Prova dei suoni di esito (ok, errore, avvertimento). I percorsi che la pagina collega sono
/// nascosti (StringTable), quindi qui non c'è nessun membro.
/// </summary>
public partial class SuoniViewModel : BaseViewModel
{
}
