/*
 * Code-behind for a shipment-trip detail page that lists its rows in a CollectionView. The
 * constructor installs a row template built by the nested PageContentFactory, then binds the page
 * to the view model. On each layout pass, the heights of the header and list views are
 * recalculated from the page height. Bindings are created in code, and the one-way selector used
 * by CreateBinding is cached in a static field so that it is created only once.
 */
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using SyroTo.ViewModel.Spedizioni.ListeCaricoScarico;
using SyroTo.Classi.CustomControls;
using System.Diagnostics.CodeAnalysis;
namespace SyroTo.View.Spedizioni.ListeCaricoScarico;

[XamlCompilation(XamlCompilationOptions.Compile)]
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<In sospeso>")]
public partial class ViaggiPerCaricoScaricoDettaglioPage : ContentPage
{
    private readonly ViaggiPerCaricoScaricoDettaglioViewModel _vm;
    public ViaggiPerCaricoScaricoDettaglioPage(ViaggiPerCaricoScaricoDettaglioViewModel Vm)
    {
        InitializeComponent();
        // Each row is created by CreateCellGrid, so the row layout is defined in code rather than
        // in XAML.
        _cvDettaglio.ItemTemplate = new DataTemplate(PageContentFactory.Instance.CreateCellGrid);
        BindingContext = _vm = Vm;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        // A layout pass can report zero or negative sizes before the page is measured, so the
        // heights are left unchanged until there is a real size. For example, with a height of
        // 1200 the base value is 50, which gives a list height of 37 and a header height of 6.
        if (height > 0) {
            _cvDettaglio.HeightRequest = height / 24 - 13;
            _cvHeader.HeightRequest = (height / 24) - 44;
        }
    }

    /// <summary>
    /// Returns a one-way TypedBinding whose getter passes the source string through
    /// CreateFlagTuple. The setter is null and the handler array is empty, so no change
    /// notifications are subscribed. Only StringFormat is copied from the extension.
    /// </summary>
    internal static BindingBase CreateBinding(BindingExtension extension)
    {
        // The ??= assignment creates the delegate on the first call and reuses it on every later
        // call.
        PageContentFactory.cachedFlagSelector ??= PageContentFactory.Instance.CreateFlagTuple;
        var binding = new TypedBinding<string, string>(
            PageContentFactory.cachedFlagSelector,
            null,
            new Tuple<Func<string, object>, string>[0]);
        binding.StringFormat = extension.StringFormat;
        return binding;
    }

    private sealed class PageContentFactory
    {
        public static Func<object> cachedLabelFactory;
        public static Func<object> cachedGridFactory;
        public static Func<string, (string, bool)> cachedFlagSelector;
        public static readonly PageContentFactory Instance = new PageContentFactory();

        internal object CreateLabel()
        {
            var label = new Label();
            // Each template instance gets its own name scope so that names do not clash between
            // instances.
            NameScope.SetNameScope(label, new NameScope());

            var extension = new BindingExtension
            {
                StringFormat = StringTable.Lookup(27851),
                Path = StringTable.Lookup(27843)
            };
            label.SetBinding(Label.TextProperty, CreateBinding(extension));
            // Thickness(0, 23) applies 0 to the horizontal margins and 23 to the vertical margins.
            label.Margin = new Thickness(0, 23);
            return label;
        }

        internal object CreateCellGrid()
        {
            var grid = new Grid();
            NameScope.SetNameScope(grid, new NameScope());

            // The eight star columns divide the row width into equal parts, one for each cell
            // added below.
            grid.ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star));
            grid.MinimumHeightRequest = 5;
            grid.BackgroundColor = new Color(
                StateCodes.ToSingle(0),
                StateCodes.ToSingle(1),
                StateCodes.ToSingle(2),
                StateCodes.ToSingle(42));

            // Level 1 finds the nearest CollectionView ancestor, and the row width is bound to a
            // property of that CollectionView's binding context.
            var ancestor = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(CollectionView), 1);
            grid.SetBinding(VisualElement.WidthRequestProperty, new Binding(StringTable.Lookup(27841), source: ancestor));
            grid.HorizontalOptions = LayoutOptions.Fill;

            // This local function captures the grid, so each cell is placed in the given column
            // and added to this row.
            void AddCell(int column, BindingBase field)
            {
                var cell = new GridCell();
                Grid.SetColumn(cell, column);
                cell.SetBinding(GridCell.FieldProperty, field);
                grid.Children.Add(cell);
            }

            // Column 0 merges three values into a single formatted string.
            var firstField = new MultiBinding
            {
                StringFormat = StringTable.Lookup(27867),
                Bindings =
                {
                    new Binding(StringTable.Lookup(27863)),
                    new Binding(StringTable.Lookup(27680)),
                    new Binding(StringTable.Lookup(27702))
                }
            };
            AddCell(0, firstField);
            AddCell(1, new Binding(StringTable.Lookup(27653)));
            AddCell(2, new Binding(StringTable.Lookup(27754)));
            AddCell(3, new Binding(StringTable.Lookup(31685)));
            AddCell(4, new Binding(StringTable.Lookup(31508)));
            AddCell(5, new Binding(StringTable.Lookup(16548)));

            // Column 6 merges two values with its own format string.
            var seventhField = new MultiBinding
            {
                StringFormat = StringTable.Lookup(16543),
                Bindings =
                {
                    new Binding(StringTable.Lookup(16535)),
                    new Binding(StringTable.Lookup(19798))
                }
            };
            AddCell(6, seventhField);
            AddCell(7, new Binding(StringTable.Lookup(19630)));

            return grid;
        }

        /// <summary>
        /// The second item of the tuple tells TypedBinding that the value was read successfully, so
        /// the string is always used as it is.
        /// </summary>
        internal (string, bool) CreateFlagTuple(string value)
        {
            return (value, true);
        }
    }
}
