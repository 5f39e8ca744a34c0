/*
 * Builds in code a detail panel as a vertical stack of two-column rows, each with a bold header
 * and a bound value label, and a thin separator after each row, ending with a row of icon flags.
 * BuildContent sets the order of the rows. AddRow, AddOptionalRow and AddAlternativeRow all use
 * CreateRow, CreateHeader, CreateValueLabel and CreateSeparator, so the rows they build share
 * padding, font size and column layout. Binding paths and format strings come from StringTable, so
 * the values appear only once the returned layout gets a binding context. Colors come from
 * FindResource, which reads the builder's element fields, so those fields should be set before
 * BuildContent runs.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics.Converters;
using SyroTo.Classi;
using SyroTo.Classi.Converters;
using SyroTo.ViewModel.Spedizioni;

namespace SyroTo.View.Spedizioni.ListeCaricoScarico;

public partial class ViaggiPerCaricoScaricoPiccolaPage : ContentPage
{
    /// <summary>
    /// InitializeComponent loads the page's markup part; ContentBuilder below is separate and is
    /// not touched here.
    /// </summary>
    public ViaggiPerCaricoScaricoPiccolaPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Every helper creates new controls, so each BuildContent call returns a fresh element tree;
    /// the fields are read only by FindResource.
    /// </summary>
    private sealed class ContentBuilder
    {
        /// <summary>
        /// These fields are typed object; FindResource skips any that are null or not a
        /// VisualElement at lookup time.
        /// </summary>
        internal object ItemTemplate;
        internal object Carousel;
        internal object ContentGrid;
        internal object LayoutGrid;
        internal object OwnerPage;
        internal INameScope NameScope;
        internal object Page;

        internal object BuildContent()
        {
            // Each row added here is followed by its own separator, so rows and separators
            // alternate down the stack.
            var content = new VerticalStackLayout();

            // The Viaggio row is built inline rather than through AddRow because its background is
            // bound and its text joins three paths through a MultiBinding with one format string.
            var viaggioRow = CreateRow();
            viaggioRow.SetBinding(VisualElement.BackgroundColorProperty, new Binding(StringTable.Lookup(7444)));
            viaggioRow.Children.Add(CreateHeader(Labels.Viaggio, StateCodes.ToIndex(0)));
            var viaggioLabel = CreateValueLabel();
            viaggioLabel.SetBinding(Label.TextProperty, new MultiBinding
            {
                StringFormat = StringTable.Lookup(7344),
                Bindings =
                {
                    new Binding(StringTable.Lookup(7308)),
                    new Binding(StringTable.Lookup(7320)),
                    new Binding(StringTable.Lookup(7401))
                }
            });
            viaggioRow.Children.Add(viaggioLabel);
            content.Children.Add(viaggioRow);
            content.Children.Add(CreateSeparator());

            // Passing null as stringFormat shows the bound value with its default string form.
            AddRow(content, Labels.Stato, StringTable.Lookup(7366), null);

            // Each optional row and its separator are hidden together when the bound string is not
            // filled, as judged by IsValorizzatoStringConverter.
            AddOptionalRow(content, StringTable.Lookup(7174), StringTable.Lookup(7204));
            AddOptionalRow(content, Labels.Vettore, StringTable.Lookup(27763));
            AddOptionalRow(content, StringTable.Lookup(28556), StringTable.Lookup(28586));
            AddOptionalRow(content, Labels.Rimorchio, StringTable.Lookup(28660));

            // Both labels of an alternative row sit in the value column; which one shows depends
            // on the two visibility paths.
            AddAlternativeRow(content, StringTable.Lookup(28624),
                StringTable.Lookup(28474), StringTable.Lookup(28440),
                StringTable.Lookup(28507), StringTable.Lookup(28351));
            AddAlternativeRow(content, StringTable.Lookup(28368),
                StringTable.Lookup(28170), StringTable.Lookup(28266),
                StringTable.Lookup(28253), StringTable.Lookup(29104));

            AddRow(content, StringTable.Lookup(31493), StringTable.Lookup(32235), null);
            // Unlike the Stato row, this row and the next apply a format string to the bound
            // value.
            AddRow(content, Labels.Tot_Peso, StringTable.Lookup(16596), StringTable.Lookup(32215));
            AddRow(content, StringTable.Lookup(16428), StringTable.Lookup(16442), StringTable.Lookup(32215));

            // Udm is built inline because its text combines two paths through a MultiBinding.
            var udmRow = CreateRow();
            udmRow.Children.Add(CreateHeader(Labels.Udm, StateCodes.ToIndex(0)));
            var udmLabel = CreateValueLabel();
            udmLabel.SetBinding(Label.TextProperty, new MultiBinding
            {
                StringFormat = StringTable.Lookup(16432),
                Bindings =
                {
                    new Binding(StringTable.Lookup(16386)),
                    new Binding(StringTable.Lookup(16485))
                }
            });
            udmRow.Children.Add(udmLabel);
            content.Children.Add(udmRow);
            content.Children.Add(CreateSeparator());

            // The flags row comes last and gets the same trailing separator as the other rows.
            content.Children.Add(CreateFlagsRow());
            content.Children.Add(CreateSeparator());

            return content;
        }

        /// <summary>
        /// Eight columns, six star-sized and two fixed-width, sized through StateCodes; headers,
        /// icons and dividers are placed by column indexes from StateCodes.ToIndex.
        /// </summary>
        private Grid CreateFlagsRow()
        {
            var flagsRow = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(new GridLength(StateCodes.ToDouble(24), GridUnitType.Absolute)),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(new GridLength(StateCodes.ToDouble(24), GridUnitType.Absolute)),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star)
                },
                ColumnSpacing = StateCodes.ToDouble(30),
                Padding = CreatePadding()
            };

            flagsRow.Children.Add(CreateHeader(StringTable.Lookup(22091), StateCodes.ToIndex(0)));

            var firstIcon = CreateIcon(StringTable.Lookup(23874), StateCodes.ToDouble(12));
            // The bound value drives IsVisible directly with no converter, so the path is expected
            // to yield a bool.
            firstIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding(StringTable.Lookup(23929)));
            Grid.SetColumn(firstIcon, StateCodes.ToIndex(1));
            flagsRow.Children.Add(firstIcon);

            flagsRow.Children.Add(CreateDivider(StateCodes.ToIndex(5)));

            flagsRow.Children.Add(CreateHeader(StringTable.Lookup(41230), StateCodes.ToIndex(4)));

            var secondIcon = CreateIcon(StringTable.Lookup(42955), StateCodes.ToDouble(20));
            secondIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding(StringTable.Lookup(41241)));
            Grid.SetColumn(secondIcon, StateCodes.ToIndex(9));
            // The second icon's background follows the app theme: the light color is parsed from
            // an invariant string, the dark one is fetched through FindResource and cast, so that
            // resource must be a Color.
            var lightColor = (Color)new ColorTypeConverter().ConvertFromInvariantString(StringTable.Lookup(42786));
            var darkColor = (Color)FindResource(StringTable.Lookup(7374));
            secondIcon.SetAppThemeColor(VisualElement.BackgroundColorProperty, lightColor, darkColor);
            flagsRow.Children.Add(secondIcon);

            flagsRow.Children.Add(CreateDivider(StateCodes.ToIndex(10)));

            flagsRow.Children.Add(CreateHeader(StringTable.Lookup(42758), StateCodes.ToIndex(11)));

            // A nested grid stacks two icons in one cell; both bind the same path, one through
            // NotConverter, so for a bool value exactly one of them is visible.
            var stateGrid = new Grid();
            Grid.SetColumn(stateGrid, StateCodes.ToIndex(8));
            var activeIcon = CreateIcon(StringTable.Lookup(42862), StateCodes.ToDouble(49));
            activeIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding(StringTable.Lookup(43368)));
            stateGrid.Children.Add(activeIcon);
            var inactiveIcon = CreateIcon(StringTable.Lookup(43352), StateCodes.ToDouble(49));
            inactiveIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding(StringTable.Lookup(43368), converter: new NotConverter()));
            stateGrid.Children.Add(inactiveIcon);
            flagsRow.Children.Add(stateGrid);

            return flagsRow;
        }

        /// <summary>
        /// Header in the first column, value bound to path with an optional format, then an
        /// unconditional separator.
        /// </summary>
        private void AddRow(VerticalStackLayout content, string header, string path, string stringFormat)
        {
            var row = CreateRow();
            row.Children.Add(CreateHeader(header, StateCodes.ToIndex(0)));
            var value = CreateValueLabel();
            value.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat));
            row.Children.Add(value);
            content.Children.Add(row);
            content.Children.Add(CreateSeparator());
        }

        /// <summary>
        /// The same path drives both the value text and visibility, so a row whose value is not
        /// filled leaves no label, header or stray line behind.
        /// </summary>
        private void AddOptionalRow(VerticalStackLayout content, string header, string path)
        {
            var row = CreateRow();
            BindVisibleWhenFilled(row, path);
            row.Children.Add(CreateHeader(header, StateCodes.ToIndex(0)));
            var value = CreateValueLabel();
            value.SetBinding(Label.TextProperty, new Binding(path));
            row.Children.Add(value);
            content.Children.Add(row);

            var separator = CreateSeparator();
            BindVisibleWhenFilled(separator, path);
            content.Children.Add(separator);
        }

        /// <summary>
        /// The alternative label gets a background from resources to set it apart; the separator is
        /// always shown, whichever label is visible.
        /// </summary>
        private void AddAlternativeRow(VerticalStackLayout content, string header,
            string path, string visiblePath, string alternativePath, string alternativeVisiblePath)
        {
            var row = CreateRow();
            row.Children.Add(CreateHeader(header, StateCodes.ToIndex(0)));

            var value = CreateValueLabel();
            value.SetBinding(Label.TextProperty, new Binding(path));
            value.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath));
            row.Children.Add(value);

            var alternative = CreateValueLabel();
            alternative.SetBinding(Label.TextProperty, new Binding(alternativePath));
            alternative.SetBinding(VisualElement.IsVisibleProperty, new Binding(alternativeVisiblePath));
            alternative.SetValue(VisualElement.BackgroundColorProperty, FindResource(StringTable.Lookup(28389)));
            row.Children.Add(alternative);

            content.Children.Add(row);
            content.Children.Add(CreateSeparator());
        }

        private static void BindVisibleWhenFilled(VisualElement element, string path)
        {
            // A new converter instance is created for each binding.
            element.SetBinding(VisualElement.IsVisibleProperty, new Binding(path, converter: new IsValorizzatoStringConverter()));
        }

        private static Grid CreateRow()
        {
            // The two column weights are star units, so the header and value share the row width
            // in proportion and widen with the page.
            return new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(new GridLength(StateCodes.ToDouble(24), GridUnitType.Star)),
                    new ColumnDefinition(new GridLength(StateCodes.ToDouble(23), GridUnitType.Star))
                },
                ColumnSpacing = StateCodes.ToDouble(30),
                Padding = CreatePadding()
            };
        }

        private static Thickness CreatePadding()
        {
            // Shared by every row and the flags row, giving them the same insets.
            return new Thickness(StateCodes.ToDouble(4), StateCodes.ToDouble(30), StateCodes.ToDouble(30), StateCodes.ToDouble(30));
        }

        /// <summary>
        /// The column is a parameter so the flags row can reuse the header style in other columns.
        /// </summary>
        private static Label CreateHeader(string text, int column)
        {
            var label = new Label
            {
                Text = text,
                FontSize = StateCodes.ToDouble(42),
                FontAttributes = FontAttributes.Bold,
                FontFamily = StringTable.Lookup(7507)
            };
            Grid.SetColumn(label, column);
            return label;
        }

        private static Label CreateValueLabel()
        {
            // Always placed in column ToIndex(1), so value labels line up in one column across
            // rows.
            var label = new Label { FontSize = StateCodes.ToDouble(42) };
            Grid.SetColumn(label, StateCodes.ToIndex(1));
            return label;
        }

        private static Image CreateIcon(string file, double maximumHeight)
        {
            // Centered both ways and capped by height only, so the image keeps its aspect within
            // the cap.
            return new Image
            {
                Source = ImageSource.FromFile(file),
                MaximumHeightRequest = maximumHeight,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
        }

        /// <summary>
        /// An instance method because its color comes from FindResource, which reads the builder's
        /// fields.
        /// </summary>
        private BoxView CreateSeparator()
        {
            var separator = new BoxView
            {
                HeightRequest = StateCodes.ToDouble(1),
                WidthRequest = StateCodes.ToDouble(43)
            };
            separator.SetValue(VisualElement.BackgroundColorProperty, FindResource(StringTable.Lookup(7374)));
            return separator;
        }

        /// <summary>
        /// Same color resource as the separators, but shaped as a short vertical bar placed in a
        /// given column.
        /// </summary>
        private BoxView CreateDivider(int column)
        {
            var divider = new BoxView
            {
                HeightRequest = StateCodes.ToDouble(12),
                WidthRequest = StateCodes.ToDouble(1)
            };
            divider.SetValue(VisualElement.BackgroundColorProperty, FindResource(StringTable.Lookup(7374)));
            Grid.SetColumn(divider, column);
            return divider;
        }

        /// <summary>
        /// Checks each element's own Resources in the fixed order below and returns the first hit;
        /// it does not walk up the visual tree.
        /// </summary>
        private object FindResource(string key)
        {
            foreach (object owner in new[] { ItemTemplate, Carousel, ContentGrid, LayoutGrid, OwnerPage, Page })
            {
                if (owner is VisualElement element && element.Resources.TryGetValue(key, out object value))
                    return value;
            }
            // When no field's dictionary has the key, the application-level dictionary is read
            // with its indexer, which throws if the key is absent there too.
            return Application.Current.Resources[key];
        }
    }
}
