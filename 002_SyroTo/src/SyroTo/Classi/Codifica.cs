namespace SyroTo.Classi;

/// <summary>
/// Testo che descrive un'udm (anno e numero) secondo il tipo del suo elemento: ordine o lista
/// ordini.
/// </summary>
public static class Codifica
{
    public static string UdmOrdine(short anno, int numero) => "";

    public static string UdmListaOrdini(short anno, int numero) => "";
}
