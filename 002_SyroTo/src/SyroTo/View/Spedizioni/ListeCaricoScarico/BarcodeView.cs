namespace SyroTo.View.Spedizioni.ListeCaricoScarico;

/// <summary>
/// Mostra il barcode del viaggio come testo.
/// </summary>
public class BarcodeView : Label
{
    /// <summary>
    /// Valore del barcode mostrato.
    /// </summary>
    public string Value
    {
        get => Text;
        set => Text = value;
    }
}
