using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

namespace SyroTo.ViewModel.CrossDocking.VerificaEntrataTrasporto;

/// <summary>
/// Una riga del viaggio (carico o scarico) nella verifica dell'entrata trasporto: chiave del
/// viaggio e dell'elemento, dati copiati dalla testata, udm previste e lette, immagini ed entrata.
/// È un tipo valore: chi la modifica dentro una lista la riscrive nella lista.
/// </summary>
public struct DettaglioKey
{
    #region Viaggio

    public short ViaggioAnno;
    public string ViaggioFiliale;
    public int ViaggioNumero;
    public short Progressivo;
    public string Stabilimento;
    public int Stato;
    public string Note;
    public int Quantita;

    #endregion

    #region Riga del viaggio e provenienza

    public short d;
    public string e;
    public short ProvenienzaAnno;
    public string ProvenienzaFiliale;
    public int ProvenienzaNumero;

    #endregion

    #region Dati copiati dalla testata del viaggio

    public string CausaleCodice;
    public string j;
    public string k;
    public DateTime l;
    public int m;
    public string n;
    public string o;
    public string p;
    public string q;
    public string r;
    public string s;
    public int t;
    public string u;
    public string v;
    public int w;
    public string x;

    #endregion

    #region Elemento

    public string Tipo;
    public short Anno;
    public string Filiale;
    public int Numero;
    public short NumeroRiga;
    public string ad;
    public string ae;
    public string Cliente;
    public string ag;
    public string ah;

    #endregion

    #region Verifica

    public List<NumeroCodice> UdmPreviste;
    public List<NumeroCodice> UdmLette;
    public string AnomaliaCodice;
    public List<byte[]> Immagini;
    public bool Presente;
    public GestioneEntrata Entrata;
    public bool ap;
    public bool aq;
    public bool Confermato;
    public bool Sospeso;
    public bool Modificato;

    #endregion

    #region Costruttori

    /// <summary>
    /// Copia della riga: le liste restano condivise con l'originale.
    /// </summary>
    public DettaglioKey(DettaglioKey origine)
    {
        this = origine;
    }

    #endregion

    #region Metodi

    /// <summary>
    /// True quando la riga indicata ha lo stesso elemento (tipo, anno, filiale, numero e numero riga).
    /// </summary>
    public bool Corrisponde(DettaglioKey altra)
    {
        return Tipo == altra.Tipo && Anno == altra.Anno && Filiale == altra.Filiale && Numero == altra.Numero && NumeroRiga == altra.NumeroRiga;
    }

    #endregion
}
