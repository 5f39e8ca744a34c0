namespace SyroTo.Classi.Structs;

/// <summary>
/// Identifies one document row by type, year, branch, number and row number. Being a struct, it is
/// copied on assignment, so setting a property on a copy leaves the original unchanged.
/// </summary>
public struct TipoAnnoFilialeNumeroNumeroRiga
{
  private string a;
  private short b;
  private string c;
  private int d;
  private short e;

  public string Tipo
  { readonly get { return a; } set { a = value; } }
  public short Anno
  { readonly get { return b; } set { b = value; } }
  public string Filiale
  { readonly get { return c; } set { c = value; } }
  public int Numero
  { readonly get { return d; } set { d = value; } }
  public short NumeroRiga
  { readonly get { return e; } set { e = value; } }

  public TipoAnnoFilialeNumeroNumeroRiga(string ValoreTipo, short ValoreAnno, string ValoreFiliale, int ValoreNumero, short ValoreNumeroRiga)
  {
    Tipo = ValoreTipo;
    Anno = ValoreAnno;
    Filiale = ValoreFiliale;
    Numero = ValoreNumero;
    NumeroRiga = ValoreNumeroRiga;
  }
}

public struct UbicazioneRichiestaCoordinate
{
  private string a;
  private string b;

  public string Valore { readonly get { return a; } set { a = value; } }
  public string Stato { readonly get { return b; } set { b = value; } }
}

public struct Proprieta
{
  private int a;
  private string b;

  public int Codice { readonly get { return a; } set { a = value; } }
  public string Valore { readonly get { return b; } set { b = value; } }
}

public struct Ubicazione
{
  private string a;
  private string b;
  private string c;

  public string Magazzino { readonly get { return a; } set { a = value; } }
  public string Settore { readonly get { return b; } set { b = value; } }
  public string Codice { readonly get { return c; } set { c = value; } }

  /// <summary>
  /// Starts all three parts as empty strings rather than null. default(Ubicazione) and array
  /// elements skip this constructor, so their parts are still null.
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
/// Both fields are readonly and set only here, so the location and its criterion text cannot change
/// after construction.
/// </summary>
public struct UbicazioneCalcolata
{
  private readonly Ubicazione a;
  private readonly string b;

  public readonly Ubicazione Ubicazione { get { return a; } }
  public readonly string CriterioDescrizione { get { return b; } }

  public UbicazioneCalcolata(string Magazzino, string Settore, string Codice, string CriterioDescrizione)
  {
    this.a = new Ubicazione(Magazzino, Settore, Codice);
    this.b = CriterioDescrizione;
  }
}

/// <summary>
/// Copying this struct copies only the reference to Data, so all copies share the same byte array.
/// </summary>
public struct ArcDocImmagineFile
{
  private int a;
  private short b;
  private string c;
  private string d;
  private byte[] e;

  public int Progressivo { readonly get { return a; } set { a = value; } }
  public short NumeroImgFile { readonly get { return b; } set { b = value; } }
  public string FileImmagine { readonly get { return c; } set { c = value; } }
  public string FileName { readonly get { return d; } set { d = value; } }
  public byte[] Data { readonly get { return e; } set { e = value; } }
}
