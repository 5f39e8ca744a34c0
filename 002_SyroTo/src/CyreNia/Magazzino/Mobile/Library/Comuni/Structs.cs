/*
 * Declares plain value structs inside a container class: Anno/Filiale/Numero keys with and without
 * NumeroRiga, a coded value with its label and output settings, and simple code-description
 * records. Being structs, they copy on assignment, so setting a field on a copy leaves the
 * original unchanged.
 */
using System;

namespace CyreNia.Magazzino.Mobile.Library.Comuni
{
	public class Structs
	{
		public struct AnnoFilialeNumeroNumeroRiga
		{
			public short Anno;
			public string Filiale;
			public Int32 Numero;
			public short NumeroRiga;

			/// <summary>
			/// Extra payload carried with the key; IsUguale ignores it.
			/// </summary>
			public Object Valore;

			public AnnoFilialeNumeroNumeroRiga(short Anno, string Filiale, Int32 Numero, short NumeroRiga)
			{
				this.Anno			= Anno;
				this.Filiale		= Filiale;
				this.Numero			= Numero;
				this.NumeroRiga		= NumeroRiga;
				// Starts as a fresh placeholder object, so Valore is non-null here, unlike in a
				// default-constructed instance, where it is null.
				this.Valore			= new Object();
			}

			/// <summary>
			/// Compares only the four key fields and returns false at the first mismatch; Filiale
			/// uses string value equality, so equal text matches even in distinct instances.
			/// </summary>
			public Boolean IsUguale(AnnoFilialeNumeroNumeroRiga Struttura)
			{

				if (Anno != Struttura.Anno)
					return false;

				if (Filiale != Struttura.Filiale)
					return false;

				if (Numero != Struttura.Numero)
					return false;

				if (NumeroRiga != Struttura.NumeroRiga)
					return false;

				return true;
			}

		}





		public struct AnnoFilialeNumero
		{
			public short	Anno;
			public string	Filiale;
			public Int32	Numero;
			public Object	Valore;

			public AnnoFilialeNumero(short ValoreAnno, string ValoreFiliale, Int32 ValoreNumero, Object ValoreValore)
			{
				this.Anno		= ValoreAnno;
				this.Filiale	= ValoreFiliale;
				this.Numero		= ValoreNumero;
				this.Valore		= ValoreValore;
			}

			/// <summary>
			/// Leaves Valore null; use the four-argument overload to set it.
			/// </summary>
			public AnnoFilialeNumero(short ValoreAnno, string ValoreFiliale, Int32 ValoreNumero)
			{
				this.Anno = ValoreAnno;
				this.Filiale = ValoreFiliale;
				this.Numero = ValoreNumero;
				this.Valore = null;
			}

		}




		public struct DeterminatoValore
		{
			public Int32	Codice;
			public string	Descrizione;

			public string	TipoEtichetta;
			public Int32	Report;
			public Enums.StampanteTipoEnum StampanteTipo;
			public string	Stampante;
			public Boolean  Diretta;
			public Byte     Copie;
		}



		public struct Cliente
		{
			public Int32	Codice;
			public string	RagioneSociale;
		}


		public struct CodiceDescrizione
		{
			public string Codice;
			public string Descrizione;
		}

		public struct Attivita
		{
			public string Operatore;
			public string Tipo;
			/// <summary>
			/// Enums.StringToTipologiaAttivita can fill this from text, mapping anything but
			/// ORDINEDILAVORO to NonDefinito.
			/// </summary>
			public Enums.TipologiaAttivita Tipologia;
			public DateTime DataOraInizio;
			public DateTime DataOraFine;
			public Int16 Anno;
			public string Filiale;
			public Int32 Numero;
		}

	}
}
