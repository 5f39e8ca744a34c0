/*
 * Loads the operator's list of movements from the web service using the same proxy pattern as the
 * insert call. The request combines company, warehouse and operator values from Classi.Globale
 * with the operator's CrDk warehouse, sector and location. A transport failure or a
 * service-flagged error returns false and leaves the message in RispostaWs. Success replaces
 * Movimenti.
 */
using Newtonsoft.Json;
using SyroTo.Model;
using System.Collections.Generic;
using System.Threading.Tasks;
using Classi = SyroTo.Classi;

internal class MovementsService
{
	private string wsUrl = "ws_odl_carico_scarico.asmx/OdlCaricoScaricoRigenerazioneLista";
	private string _RispostaWs = "";
	/// <summary>
	/// Starts as an empty list, so Movimenti can be read before any load, and a failed load keeps
	/// the last list.
	/// </summary>
	private List<MovementItem> _Movimenti = new List<MovementItem>();

	public string RispostaWs => _RispostaWs;
	public List<MovementItem> Movimenti => _Movimenti;

	internal async Task<bool> LoadMovements()
	{
		var request = new ProxyRequest
		{
			Token = Classi.Globale.ProxyKey,
			Request = JsonConvert.SerializeObject(new MovementsRequest
			{
				Societa = Classi.Globale.Societa,
				Magazzino = Classi.Globale.MagazzinoCodice,
				Operatore = Classi.Globale.Operatore,
				OperatoreCrDkMagazzino = Classi.Globale.OperatoreCrDkMagazzino,
				OperatoreCrDkSettore = Classi.Globale.OperatoreCrDkSettore,
				OperatoreCrDkUbicazione = Classi.Globale.OperatoreCrDkUbicazione
			})
		};

		var respJson = await ServiceClient.PostAsync<MovementsResponse>(wsUrl, request);
		if (!respJson.Esito)
		{
			_RispostaWs = respJson.Errore;
			return false;
		}

		// Checked only once Esito is true, since Response is used only after that.
		if (respJson.Response.Errore)
		{
			_RispostaWs = respJson.Response.ErroreDescrizione + "\r\nComando:\r\n" + respJson.Response.ErroreComando;
			return false;
		}

		// Swaps in the returned list reference rather than merging it into the old one.
		_Movimenti = respJson.Response.Dati;
		return true;
	}

	private struct MovementsRequest
	{
		public short Societa { get; set; }
		public string Magazzino { get; set; }
		public string Operatore { get; set; }
		public string OperatoreCrDkMagazzino { get; set; }
		public string OperatoreCrDkSettore { get; set; }
		public string OperatoreCrDkUbicazione { get; set; }
	}

	private struct MovementsResponse
	{
		public List<MovementItem> Dati { get; set; }
		public bool Errore { get; set; }
		public string ErroreDescrizione { get; set; }
		public string ErroreComando { get; set; }
	}

	/// <summary>
	/// Public so callers can read Movimenti entries. Its properties are filled from the JSON by
	/// name.
	/// </summary>
	public struct MovementItem
	{
		public short Anno { get; set; }
		public string Gruppo { get; set; }
		public int Numero { get; set; }
		public string ElementoTipo { get; set; }
		public short ElementoAnno { get; set; }
		public string ElementoFiliale { get; set; }
		public int ElementoNumero { get; set; }
		public short ElementoProgressivo { get; set; }
		public string ProvenienzaMagazzino { get; set; }
		public string ProvenienzaSettore { get; set; }
		public string ProvenienzaUbicazione { get; set; }
	}
}
