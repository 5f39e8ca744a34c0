namespace SyroTo.Model.Comune;

public class CodiceDescrizione
{
    public string Codice { get; set; }
    public string Descrizione { get; set; }

    public CodiceDescrizione()
    {
    }

    public CodiceDescrizione(string codice, string descrizione)
    {
        Codice = codice;
        Descrizione = descrizione;
    }
}

public struct SocietaDescrizione
{
}

public struct OdlDato
{
    public string DettaglioTipo { get; set; }
    public short DettaglioAnno { get; set; }
    public string DettaglioFiliale { get; set; }
    public int DettaglioNumero { get; set; }
    public short DettaglioNumeroRiga { get; set; }
    public short NumeroRiga { get; set; }
}
