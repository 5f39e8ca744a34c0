namespace SyroTo.ViewModel.Spedizioni.ListeCaricoScarico;

/// <summary>
/// Spedizioni del viaggio scelto. I percorsi che le pagine legano sono nascosti (StringTable o
/// segnaposto), quindi qui non c'è ancora nulla.
/// </summary>
public partial class ViaggiPerCaricoScaricoDettaglioViewModel : BaseViewModel
{
}
