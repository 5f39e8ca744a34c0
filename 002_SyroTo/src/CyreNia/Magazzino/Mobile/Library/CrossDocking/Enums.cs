namespace CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums
{
	public enum TipoDato
	{
		Indefinito		= 0,
		Barcode			= 1,
		Ubicazione		= 2,
		Udm				= 3,
		positionIn		= 4,
		positionOut		= 5,
	}

	public enum TipiBarCode
	{
		Sconosciuto		= 0,
		Udm				= 1,
		Ubicazione		= 2,
	}

	public enum DeterminaAncheDaValore
	{
	}

	public enum TipoElemento
	{
		Viaggio			= 0,
	}
}
