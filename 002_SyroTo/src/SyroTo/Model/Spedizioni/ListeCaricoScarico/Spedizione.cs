namespace SyroTo.Model.Spedizioni.ListeCaricoScarico;

/// <summary>
/// Spedizione di un viaggio, come riga (o scheda) del dettaglio del viaggio.
/// </summary>
public class Spedizione
{
    public short SpedizioneAnno { get; set; }
    public string SpedizioneFiliale { get; set; }
    public int SpedizioneNumero { get; set; }
    public string MittenteRagioneSociale { get; set; }
    public string DestinatarioRagioneSociale { get; set; }
    public decimal Peso { get; set; }
    public decimal Volume { get; set; }
    public int UdmsVerificate { get; set; }
    public int Udms { get; set; }
    public string Merce { get; set; }
}
