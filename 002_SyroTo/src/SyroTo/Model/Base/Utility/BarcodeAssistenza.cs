namespace SyroTo.Model.Base.Utility;

/// <summary>
/// Barcode letto da inviare all'assistenza: numero progressivo, testo letto e testo aggiuntivo.
/// </summary>
public class BarcodeAssistenza
{
    public int NumeroBarcode { get; set; }
    public string BarCodeString { get; set; }
    public string BarCodeAddInString { get; set; }
}
