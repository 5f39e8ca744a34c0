namespace SyroTo.Classi.Static;

/// <summary>
/// Valori comuni alle pagine: cartella e nomi delle immagini.
/// </summary>
public class GlobalVar
{
    public static GlobalVar Instance { get; } = new GlobalVar();

    /// <summary>
    /// Cartella delle immagini, anteposta al nome del file.
    /// </summary>
    public string ResDirImg { get; set; } = "";

    /// <summary>
    /// Immagine del pulsante dei dettagli con il pannello chiuso.
    /// </summary>
    public string ImgDettagliAlto { get; set; } = "details_up.png";

    /// <summary>
    /// Immagine del pulsante dei dettagli con il pannello aperto.
    /// </summary>
    public string ImgDettagliBasso { get; set; } = "details_down.png";
}
