namespace SyroTo.Model.Spedizioni.ListeCaricoScarico;

/// <summary>
/// Viaggio da caricare o scaricare, come riga dell'elenco dei viaggi.
/// </summary>
public class Viaggio
{
    #region Viaggio

    public short ViaggioAnno { get; set; }
    public string ViaggioFiliale { get; set; }
    public int ViaggioNumero { get; set; }
    public string Barcode { get; set; }

    #endregion

    #region Descrizioni

    public string StatoOperativoDescrizione { get; set; }
    public string DirettriceDescrizione { get; set; }
    public string VettoreRagioneSociale { get; set; }
    public string AutomezzoTarga { get; set; }
    public string RimorchioTarga { get; set; }

    #endregion

    #region Date e ore

    public DateTime DataOraArrivoPrevista { get; set; }
    public bool DataOraArrivoPrevistaPresente { get; set; }
    public DateTime DataOraArrivoEffettiva { get; set; }
    public bool DataOraArrivoEffettivaPresente { get; set; }
    public DateTime DataOraPartenzaPrevista { get; set; }
    public bool DataOraPartenzaPrevistaPresente { get; set; }
    public DateTime DataOraPartenzaEffettiva { get; set; }
    public bool DataOraPartenzaEffettivaPresente { get; set; }

    #endregion

    #region Totali

    public int TotSpedizioni { get; set; }
    public decimal TotPeso { get; set; }
    public decimal TotVolume { get; set; }
    public int TotUdmsVerificate { get; set; }
    public int TotUdms { get; set; }

    #endregion

    #region Presenze

    public bool PresenzaMerceAdr { get; set; }
    public bool PresenzaOperazioniDoganali { get; set; }
    public bool PresenzaCaratteristiche { get; set; }

    #endregion

    /// <summary>
    /// Colore di sfondo della riga nell'elenco.
    /// </summary>
    public Color ColoreRiga { get; set; }
}
