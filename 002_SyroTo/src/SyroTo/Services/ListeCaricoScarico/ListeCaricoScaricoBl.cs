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
    /// indicato. Un intervallo rovesciato o un errore del web service sono segnalati con
    /// un'eccezione, che il chiamante mostra.
    /// </summary>
    public static async Task<ObservableCollection<ListeCaricoScaricoRitiro>> GetListaRitiriByCorrispondente(Parametri parametri, int corrispondente, int dtFrom, int dtTo, string? itnRif)
    {
        if (dtFrom > dtTo)
            throw new ArgumentException("La data iniziale è successiva alla data finale");
        RitiriLoader loader = new RitiriLoader();
        if (!await loader.LoadRitiriAsync(corrispondente, dtFrom, dtTo, itnRif))
            throw new Exception(loader.RispostaWs);
        return new ObservableCollection<ListeCaricoScaricoRitiro>(loader.LstRitiri);
    }
}
