/*
 * Loads a container's details by code from the web service. The company and code are serialized
 * into a token-carrying ProxyRequest and posted to the container endpoint; failures return false
 * with text in RispostaWs, success stores the container in Caratteristiche.
 */
using System;
using System.Net.Http.Json;
using System.Threading.Tasks;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.Magazzino.Structs;

internal class ContainerFetcher
{
	internal async Task<bool> LoadContainerAsync(string Codice)
	{
		// Dati di input
		var Parametri = new ContainerRequest
		{
			Societa = SyroTo.Classi.Globale.Societa,
			Codice = Codice,
		};

		// Chiamata WS
		ProxyRequest DatiWs = new ProxyRequest()
		{
			Token = SyroTo.Classi.Globale.ProxyKey,
			Request = Newtonsoft.Json.JsonConvert.SerializeObject(Parametri),
		};
		ResponseBody<ContainerResponse> risposta = await ServiceClient.PostAsync<ContainerResponse>(URL_SelezionaTestata, DatiWs);

		//esito chiamata
		if (risposta.Esito == false)
		{
			this.RispostaWs = risposta.Errore;
			return false;
		}

		// Se non sono riuscito a portarmi a casa i dati
		if (risposta.Response.Errore == true)
		{
			// The service reported an error: its description and command are joined across two
			// lines.
			this.RispostaWs = risposta.Response.ErroreDescrizione + Environment.NewLine + risposta.Response.ErroreComando;
			return false;
		}

		//mi porto a casa dei dati
		this.Caratteristiche = risposta.Response.Dati;

		//ritorno
		return true;
	}

	private string URL_SelezionaTestata = "Contenitori/Carica";

	/// <summary>
	/// Written only on failure, never cleared, so it may show an earlier call's error.
	/// </summary>
	public string RispostaWs { get; private set; } = "";
	public Contenitore Caratteristiche { get; private set; }

	private struct ContainerRequest
	{
		public short Societa { get; set; }
		public string Codice { get; set; }
	}

	private struct ContainerResponse
	{
		public Contenitore Dati { get; set; }
		public bool Errore { get; set; }
		public string ErroreDescrizione { get; set; }
		public string ErroreComando { get; set; }
	}
}
