using System;
using System.Collections.Generic;
using CyreNia.Magazzino.Mobile.Library.CrossDocking.Enums;
using SyroTo.Classi.CrossDocking.Enums;

namespace CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs
{
	public struct Udm
	{
		public short	Anno;
		public string	Gruppo;
		public Int32	Numero;
	}

	public struct UdmCompleto
	{
		public short	Anno;
		public string	Gruppo;
		public Int32	Numero;
		public string	CodiceEsterno;

		public UdmCompleto(short Anno, string Gruppo, Int32 Numero, string CodiceEsterno)
		{
			this.Anno			= Anno;
			this.Gruppo			= Gruppo;
			this.Numero			= Numero;
			this.CodiceEsterno	= CodiceEsterno;
		}
	}

	public class UdmCaratteristiche
	{
	}

	public struct Elemento
	{
		public string	Tipo;
		public short	Anno;
		public string	Filiale;
		public Int32	Numero;
		public short	NumeroRiga;

		public Elemento(string Tipo, short Anno, string Filiale, Int32 Numero, short NumeroRiga)
		{
			this.Tipo		= Tipo;
			this.Anno		= Anno;
			this.Filiale	= Filiale;
			this.Numero		= Numero;
			this.NumeroRiga	= NumeroRiga;
		}

		public Elemento(TipoElemento Tipo, short Anno, string Filiale, Int32 Numero, Int32 NumeroRiga)
			: this(Tipo.ToString(), Anno, Filiale, Numero, (short)NumeroRiga)
		{
		}
	}

	public struct Barcode
	{
		public Int32	Codice;
		public string	Tipo;
		public string	CodiceEsterno;
		public short	UdmAnno;
		public string	Sorgente;
		public Int32	UdmNumero;

		public Barcode(Int32 Codice, string Tipo, string CodiceEsterno, short UdmAnno, string Sorgente, Int32 UdmNumero)
		{
			this.Codice			= Codice;
			this.Tipo			= Tipo;
			this.CodiceEsterno	= CodiceEsterno;
			this.UdmAnno		= UdmAnno;
			this.Sorgente		= Sorgente;
			this.UdmNumero		= UdmNumero;
		}
	}

	public struct NumeroCodice
	{
		public Int32	UdmNumero;
		public string	CodiceEsterno;
	}

	public struct Merce
	{
		public string	Codice;
		public string	ImballoCodice;
		public string	PaletteCodice;
	}

	public struct Riferimenti
	{
		public string	Riferimento;
	}

	public struct BarcodePrevisto
	{
		public Elemento	Elemento;
		public Int32	BarcodeTotali;
	}

	public class GestioneEntrata
	{
		public List<Barcode>	Barcode;
		public List<Merce>		Merci;
		public string			Ubicazione;
		public string			Settore;
		public string			Anomalia;
		public string			Deposito;
		public Int32			QuantitaUdm;

		public GestioneEntrata(OrdineDiLavoroDocumento Documento)
		{
			this.Barcode	= new List<Barcode>();
			this.Merci		= new List<Merce>(Documento?.OdlMerci ?? new List<Merce>());
		}
	}

	public class OrdineDiLavoroDocumento
	{
		public bool				OdlDettagliDefiniti;
		public short			OdlAnno;
		public string			OdlFiliale;
		public Int32			OdlNumero;
		public Int32			OdlNumeroRiga;
		public string			OdlCausaleCodice;
		public string			OdlDescrizione;
		public DateTime			OdlData;
		public Elemento			OdlElemento;
		public List<Merce>		OdlMerci;
		public List<Barcode>	OdlBarcodes;
		public string			Tipo;
		public string			Vettore;
		public string			Autista;
		public string			MotriceTarga;
		public string			RimorchioTarga;
		public Elemento			ProvenienzaElemento;
		public Elemento			Elemento;
		public List<Barcode>	Segnacolli;
		public List<Riferimenti> Riferimenti;
	}

	public struct CaratteristicheTestata
	{
	}

	public struct CaratteristicheOrdineDiLavoroEntrata
	{
	}

	public struct CaratteristicheMovimentoEntrata
	{
	}

	public struct CaratteristicheElemento
	{
		public string	Descrizione;
		public string	Valore;
	}

	public struct CaratteristicheComposizione
	{
	}

	public struct ComposizioneDettaglioTestata
	{
	}

	public struct ComposizioneDettaglioUdms
	{
	}

	public struct ComposizioneDettaglioUdmsCaricate
	{
	}

	public struct ComposizioneDettaglioUdmsSelezionate
	{
	}

	public struct ComposizioneDettaglioComposizioneUdms
	{
	}

	public struct ComposizioneDettaglioElementiCaratteristiche
	{
	}

	public struct ComposizioneDettaglioTrasportoMerce
	{
	}

	public struct UscitaMerceTestata
	{
		public TipoOrdine	TipoOrdine;
		public short		OdlAnno;
		public string		OdlFiliale;
		public Int32		OdlNumero;
		public string		Descrizione;
	}

	public struct UscitaMerceTestataNote
	{
	}

	public struct UscitaMerceTrasporto
	{
	}

	public struct UscitaMerceDettagliUdmCaricati
	{
		public short	Anno;
		public string	Gruppo;
		public Int32	Numero;
	}

	public struct UscitaMerceDettagliSaldo
	{
	}

	public struct UscitaMerceDettaglioTestata
	{
	}
}
