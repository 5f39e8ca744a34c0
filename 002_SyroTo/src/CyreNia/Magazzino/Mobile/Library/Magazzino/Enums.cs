namespace CyreNia.Magazzino.Mobile.Library.Magazzino.Enums
{
	public enum TrasferimentiSelezione
	{
	}

	public enum Azioni
	{
	}

	public enum TipoAmbito
	{
		Nessuno			= 0,
	}
}
