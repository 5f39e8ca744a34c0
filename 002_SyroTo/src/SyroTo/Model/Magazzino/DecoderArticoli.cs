namespace SyroTo.Model.Magazzino;

/// <summary>
/// Articolo riconoscibile da uno o più barcode ed EAN.
/// </summary>
public struct DecoderArticoli
{
    public int Id { get; set; }
    public string Codice { get; set; }
    public string Descrizione { get; set; }
    public List<string> Barcode { get; set; }
    public List<EanCaratteristica> Ean { get; set; }
    public string Extra { get; set; }
    public string Extra1 { get; set; }
    public string Extra2 { get; set; }

    public void Add(int id, string codice, string descrizione, List<string> barcode, List<EanCaratteristica> ean, string extra, string extra1, string extra2)
    {
        Id = id;
        Codice = codice;
        Descrizione = descrizione;
        Barcode = barcode;
        Ean = ean;
        Extra = extra;
        Extra1 = extra1;
        Extra2 = extra2;
    }
}

public struct EanCaratteristica
{
}
