namespace CyreNia.Magazzino.Mobile.Library.Spedizioni.Structs
{
	public struct Parametri
	{
	}

	public struct ListeCaricoScaricoRitiro
	{
		public string	Campo1A { get; set; }
		public string	Campo1B { get; set; }
		public string	Campo1C { get; set; }
		public string	Campo2A { get; set; }
		public string	Campo2B { get; set; }
		public string	Campo2C { get; set; }
		public string	DesAnagrCorr { get; set; }
		public string	RagSocMitt { get; set; }
		public string	RagSocDest { get; set; }
		public string	Campo6 { get; set; }
		public string	Campo7 { get; set; }
		public decimal	Peso { get; set; }
		public string	Campo9 { get; set; }
		public string	IdSydalorUM { get; set; }
	}
}
