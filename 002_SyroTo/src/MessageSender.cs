/// <summary>
/// Sends a text message to a web service by wrapping the company, user and text as JSON inside a
/// ProxyRequest that carries the proxy token, then posting it through ServiceClient. Whether the
/// send succeeded is the return value, and any failure text is kept in RispostaWs.
/// </summary>
internal class MessageSender
{
	private struct MessageRequest
	{
		public short Societa { readonly get; set; }
		public string Utente { readonly get; set; }
		public string Testo { readonly get; set; }
	}

	private struct MessageResponse
	{
		public bool Errore { readonly get; set; }
		public string ErroreDescrizione { readonly get; set; }
		public string ErroreComando { readonly get; set; }
	}

	public string RispostaWs
	{
		get { return wsResponse; }
	}

	private string logUrl = "/_Worker_/ws/ws_flexlog";
	private string wsResponse = "";

	internal async Task<bool> SendMessage(string text)
	{
		MessageRequest request = new MessageRequest { Societa = SyroTo.Classi.Globale.Societa, Utente = SyroTo.Classi.Globale.Utente, Testo = text };

		ProxyRequest proxyRequest = new ProxyRequest();
		proxyRequest.Token = SyroTo.Classi.Globale.ProxyKey;
		proxyRequest.Request = Newtonsoft.Json.JsonConvert.SerializeObject(request);

		var result = await ServiceClient.PostAsync<MessageResponse>(logUrl, proxyRequest);
		// Both a transport failure and an error reported by the service return false. On success
		// wsResponse is left as it was, so it may still hold an earlier failure.
		if (result.Esito == false) { wsResponse = result.Errore; return false; }
		if (result.Response.Errore == true) { wsResponse = result.Response.ErroreDescrizione + " - Comando " + result.Response.ErroreComando; return false; }

		return true;
	}
}
