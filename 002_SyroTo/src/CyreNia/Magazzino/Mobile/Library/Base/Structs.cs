using System;
using System.Collections.Generic;

namespace CyreNia.Magazzino.Mobile.Library.Base.Structs
{
	public struct Report
	{
		public Int32	Codice;
		public string	PersonalizzatoNome;
		public Int32	PersonalizzatoSocieta;
	}

	public struct Settore
	{
		public string	Codice;
		public string	Descrizione;
		public string	Servizio;
	}

	public struct TipoCodiceDescrizione
	{
		public string	Tipo;
		public string	Codice;
		public string	Descrizione;
	}

	/// <summary>
	/// Traduzioni dell'interfaccia: chiave del testo e testo nella lingua richiesta.
	/// </summary>
	public class TraduzioniApp : Dictionary<string, string>
	{
	}
}
