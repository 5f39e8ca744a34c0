/*
 * Builds typed MAUI bindings whose source is a Viaggio and whose value type is fixed per method
 * (DateTime, bool, int or decimal), so the binding engine reads and writes through strongly typed
 * accessor delegates instead of resolving a path at runtime. Each factory receives the
 * BindingExtension parsed from the page markup. It wires a getter and a setter from
 * BindingCache.ViaggioAccessors and registers one change handler that pairs an observed object
 * with a property name from StringTable. Two factories copy StringFormat from the extension and
 * one copies Converter; the rest discard the extension, so format or converter settings written in
 * markup for those bindings are not carried over.
 */
namespace SyroTo.View.Spedizioni.ListeCaricoScarico;

public partial class ViaggiPerCaricoScaricoPiccolaPage : global::Microsoft.Maui.Controls.ContentPage
{
    /// <summary>
    /// Creates a DateTime binding. TypedBinding expects the getter to return the value together
    /// with a success flag, and a false flag means the read value is not applied to the target. The
    /// setter runs only when the binding mode writes back to the source. The single handler names
    /// the object to observe (the one returned by GetDateValue) and the property to listen for; a
    /// PropertyChanged for that name makes the binding re-read through the getter.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase CreateDateBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension _)
        => new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, global::System.DateTime>
        (
            BindingCache.ViaggioAccessors.GetDateState,
            BindingCache.ViaggioAccessors.SetDate,
            new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>?[] { new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>(BindingCache.ViaggioAccessors.GetDateValue, StringTable.Lookup(6594)) }
        );


    /// <summary>
    /// Follows the same shape with a bool value type. The extension argument is ignored, so only
    /// the accessors and the handler decide how this binding behaves.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase CreateFlagBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension _)
        => new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, bool>
        (
            BindingCache.ViaggioAccessors.GetFlagState,
            BindingCache.ViaggioAccessors.SetFlag,
            new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>?[] { new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>(BindingCache.ViaggioAccessors.GetFlagValue, StringTable.Lookup(6433)) }
        );


    /// <summary>
    /// Creates an int binding with no Converter or StringFormat attached, so the value reaches the
    /// target exactly as the getter returns it.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase CreateCountBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension _)
        => new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, int>
        (
            BindingCache.ViaggioAccessors.GetCountState,
            BindingCache.ViaggioAccessors.SetCount,
            new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>?[] { new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>(BindingCache.ViaggioAccessors.GetCountValue, StringTable.Lookup(6430)) }
        );


    /// <summary>
    /// Creates a decimal binding that keeps the StringFormat from markup, so text targets show the
    /// amount formatted. With a format of {0:N2}, a value of 1234.5 is shown as 1,234.50 under a
    /// culture that groups digits with commas.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase CreateAmountBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        => new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, decimal>
        (
            BindingCache.ViaggioAccessors.GetAmountState,
            BindingCache.ViaggioAccessors.SetAmount,
            new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>?[] { new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>(BindingCache.ViaggioAccessors.GetAmountValue, StringTable.Lookup(6495)) }
        )
        {
            // Set in the object initializer after construction. If the extension carries no
            // StringFormat, the value is shown unformatted.
            StringFormat = extension.StringFormat,
        };


    /// <summary>
    /// Repeats the amount pattern with the total accessors and their own watched property name.
    /// Each binding copies the StringFormat of its own markup extension, so the two can be
    /// formatted differently.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase CreateTotalBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        => new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, decimal>
        (
            BindingCache.ViaggioAccessors.GetTotalState,
            BindingCache.ViaggioAccessors.SetTotal,
            new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>?[] { new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>(BindingCache.ViaggioAccessors.GetTotalValue, StringTable.Lookup(6326)) }
        )
        {
            // Without this assignment, a total bound to text would appear as plain decimal text
            // even when markup asks for a format.
            StringFormat = extension.StringFormat,
        };


    /// <summary>
    /// Creates an int binding for quantity; no format or converter from markup is carried over.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase CreateQuantityBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension _)
        => new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, int>
        (
            BindingCache.ViaggioAccessors.GetQuantityState,
            BindingCache.ViaggioAccessors.SetQuantity,
            new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>?[] { new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>(BindingCache.ViaggioAccessors.GetQuantityValue, StringTable.Lookup(6371)) }
        );


    /// <summary>
    /// Creates an int binding for the index; like the other int bindings, it discards the extension
    /// parameter.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase CreateIndexBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension _)
        => new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, int>
        (
            BindingCache.ViaggioAccessors.GetIndexState,
            BindingCache.ViaggioAccessors.SetIndex,
            new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>?[] { new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>(BindingCache.ViaggioAccessors.GetIndexValue, StringTable.Lookup(6348)) }
        );


    /// <summary>
    /// Creates a bool binding for the active accessors. Updates reach the target only when the
    /// source raises PropertyChanged with the name from StringTable; if the names differ, the
    /// target keeps its last value.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase CreateActiveBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension _)
        => new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, bool>
        (
            BindingCache.ViaggioAccessors.GetActiveState,
            BindingCache.ViaggioAccessors.SetActive,
            new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>?[] { new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>(BindingCache.ViaggioAccessors.GetActiveValue, StringTable.Lookup(6181)) }
        );


    /// <summary>
    /// Creates a bool binding for selection. Its setter lets two-way targets write the flag back
    /// into the Viaggio.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase CreateSelectedBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension _)
        => new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, bool>
        (
            BindingCache.ViaggioAccessors.GetSelectedState,
            BindingCache.ViaggioAccessors.SetSelected,
            new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>?[] { new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>(BindingCache.ViaggioAccessors.GetSelectedValue, StringTable.Lookup(6163)) }
        );


    /// <summary>
    /// Creates a bool binding for visibility with the same accessor-and-handler structure as the
    /// other bool bindings.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase CreateVisibleBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension _)
        => new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, bool>
        (
            BindingCache.ViaggioAccessors.GetVisibleState,
            BindingCache.ViaggioAccessors.SetVisible,
            new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>?[] { new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>(BindingCache.ViaggioAccessors.GetVisibleValue, StringTable.Lookup(7081)) }
        );


    /// <summary>
    /// Creates a bool binding that keeps the Converter from markup. The converter runs between the
    /// getter result and the target, and back again before the setter, so the target may see a
    /// transformed value rather than the raw flag.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase CreateEnabledBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
        => new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, bool>
        (
            BindingCache.ViaggioAccessors.GetEnabledState,
            BindingCache.ViaggioAccessors.SetEnabled,
            new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>?[] { new global::System.Tuple<global::System.Func<global::SyroTo.Model.Spedizioni.ListeCaricoScarico.Viaggio, object?>, string?>(BindingCache.ViaggioAccessors.GetEnabledValue, StringTable.Lookup(7161)) }
        )
        {
            // If the extension has no Converter, this stays null and the bool flows through
            // unchanged.
            Converter = extension.Converter,
        };

}
