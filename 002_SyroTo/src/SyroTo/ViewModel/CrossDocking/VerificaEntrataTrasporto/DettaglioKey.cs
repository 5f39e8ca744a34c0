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

    public short ViaggioNumeroRiga;
    public string ProvenienzaTipo;
    public short ProvenienzaAnno;
    public string ProvenienzaFiliale;
    public int ProvenienzaNumero;

    #endregion

    #region Dati copiati dalla testata del viaggio

    public string CausaleCodice;
    public string CausaleDescrizione;
    public string Descrizione;
    public DateTime Data;
    public int CorrispondenteCodice;
    public string CorrispondenteRagioneSociale;
    public string AssegnatoOperatore1;
    public string MotriceNumeroInterno;
    public string MotriceTarga;
    public string RimorchioNumeroInterno;
    public string RimorchioTarga;
    public int VettoreCodice;
    public string VettoreRagioneSociale;
    public string AutistaSede;
    public int AutistaCodice;
    public string Autista;

    #endregion

    #region Elemento

    public string Tipo;
    public short Anno;
    public string Filiale;
    public int Numero;
    public short NumeroRiga;
    public string Carico;
    public string Scarico;
    public string Cliente;
    public string Ddt;
    public string Merci;

    #endregion

    #region Verifica

    public List<NumeroCodice> UdmPreviste;
    public List<NumeroCodice> UdmLette;
    public string AnomaliaCodice;
    public List<byte[]> Immagini;
    public bool Presente;
    public GestioneEntrata Entrata;
    public bool MovimentoPresente;
    public bool ElementoDelViaggio;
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
