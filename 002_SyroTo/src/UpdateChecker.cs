/*
 * Checks a web service for a newer Android package and downloads it to a local file.
 * CheckForUpdate must run first: it stores the DaAggiornare flag, the server path and the file
 * name, and DownloadUpdate sends those back to fetch the package. Each request is JSON wrapped in
 * a ProxyRequest with the proxy token. Both methods return false on failure and leave the message
 * in RispostaWs.
 */
using System.Diagnostics;

internal class UpdateChecker
{
	private struct UpdateRequest
	{
		public short Societa { readonly get; set; }
		public bool Android { readonly get; set; }
		public bool Windows { readonly get; set; }
		public string HashCode { readonly get; set; }
	}

	private struct DownloadRequest
	{
		public short Societa { readonly get; set; }
		public string Path { readonly get; set; }
		public string NomeFile { readonly get; set; }
	}

	private struct UpdateStatus
	{
		public bool DaAggiornare { readonly get; set; }
		public string Path { readonly get; set; }
		public string NomeFile { readonly get; set; }
		public bool Errore { readonly get; set; }
		public string ErroreDescrizione { readonly get; set; }
		public string ErroreComando { readonly get; set; }
	}

	private struct PackageResponse
	{
		public byte[] Pacchetto { readonly get; set; }
		public bool Errore { readonly get; set; }
		public string ErroreDescrizione { readonly get; set; }
		public string ErroreComando { readonly get; set; }
	}

	private string checkUrl = "/_Worker_/ws/ws_ver_exe_sql";
	private string downloadUrl = "/_Worker_/ws/ws_dow_exefle_v2";

	private string wsResponse = "";
	/// <summary>
	/// Returns true only when the call itself succeeded. Whether an update exists is reported
	/// separately through DaAggiornare.
	/// </summary>
	internal async Task<bool> CheckForUpdate()
	{
		UpdateRequest request = new UpdateRequest();
		request.Societa = SyroTo.Classi.Globale.Societa;
		request.HashCode = SyroTo.Classi.Globale.HashCode;
		request.Android = true;
		request.Windows = false;
		request.Android = true;

		ProxyRequest proxyRequest = new ProxyRequest();
		proxyRequest.Token = SyroTo.Classi.Globale.ProxyKey;
		proxyRequest.Request = Newtonsoft.Json.JsonConvert.SerializeObject(request);

		var result = await ServiceClient.PostAsync<UpdateStatus>(checkUrl, proxyRequest);
		if (result.Esito == false) { wsResponse = result.Errore; return false; }
		if (result.Response.Errore == true) { wsResponse = result.Response.ErroreDescrizione + " - Comando " + result.Response.ErroreComando; return false; }

		// These fields are set only after a successful check. Until then DownloadUpdate sends
		// empty path and file name strings.
		toUpdate = result.Response.DaAggiornare;
		updatePath = result.Response.Path;
		updateFileName = result.Response.NomeFile;

		return true;
	}
	public string RispostaWs
	{
		get { return wsResponse; }
	}

	private bool toUpdate = false;
	public bool DaAggiornare
	{
		get { return toUpdate; }
	}

	private string updatePath = "";
	private string updateFileName = "";

	/// <summary>
	/// Posts directly through the shared HttpClient instead of ServiceClient, so the package body
	/// can be streamed to disk rather than deserialized.
	/// </summary>
	internal async Task<bool> DownloadUpdate(CancellationToken cancellationToken = default)
	{
		string fileName = "AggiornamentoMag.apk";

		DownloadRequest downloadRequest = new DownloadRequest();
		downloadRequest.Societa = SyroTo.Classi.Globale.Societa;
		downloadRequest.Path = updatePath;
		downloadRequest.NomeFile = updateFileName;

		ProxyRequest proxyRequest = new ProxyRequest();
		proxyRequest.Token = SyroTo.Classi.Globale.ProxyKey;
		proxyRequest.Request = Newtonsoft.Json.JsonConvert.SerializeObject(downloadRequest);

		var httpRequest = new HttpRequestMessage(HttpMethod.Post, SyroTo.Classi.Globale.Url.TrimEnd('/') + downloadUrl);
		httpRequest.Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(proxyRequest), System.Text.Encoding.UTF8, "application/json");

		// ResponseHeadersRead returns as soon as the headers arrive, so the body is read chunk by
		// chunk in the loop below.
		using var response = await SyroTo.Classi.Globale.HttpClient.SendAsync(httpRequest, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
		if (!response.IsSuccessStatusCode) { wsResponse = ((int)response.StatusCode).ToString() + " " + response.ReasonPhrase; return false; }

		// This is null when the server sends no Content-Length, and the loop then reports -1
		// instead of a percentage.
		long? contentLength = response.Content.Headers.ContentLength;

		await using var stream = await response.Content.ReadAsStreamAsync(cancellationToken);
		// FileMode.Create overwrites any earlier package with the same name. The same size value
		// is used for both the file buffer and the copy buffer.
		await using (var fileStream = new FileStream(SyroTo.Classi.FileRW.PathToFile(StringTable.Lookup(59634) + fileName), FileMode.Create, FileAccess.Write, FileShare.None, StateCodes.ToIndex(428), true))
		{
			var buffer = new byte[StateCodes.ToIndex(428)];
			long totalRead = 0;
			int read;
			var stopwatch = Stopwatch.StartNew();

			while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken)) > 0)
			{
				await fileStream.WriteAsync(buffer, 0, read, cancellationToken);
				totalRead += read;

				if (contentLength.HasValue)
				{
					// Worked example: after 2048 of 8192 bytes have been read, progress is 2048 /
					// 8192 * 100 = 25.
					double progress = (double)totalRead / contentLength.Value * 100;
					ProgressReporter(progress);
				}
				else
					ProgressReporter(-1);
			}

			stopwatch.Stop();
			// A response with an empty body returns false, but the file has already been created
			// or truncated.
			return totalRead != 0;
		}
	}

	public delegate void ProgressHandler(double progress);
	/// <summary>
	/// This must be assigned before DownloadUpdate runs, because it is invoked on every chunk
	/// without a null check.
	/// </summary>
	public ProgressHandler ProgressReporter;
}
