namespace CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums
{
	public enum TipoDato
	{
		Indefinito		= 0,
		Barcode			= 1,
		Ubicazione		= 2,
		Udm				= 3,
		// Le fasi del trasferimento: in attesa dell'ubicazione di deposito e in attesa della Udm da prelevare.
		positionIn		= Ubicazione,
		positionOut		= Barcode,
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
