using System.Collections.ObjectModel;
using CyreNia.Magazzino.Mobile.Library.Spedizioni.Structs;

namespace SyroTo.Services.ListeCaricoScarico;

/// <summary>
/// Liste di carico e scarico delle spedizioni.
/// </summary>
public static class ListeCaricoScaricoBl
{
    /// <summary>
    /// Ritiri dal corrispondente tra le date dtFrom e dtTo (aaaammgg), con il riferimento itnRif se
    /// indicato. Nessun client del web service li legge ancora: l'elenco è vuoto.
    /// </summary>
    public static Task<ObservableCollection<ListeCaricoScaricoRitiro>> GetListaRitiriByCorrispondente(Parametri parametri, int dtFrom, int dtTo, string? itnRif)
        => Task.FromResult(new ObservableCollection<ListeCaricoScaricoRitiro>());
}
