/*
 * Creates a record through the web service and reports how the call went. InsertAsync fills an
 * InsertRequest from its arguments plus company, warehouse, branch and user values in
 * Classi.Globale, wraps it as JSON in a ProxyRequest with the proxy token, and posts it via
 * ServiceClient.PostAsync. Results come back through state: OdlInserito is set only on success,
 * and RispostaWs only on failure. Neither is reset at the start of a call, so a failed call leaves
 * the previous OdlInserito readable.
 */
using System;
using SyroTo.Model;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Classi = SyroTo.Classi;
using Library = CyreNia.Magazzino.Mobile.Library;

internal class InsertService
{
	/// <summary>
	/// Relative to the service base that ServiceClient.PostAsync uses; the method name after the
	/// slash picks the web method.
	/// </summary>
	private string wsUrl = "ws_odl_carico_scarico.asmx/OdlCaricoScaricoInserisci";
	private string _RispostaWs = "";
	private Library.Comuni.Structs.AnnoFilialeNumero _OdlInserito;
	public string RispostaWs
	{
		get { return _RispostaWs; }
	}
	public Library.Comuni.Structs.AnnoFilialeNumero OdlInserito
	{
		get { return _OdlInserito; }
	}

	internal async Task<bool> InsertAsync(
		string Causale,
		string Descrizione,
		string Riferimento,
		int Cliente,
		string ProvenienzaTipo,
		short ProvenienzaAnno,
		string ProvenienzaFiliale,
		int ProvenienzaNumero
	)
	{

		bool Ritorno = false;
		InsertRequest OBJjsn = new InsertRequest
		{
			Societa = Classi.Globale.Societa,
			Magazzino = Classi.Globale.MagazzinoCodice,
			MagazzinoFiliale = Classi.Globale.MagazzinoFiliale,
			Utente = Classi.Globale.Utente,
			Causale = Causale,
			Descrizione = Descrizione,
			Riferimento = Riferimento,
			Cliente = Cliente,
			ProvenienzaTipo = ProvenienzaTipo,
			ProvenienzaAnno = ProvenienzaAnno,
			ProvenienzaFiliale = ProvenienzaFiliale,
			ProvenienzaNumero = ProvenienzaNumero
		};
		ProxyRequest RqsJsn = new ProxyRequest();
		RqsJsn.Token = Classi.Globale.ProxyKey;
		// The payload goes as a JSON string in Request, next to the token.
		RqsJsn.Request = JsonConvert.SerializeObject(OBJjsn);

		ResponseBody<InsertResponse> respJson = await ServiceClient.PostAsync<InsertResponse>(wsUrl, RqsJsn);
		// Esito false means the post itself gave no usable response, and its Errore text is kept.
		if (!respJson.Esito)
		{
			_RispostaWs = respJson.Errore;
			Ritorno = false;
		}
		else
		{
			// The web method can also flag its own error. The message is built as description,
			// then "Comando:", then the failing command, joined by CRLF.
			if (respJson.Response.Errore)
			{
				_RispostaWs = respJson.Response.ErroreDescrizione + "\r\nComando:\r\n" + respJson.Response.ErroreComando;
				Ritorno = false;
			}
			else
			{
				_OdlInserito = respJson.Response.Dati;
				Ritorno = true;
			}
		}

		return Ritorno;
	}

	/// <summary>
	/// Newtonsoft uses these property names as JSON keys, so renaming one changes what the service
	/// receives.
	/// </summary>
	private struct InsertRequest
	{
		public short Societa { get; set; }
		public string Magazzino { get; set; }
		public string MagazzinoFiliale { get; set; }
		public string Utente { get; set; }
		public string Causale { get; set; }
		public string Descrizione { get; set; }
		public string Riferimento { get; set; }
		public int Cliente { get; set; }
		public string ProvenienzaTipo { get; set; }
		public short ProvenienzaAnno { get; set; }
		public string ProvenienzaFiliale { get; set; }
		public int ProvenienzaNumero { get; set; }
	}

	/// <summary>
	/// Deserialized by property name from the Response payload that ServiceClient returns.
	/// </summary>
	private struct InsertResponse
	{
		public Library.Comuni.Structs.AnnoFilialeNumero Dati { get; set; }
		public bool Errore { get; set; }
		public string ErroreDescrizione { get; set; }
		public string ErroreComando { get; set; }
	}

}
