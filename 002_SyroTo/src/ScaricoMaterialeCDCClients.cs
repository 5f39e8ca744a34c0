/*
 * Three clients for the work-order material-unload web service, each following the same path. It
 * builds a request struct from its arguments and the company, warehouse and user values in
 * Globale, serializes it to JSON, wraps it with the proxy token in a ProxyRequest, and posts it
 * through ServiceClient.PostAsync. The reply is checked twice: first whether the call itself
 * succeeded, then whether the service flagged an error. On failure the error text is stored and
 * false is returned. On success the lookup and line clients store the returned data, which callers
 * read through properties after awaiting.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroTo.Classi;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;
using ModelElementoScaricoMaterialeCdc = SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci.EseguiEntrataNonDefinitaViewModel.Elemento;

/// <summary>
/// Posts the elements received for a work order; returns true only when both the transport and the
/// service report no error.
/// </summary>
internal class ReceiptWsClient
{
	/// <summary>
	/// Relative path handed to ServiceClient.PostAsync; each client uses its own endpoint.
	/// </summary>
	private string _urlRemota = "wm/scaricomateriale/verificaentratamerci";
	private string _risposta = "";

	/// <summary>
	/// Written only on the failure paths and never cleared, so it is meaningful only right after a
	/// false return.
	/// </summary>
	public string RispostaWs => _risposta;

	internal async Task<bool> SaveReceiptAsync(
		  short anno,
		  string filiale,
		  int odlNumero,
		  int odlDatiCodice,
		  List<ModelElementoScaricoMaterialeCdc> elementi)
	{
		// Create request
		var elementiRequest = new List<ReceiptItem>();

		// Copies each view-model element into a ReceiptItem; an empty list sends an empty Elementi
		// array.
		foreach (var el in elementi)
		{
			ReceiptItem elementoRequest = new ReceiptItem
			{
				Barcode = el.Barcode,
				BarcodeTotali = el.BarcodeTotali,
				Bar = el.Bar,
				Ele = el.Ele
			};
			elementiRequest.Add(elementoRequest);
		}

		var requestData = new ReceiptRequest
		{
			Societa = Globale.Societa,
			Magazzino = Globale.MagazzinoCodice,
			Utente = Globale.Utente,
			OdlAnno = anno,
			OdlFiliale = filiale,
			OdlNumero = odlNumero,
			OdlDatiCodice = odlDatiCodice,
			Elementi = elementiRequest
		};

		// The payload travels as a JSON string inside ProxyRequest, so the posted body carries
		// JSON nested in JSON.
		var request = new ProxyRequest
		{
			Token = Globale.ProxyKey,
			Request = JsonConvert.SerializeObject(requestData)
		};

		// Call web service
		var esiti = await ServiceClient.PostAsync<ReceiptResponse>(_urlRemota, request);

		// Transport-level failure: the call did not produce a usable reply, so ServiceClient's own
		// error text is kept.
		if (!esiti.Esito)
		{
			_risposta = esiti.Errore;
			return false;
		}

		// The service replied but flagged an error; description and command are joined, e.g.
		// "desc" and "cmd" become "desc - cmd".
		if (esiti.Response.Errore)
		{
			_risposta = esiti.Response.ErroreDescrizione + " - " + esiti.Response.ErroreComando;
			return false;
		}

		return true;
	}

	/// <summary>
	/// Newtonsoft uses these property names as JSON keys, so renaming one changes what the service
	/// receives.
	/// </summary>
	private struct ReceiptRequest
	{
		public short Societa { get; set; }
		public string Magazzino { get; set; }
		public string Utente { get; set; }
		public short OdlAnno { get; set; }
		public string OdlFiliale { get; set; }
		public int OdlNumero { get; set; }
		public int OdlDatiCodice { get; set; }
		public List<ReceiptItem> Elementi { get; set; }
	}

	private struct ReceiptResponse
	{
		public bool Errore { get; set; }
		public string ErroreDescrizione { get; set; }
		public string ErroreComando { get; set; }
	}

	public struct ReceiptItem
	{
		public Elemento Ele { get; set; }
		public List<string> Barcode { get; set; }
		public List<Barcode> Bar { get; set; }
		public int BarcodeTotali { get; set; }
	}
}

/// <summary>
/// Fetches the expected barcodes and the unit-of-measure type for a work order.
/// </summary>
internal class BarcodeLookupClient
{
	private string _urlRemota = "wm/scaricomateriale/aggiungiscaricomateriale";
	private string _risposta = "";
	/// <summary>
	/// Stays null until the first successful call.
	/// </summary>
	private Dictionary<string, BarcodePrevisto> _barcodes;
	private string _tipoUdm = "";

	public string RispostaWs => _risposta;
	public string TipoUdm => _tipoUdm;
	public Dictionary<string, BarcodePrevisto> Barcodes => _barcodes;

	internal async Task<bool> LoadBarcodesAsync(
		  short anno,
		  string filiale,
		  int odlNumero)
	{
		// Create request
		var requestData = new BarcodeLookupRequest
		{
			Societa = Globale.Societa,
			Magazzino = Globale.MagazzinoCodice,
			OdlAnno = anno,
			OdlFiliale = filiale,
			OdlNumero = odlNumero
		};

		var request = new ProxyRequest
		{
			Token = Globale.ProxyKey,
			Request = JsonConvert.SerializeObject(requestData)
		};

		// Call web service
		var esiti = await ServiceClient.PostAsync<BarcodeLookupResponse>(_urlRemota, request);

		if (!esiti.Esito)
		{
			_risposta = esiti.Errore;
			return false;
		}

		if (esiti.Response.Errore)
		{
			_risposta = esiti.Response.ErroreDescrizione + " - " + esiti.Response.ErroreComando;
			return false;
		}

		// Both values are replaced only after both checks pass; a failed call leaves the earlier
		// values in place.
		_tipoUdm = esiti.Response.TipoUdm;
		_barcodes = esiti.Response.Dati;

		return true;
	}

	private struct BarcodeLookupRequest
	{
		public short Societa { get; set; }
		public string Magazzino { get; set; }
		public short OdlAnno { get; set; }
		public string OdlFiliale { get; set; }
		public int OdlNumero { get; set; }
	}

	private struct BarcodeLookupResponse
	{
		public string TipoUdm { get; set; }
		public Dictionary<string, BarcodePrevisto> Dati { get; set; }
		public bool Errore { get; set; }
		public string ErroreDescrizione { get; set; }
		public string ErroreComando { get; set; }
	}
}

/// <summary>
/// Asks the service to add a line to a work order and keeps the line number it returns.
/// </summary>
internal class CreateLineClient
{
	private string _urlRemota = "wm/scaricomateriale/addnumerorigascaricomateriale";
	private struct CreateLineRequest
	{
		public short Societa { get; set; }
		public short Anno { get; set; }
		public string Filiale { get; set; }
		public int Numero { get; set; }
		public short NumeroRiga { get; set; }
		public Elemento Destinazione { get; set; }
	}
	private string _risposta = "";
	/// <summary>
	/// Zero until a call succeeds.
	/// </summary>
	private short _nuovoNumeroRiga;

	// Getters
	public string RispostaWs => _risposta;

	public short NuovoNumeroRiga => _nuovoNumeroRiga;

	internal async Task<bool> CreateLineAsync(
		  short anno,
		  string filiale,
		  int numero,
		  short numeroRiga,
		  Elemento destinazione)
	{
		// Create request
		var requestData = new CreateLineRequest
		{
			Societa = Globale.Societa,
			Anno = anno,
			Filiale = filiale,
			Numero = numero,
			NumeroRiga = numeroRiga,
			Destinazione = destinazione
		};

		var request = new ProxyRequest
		{
			Token = Globale.ProxyKey,
			Request = JsonConvert.SerializeObject(requestData)
		};

		// Call web service
		var esiti = await ServiceClient.PostAsync<CreateLineResponse>(_urlRemota, request);

		if (!esiti.Esito)
		{
			_risposta = esiti.Errore;
			return false;
		}

		if (esiti.Response.Errore)
		{
			_risposta = esiti.Response.ErroreDescrizione + " - " + esiti.Response.ErroreComando;
			return false;
		}

		// The service returns the new line number in Dati.
		_nuovoNumeroRiga = esiti.Response.Dati;

		return true;
	}

	private struct CreateLineResponse
	{
		public short Dati { get; set; }
		public bool Errore { get; set; }
		public string ErroreDescrizione { get; set; }
		public string ErroreComando { get; set; }
	}
}
