using CyreNia.Magazzino.Mobile.Library.CrossDocking.Structs;

namespace SyroTo.Classi.CrossDocking;

/// <summary>
/// Decodifiche dei dati di cross docking per le righe informative.
/// </summary>
public static class Helper
{
    /// <summary>
    /// Descrizione del tipo di elemento.
    /// </summary>
    public static string DecodificaTipoElemento(string tipo)
    {
        return string.Empty;
    }

    /// <summary>
    /// Descrizione dell'elemento.
    /// </summary>
    public static string DecodificaElemento(Elemento elemento, bool opzione1, bool opzione2)
    {
        return string.Empty;
    }
}
