/*
 * Asks the web service for a pallet-position count for the document identified by year, branch and
 * number, with the company added. The request is serialized into a token-carrying ProxyRequest; a
 * false return leaves the message in RispostaWs, a true one stores the count in PostiPallet.
 */
using System;
using System.Net.Http.Json;
using System.Threading.Tasks;
using SyroTo.Model;

internal class PalletPositionsLoader
{
	internal async Task<bool> LoadPalletPositionsAsync(short Anno, string Filiale, int Numero)
	{
		// Dati di input
		var Parametri = new PalletRequest
		{
			Societa = SyroTo.Classi.Globale.Societa,
			Anno = Anno,
			Filiale = Filiale,
			Numero = Numero,
		};

		// Chiamata WS
		ProxyRequest DatiWs = new ProxyRequest()
		{
			Token = SyroTo.Classi.Globale.ProxyKey,
			Request = Newtonsoft.Json.JsonConvert.SerializeObject(Parametri),
		};
		ResponseBody<PalletResponse> risposta = await ServiceClient.PostAsync<PalletResponse>(URL_SelezionaTestata, DatiWs);

		//esito chiamata
		if (risposta.Esito == false)
		{
			// The call itself failed, so the service's own payload is not inspected.
			this.RispostaWs = risposta.Errore;
			return false;
		}

		// Se non sono riuscito a portarmi a casa i dati
		if (risposta.Response.Errore == true)
		{
			this.RispostaWs = risposta.Response.ErroreDescrizione + Environment.NewLine + risposta.Response.ErroreComando;
			return false;
		}

		//mi porto a casa dei dati
		this.PostiPallet = risposta.Response.Dati;

		//ritorno
		return true;
	}

	private string URL_SelezionaTestata = "OperazioneInventario/TestCategoriaPallet";

	public string RispostaWs { get; private set; } = "";
	/// <summary>
	/// Stays 0 until a call succeeds, and keeps its last value when a later call fails.
	/// </summary>
	public int PostiPallet { get; private set; } = 0;

	private struct PalletRequest
	{
		public short Societa { get; set; }
		public short Anno { get; set; }
		public string Filiale { get; set; }
		public int Numero { get; set; }
	}

	private struct PalletResponse
	{
		public int Dati { get; set; }
		public bool Errore { get; set; }
		public string ErroreDescrizione { get; set; }
		public string ErroreComando { get; set; }
	}
}
