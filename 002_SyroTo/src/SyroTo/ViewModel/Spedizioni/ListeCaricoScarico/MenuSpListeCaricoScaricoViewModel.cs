namespace SyroTo.ViewModel.Spedizioni.ListeCaricoScarico;

/// <summary>
/// Menu delle liste di carico e scarico: Carico, Scarico, Ritiro e Fine. I percorsi che la pagina
/// lega (titolo, caricamento, comandi) sono nascosti (StringTable), quindi qui non c'è ancora nulla.
/// </summary>
public partial class MenuSpListeCaricoScaricoViewModel : BaseViewModel
{
}
