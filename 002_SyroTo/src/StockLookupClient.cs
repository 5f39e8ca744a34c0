/*
 * Sends a barcode lookup to a remote tracking service and keeps the outcome for the caller.
 * ExecuteLookupAsync packs its arguments and the global company code into a LookupRequest. It
 * serializes that request to JSON inside a ProxyRequest that carries the proxy token, then posts
 * it through ServiceClient. A true result means Dati holds the decoded BarcodeInfo, while false
 * means RispostaWs holds an error text from either the transport or the service's own error
 * fields. Neither property is cleared before a call, so one of them can still hold a value from an
 * earlier call.
 */
using Newtonsoft.Json;
using SyroTo.Classi;
using SyroTo.Classi.Structs;
using SyroTo.Model;
using CyreNia.Magazzino.Mobile.Library.Magazzino.Enums;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

internal class StockLookupClient
{
	/// <summary>
	/// Relative service path passed to ServiceClient.PostAsync; being static, it is shared by every
	/// instance.
	/// </summary>
	static string url = "Magazzino/Movimenti/Service1.svc/Traccia";

	/// <summary>
	/// Starts empty and is assigned only on a failed lookup.
	/// </summary>
	private string _rispostaWs = "";
	public string RispostaWs { get { return _rispostaWs; } }

	/// <summary>
	/// Stays at its default struct value until a successful lookup assigns the service's Dati.
	/// </summary>
	private BarcodeInfo _dati;
	public BarcodeInfo Dati { get { return _dati; } }

	/// <summary>
	/// Request payload, serialized with Newtonsoft as the JSON string in ProxyRequest.Request.
	/// </summary>
	public struct LookupRequest
	{
		public short Societa { get; set; }

		public int Cliente { get; set; }

		public string Articolo { get; set; }

		public char[] Barcode { get; set; }

		public TipoAmbito Ambito { get; set; }

		public TipoDato TipoDato { get; set; }

		public string Magazzino { get; set; }

		public bool MagazzinoUbicazioniAlias { get; set; }

		public Dictionary<Tuple<int, string>, SyroTo.Model.Magazzino.DecoderArticoli> ArticoliBarcodePossibili { get; set; }
	}

	internal async Task<bool> ExecuteLookupAsync(
		int cliente,
		string articolo,
		char[] barcode,
		string magazzino,
		bool magazzinoUbicazioniAlias,
		TipoAmbito ambito = TipoAmbito.Nessuno,
		TipoDato tipoDato = TipoDato.Indefinito,
		Dictionary<Tuple<int, string>, SyroTo.Model.Magazzino.DecoderArticoli>? articoliBarcodePossibili = null)
	{
		// A null map is replaced by an empty one, so the request always carries a dictionary
		// rather than null.
		if (articoliBarcodePossibili == null)
		{
			articoliBarcodePossibili = new Dictionary<Tuple<int, string>, SyroTo.Model.Magazzino.DecoderArticoli>();
		}
		// Societa is not a parameter; it is read from Globale on each call.
		var inputStruct = new LookupRequest
		{
			Societa = SyroTo.Classi.Globale.Societa,
			Cliente = cliente,
			Articolo = articolo,
			Barcode = barcode,
			Ambito = ambito,
			TipoDato = tipoDato,
			Magazzino = magazzino,
			MagazzinoUbicazioniAlias = magazzinoUbicazioniAlias,
			ArticoliBarcodePossibili = articoliBarcodePossibili
		};
		var wrapper = new ProxyRequest();
		wrapper.Token = Globale.ProxyKey;
		wrapper.Request = JsonConvert.SerializeObject(inputStruct);
		// Esito reports whether the call itself went through; Response is read only when it is
		// true.
		var wsTracciaResponse = await ServiceClient.PostAsync<LookupResult>(url, wrapper);
		if (wsTracciaResponse.Esito)
		{
			if (wsTracciaResponse.Response.Errore)
			{
				// Joins the two service error fields with ".\n\r", e.g. description "A" and
				// command "B" give "A.\n\rB".
				_rispostaWs = wsTracciaResponse.Response.ErroreDescrizione + ".\n\r" + wsTracciaResponse.Response.ErroreComando;
				return false;
			}
			else
			{
				// Success leaves _rispostaWs untouched, so it may still hold an earlier error.
				_dati = wsTracciaResponse.Response.Dati;
				return true;
			}
		}
		else
		{
			// Transport-level failure: the message comes from the wrapper, not from LookupResult.
			_rispostaWs = wsTracciaResponse.Errore;
			return false;
		}
	}

	/// <summary>
	/// Decoded barcode content that the service returns inside LookupResult and that is exposed
	/// through Dati.
	/// </summary>
	public struct BarcodeInfo
	{
		public List<UccEan128Campi> UccEan128CampiRiconosciuti { get; set; }

		public TipiBarCode Tipo { get; set; }

		public string CodicePulito { get; set; }

		public int Partita { get; set; }

		public short DocumentoAnno { get; set; }

		public string DocumentoFiliale { get; set; }

		public int DocumentoNumero { get; set; }

		public int DocumentoNumeroRiga { get; set; }

		public CyreNia.Magazzino.Mobile.Library.Comuni.Structs.AnnoFilialeNumero Documento { get; set; }

		public CyreNia.Magazzino.Mobile.Library.Comuni.Structs.AnnoFilialeNumeroNumeroRiga DocumentoRiga { get; set; }

		public short SegnacolloAnno { get; set; }

		public string SegnacolloFiliale { get; set; }

		public int SegnacolloNumero { get; set; }

		public string Attivita { get; set; }

		public string Magazzino { get; set; }

		public string Settore { get; set; }

		public string Ubicazione { get; set; }

		public bool UbicazioneRichiestaCoordinata { get; set; }

		public List<UbicazioneRichiestaCoordinate> UbicazioneRichiestaCoordinataValoriAmmessi { get; set; }

		public string UbicazioneRichiestaCoordinataDescrizione { get; set; }

		public int BarCodeEntrata { get; set; }

		public int ContenitoreInterno { get; set; }

		public List<int> ContenitoriInterni { get; set; }

		public int ContenitoreInternoGenerico { get; set; }

		public string ContenitoreEsterno { get; set; }

		public List<Proprieta> ContenitoreProprieta { get; set; }

		public string Ean { get; set; }

		public string EanVariante { get; set; }

		public string Sscc { get; set; }

		public string StockExtra { get; set; }

		public int Cliente { get; set; }

		public List<SyroTo.Model.Magazzino.DecoderArticoli> Articoli { get; set; }

		public int TipoArticolo { get; set; }

		public string Lotto { get; set; }

		public List<string> Matricole { get; set; }

		public decimal PesoLordo { get; set; }

		public decimal PesoNetto { get; set; }

		public decimal Volume { get; set; }

		public decimal Quantita { get; set; }

		public DateTime DataProduzione { get; set; }

		public DateTime DataScadenza { get; set; }

		public string Attrezzatura { get; set; }

		public string Stampante { get; set; }

		public Azioni Azione { get; set; }

		public string OrigineArticolo { get; set; }

		public SyroTo.Classi.Structs.Ubicazione UbicazioneStruct { get; set; }
	}

	/// <summary>
	/// Service-level reply: when Errore is true, only ErroreDescrizione and ErroreComando are used
	/// and Dati is ignored.
	/// </summary>
	public struct LookupResult
	{
		public BarcodeInfo Dati { get; set; }

		public bool Errore { get; set; }

		public string ErroreDescrizione { get; set; }

		public string ErroreComando { get; set; }
	}
}
