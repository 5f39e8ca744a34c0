namespace CyreNia.Magazzino.Mobile.Library.Spedizioni.Structs
{
	public struct Parametri
	{
	}
}
