namespace CyreNia.Magazzino.Mobile.Library.Magazzino.Structs
{
	public struct ReportStampante
	{
	}

	public struct AttivitaEntrata
	{
	}

	public struct RigaOrdine
	{
	}

	public struct EntrataDaBarcodeElemento
	{
	}
}
