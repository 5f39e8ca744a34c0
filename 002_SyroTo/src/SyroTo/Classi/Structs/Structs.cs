/*
 * Plain value types that carry warehouse and document data: a five-part row key, a requested
 * location with its state, a coded property, a warehouse location, a computed location with the
 * description of the rule that produced it, and an archived image file. Most expose read/write
 * properties over private fields. UbicazioneCalcolata is immutable: its fields are set only by its
 * constructor. Because these are structs, assigning or passing one copies its fields.
 */
namespace SyroTo.Classi.Structs;

public struct TipoAnnoFilialeNumeroNumeroRiga
{
  private string _Tipo;
  private short _Anno;
  private string _Filiale;
  private int _Numero;
  private short _NumeroRiga;

  public string Tipo
  { readonly get { return _Tipo; } set { _Tipo = value; } }
  public short Anno
  { readonly get { return _Anno; } set { _Anno = value; } }
  public string Filiale
  { readonly get { return _Filiale; } set { _Filiale = value; } }
  public int Numero
  { readonly get { return _Numero; } set { _Numero = value; } }
  public short NumeroRiga
  { readonly get { return _NumeroRiga; } set { _NumeroRiga = value; } }

  /// <summary>
  /// Every part of the key must be supplied. A default instance skips this constructor and leaves
  /// Tipo and Filiale null and the numbers zero.
  /// </summary>
  public TipoAnnoFilialeNumeroNumeroRiga(string ValoreTipo, short ValoreAnno, string ValoreFiliale, int ValoreNumero, short ValoreNumeroRiga)
  {
    Tipo = ValoreTipo;
    Anno = ValoreAnno;
    Filiale = ValoreFiliale;
    Numero = ValoreNumero;
    NumeroRiga = ValoreNumeroRiga;
  }
}

/// <summary>
/// There is no constructor, so Valore and Stato start as null.
/// </summary>
public struct UbicazioneRichiestaCoordinate
{
  private string _Valore;
  private string _Stato;

  public string Valore { readonly get { return _Valore; } set { _Valore = value; } }
  public string Stato { readonly get { return _Stato; } set { _Stato = value; } }
}

/// <summary>
/// A new instance has Codice 0 and Valore null.
/// </summary>
public struct Proprieta
{
  private int _Codice;
  private string _Valore;

  public int Codice { readonly get { return _Codice; } set { _Codice = value; } }
  public string Valore { readonly get { return _Valore; } set { _Valore = value; } }
}

public struct Ubicazione
{
  private string _Magazzino;
  private string _Settore;
  private string _Codice;

  public string Magazzino { readonly get { return _Magazzino; } set { _Magazzino = value; } }
  public string Settore { readonly get { return _Settore; } set { _Settore = value; } }
  public string Codice { readonly get { return _Codice; } set { _Codice = value; } }

  /// <summary>
  /// new Ubicazione() gives three empty strings. default(Ubicazione), and the elements of a new
  /// array, do not run this constructor and hold nulls instead.
  /// </summary>
  public Ubicazione()
  {
    Magazzino = "";
    Settore = "";
    Codice = "";
  }

  public Ubicazione(string Magazzino, string Settore, string Codice)
  {
    this.Magazzino = Magazzino;
    this.Settore = Settore;
    this.Codice = Codice;
  }
}

/// <summary>
/// A default instance skips the constructor, so its Ubicazione has null strings rather than empty
/// ones.
/// </summary>
public struct UbicazioneCalcolata
{
  private readonly Ubicazione _Ubicazione;
  private readonly string _CriterioDescrizione;

  public readonly Ubicazione Ubicazione { get { return _Ubicazione; } }
  public readonly string CriterioDescrizione { get { return _CriterioDescrizione; } }

  public UbicazioneCalcolata(string Magazzino, string Settore, string Codice, string CriterioDescrizione)
  {
    this._Ubicazione = new Ubicazione(Magazzino, Settore, Codice);
    this._CriterioDescrizione = CriterioDescrizione;
  }
}

/// <summary>
/// Data is an array reference, so copies of this struct share the same byte buffer.
/// </summary>
public struct ArcDocImmagineFile
{
  private int _Progressivo;
  private short _NumeroImgFile;
  private string _FileImmagine;
  private string _FileName;
  private byte[] _Data;

  public int Progressivo { readonly get { return _Progressivo; } set { _Progressivo = value; } }
  public short NumeroImgFile { readonly get { return _NumeroImgFile; } set { _NumeroImgFile = value; } }
  public string FileImmagine { readonly get { return _FileImmagine; } set { _FileImmagine = value; } }
  public string FileName { readonly get { return _FileName; } set { _FileName = value; } }
  public byte[] Data { readonly get { return _Data; } set { _Data = value; } }
}
