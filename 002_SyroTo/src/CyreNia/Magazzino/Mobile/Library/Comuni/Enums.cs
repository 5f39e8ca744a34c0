/*
 * Nests three small enums in a container class, with static helpers that turn
 * TipoModificaDataOraViaggio into display text and back, and parse TipologiaAttivita from text.
 * The two TipoModificaDataOraViaggio helpers must share exact spellings, or a round trip falls
 * back to No.
 */
using System;

namespace CyreNia.Magazzino.Mobile.Library.Comuni
{
	public class Enums
	{
		public enum StampanteTipoEnum
		{
			Richiedi				= 0,
			Imposta					= 1,
			Operatore				= 2,
		}

		public enum TipologiaAttivita
		{
			NonDefinito				= 0,
			OrdineDiLavoro			= 1,
		}

		public enum TipoModificaDataOraViaggio
		{
			No						= 0,
			AvanzamentoSingolo		= 1,
			AvanzamentoCompleto		= 2,
		}


		public static string ToString(TipoModificaDataOraViaggio Tipologia)
		{

			switch (Tipologia)
			{
				case TipoModificaDataOraViaggio.No:
					return "No";

				case TipoModificaDataOraViaggio.AvanzamentoSingolo:
					return "Avanzamento Singolo";

				case TipoModificaDataOraViaggio.AvanzamentoCompleto:
					return "Avanzamento Completo";

			}

			// Reached only for values outside the named members, such as a cast integer 5.
			return "";
		}


		public static TipoModificaDataOraViaggio StringToTipoModificaDataOraViaggio(string Tipologia)
		{

			// Matching is exact and case-sensitive, so "avanzamento singolo" or null falls to the
			// default and yields No.
			switch (Tipologia)
			{
				case "No":
					return TipoModificaDataOraViaggio.No;

				case "Avanzamento Singolo":
					return TipoModificaDataOraViaggio.AvanzamentoSingolo;

				case "Avanzamento Completo":
					return TipoModificaDataOraViaggio.AvanzamentoCompleto;

				default:
					return TipoModificaDataOraViaggio.No;
			}

		}


		public static TipologiaAttivita StringToTipologiaAttivita(string Tipologia)
		{
			// Null becomes empty text, so it yields NonDefinito rather than throwing on ToUpper.
			if (Tipologia == null)
				Tipologia = "";

			// Comparison ignores case, so "OrdineDiLavoro" matches, but spaced text like "Ordine
			// Di Lavoro" gives NonDefinito.
			if (Tipologia.ToUpper() == "ORDINEDILAVORO")
				return TipologiaAttivita.OrdineDiLavoro;
			else
				return TipologiaAttivita.NonDefinito;
		}

	}
}
