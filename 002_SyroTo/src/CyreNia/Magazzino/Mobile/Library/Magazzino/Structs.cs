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

	/// <summary>
	/// Riga dell'entrata da barcode: barcode letto, articolo riconosciuto, quantità e contenitore.
	/// </summary>
	public struct EntrataDaBarcodeElemento
	{
		public string	Barcode { get; set; }
		public string	Articolo { get; set; }
		public string	Descrizione { get; set; }
		public string	Lotto { get; set; }
		public decimal	Quantita { get; set; }
		public string	Contenitore { get; set; }
	}
}
