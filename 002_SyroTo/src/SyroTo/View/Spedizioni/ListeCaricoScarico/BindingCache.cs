using SyroTo.Model.Spedizioni.ListeCaricoScarico;

namespace SyroTo.View.Spedizioni.ListeCaricoScarico;

/// <summary>
/// Accessi fissi usati dalle binding tipizzate della pagina piccola dei viaggi.
/// </summary>
internal static class BindingCache
{
    /// <summary>
    /// Lettura e scrittura di un valore di Viaggio per ogni binding tipizzata. Le proprietà lette
    /// sono nascoste (StringTable), quindi ogni lettura non trova il valore (false), ogni scrittura
    /// non cambia nulla e ogni valore per la notifica è null.
    /// </summary>
    internal static class ViaggioAccessors
    {
        #region Accessi

        internal static readonly Func<Viaggio, (DateTime, bool)> GetDateState = viaggio => (default, false);
        internal static readonly Action<Viaggio, DateTime> SetDate = (viaggio, valore) => { };
        internal static readonly Func<Viaggio, object?> GetDateValue = viaggio => null;

        internal static readonly Func<Viaggio, (bool, bool)> GetFlagState = viaggio => (default, false);
        internal static readonly Action<Viaggio, bool> SetFlag = (viaggio, valore) => { };
        internal static readonly Func<Viaggio, object?> GetFlagValue = viaggio => null;

        internal static readonly Func<Viaggio, (int, bool)> GetCountState = viaggio => (default, false);
        internal static readonly Action<Viaggio, int> SetCount = (viaggio, valore) => { };
        internal static readonly Func<Viaggio, object?> GetCountValue = viaggio => null;

        internal static readonly Func<Viaggio, (decimal, bool)> GetAmountState = viaggio => (default, false);
        internal static readonly Action<Viaggio, decimal> SetAmount = (viaggio, valore) => { };
        internal static readonly Func<Viaggio, object?> GetAmountValue = viaggio => null;

        internal static readonly Func<Viaggio, (decimal, bool)> GetTotalState = viaggio => (default, false);
        internal static readonly Action<Viaggio, decimal> SetTotal = (viaggio, valore) => { };
        internal static readonly Func<Viaggio, object?> GetTotalValue = viaggio => null;

        internal static readonly Func<Viaggio, (int, bool)> GetQuantityState = viaggio => (default, false);
        internal static readonly Action<Viaggio, int> SetQuantity = (viaggio, valore) => { };
        internal static readonly Func<Viaggio, object?> GetQuantityValue = viaggio => null;

        internal static readonly Func<Viaggio, (int, bool)> GetIndexState = viaggio => (default, false);
        internal static readonly Action<Viaggio, int> SetIndex = (viaggio, valore) => { };
        internal static readonly Func<Viaggio, object?> GetIndexValue = viaggio => null;

        internal static readonly Func<Viaggio, (bool, bool)> GetActiveState = viaggio => (default, false);
        internal static readonly Action<Viaggio, bool> SetActive = (viaggio, valore) => { };
        internal static readonly Func<Viaggio, object?> GetActiveValue = viaggio => null;

        internal static readonly Func<Viaggio, (bool, bool)> GetSelectedState = viaggio => (default, false);
        internal static readonly Action<Viaggio, bool> SetSelected = (viaggio, valore) => { };
        internal static readonly Func<Viaggio, object?> GetSelectedValue = viaggio => null;

        internal static readonly Func<Viaggio, (bool, bool)> GetVisibleState = viaggio => (default, false);
        internal static readonly Action<Viaggio, bool> SetVisible = (viaggio, valore) => { };
        internal static readonly Func<Viaggio, object?> GetVisibleValue = viaggio => null;

        internal static readonly Func<Viaggio, (bool, bool)> GetEnabledState = viaggio => (default, false);
        internal static readonly Action<Viaggio, bool> SetEnabled = (viaggio, valore) => { };
        internal static readonly Func<Viaggio, object?> GetEnabledValue = viaggio => null;

        #endregion
    }
}
