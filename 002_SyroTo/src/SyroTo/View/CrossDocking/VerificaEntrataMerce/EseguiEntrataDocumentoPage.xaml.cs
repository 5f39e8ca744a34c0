/*
 * Builds in code a page with two layouts, one per screen orientation, and binds them to a view
 * model, turning barcode scans and key sequences into view-model calls. Both layouts are created
 * once in InitializeComponent and stay in the tree; a size change only toggles which one is
 * visible. Scan and shortcut handlers are attached in OnAppearing and detached in OnDisappearing,
 * so only a visible page reacts.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using SyroTo.Classi;
using SyroTo.Classi.CustomControls;
using SyroTo.Platforms.Receiver;
using SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci;
using System;
using System.Threading.Tasks;

namespace SyroTo.View.CrossDocking.VerificaEntrataMerce;

public class EseguiEntrataDocumentoPage : ContentPage
{
    private readonly EseguiEntrataDocumentoViewModel Vm;
    string OrientamentoSchermo;

    private Grid ContainerVerticale;
    private CustomDataGrid DataGrid_InfoVerticale;
    private Grid ContainerOrizzontale;
    private CustomDataGrid DataGrid_InfoOrizzontale;

    /// <summary>
    /// InitializeComponent runs before BindingContext is set; its bindings have no explicit source,
    /// so they resolve against the view model once it is assigned here.
    /// </summary>
    public EseguiEntrataDocumentoPage(EseguiEntrataDocumentoViewModel Vm)
    {
        InitializeComponent();
        BindingContext = this.Vm = Vm;
    }

    /// <summary>
    /// OrientamentoSchermo starts null, so the first allocation with positive height applies a
    /// layout, unless the global orientation is also null. After that, only a change of the global
    /// value causes work.
    /// </summary>
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        if (height <= 0 || OrientamentoSchermo == Globale.SchermoOrientamento)
            return;

        AggiornaOrientamento(height);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The handlers hang off events reached through type names and a global. Removing them in
        // OnDisappearing stops a hidden page from handling scans, and stops a second handler from
        // being added each time the page reappears.
        BarcodeReceiver.OnScann += OnReceiverScan;
        MainActivity.BarcodeScanned += OnBarcodeScanned;
        Globale.ShortcutDetector.SequenceDetected += OnSequenceDetected;
    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= OnReceiverScan;
        MainActivity.BarcodeScanned -= OnBarcodeScanned;
        Globale.ShortcutDetector.SequenceDetected -= OnSequenceDetected;
        base.OnDisappearing();
    }

    private void OnBarcodeScanned(string barcode)
    {
        // Scans are processed off the calling thread and not awaited, so two quick scans can run
        // on Vm.BarCodeRilevato concurrently and any exception stays inside the detached task.
        Task.Run(async () => await Vm.BarCodeRilevato(barcode));
    }

    private void OnReceiverScan(string barcode, string tipo)
    {
        Task.Run(async () => await Vm.BarCodeRilevato(barcode));
    }

    private void OnSequenceDetected(object sender, string sequence)
    {
        // Unlike scans, sequences are handled on the main thread through the dispatcher.
        Application.Current.Dispatcher.Dispatch(async () => await Vm.GestisciSequenza(sequence));
    }

    private void AggiornaOrientamento(double height)
    {
        // The applied value is stored first, so OnSizeAllocated skips later allocations until the
        // global orientation changes again.
        OrientamentoSchermo = Globale.SchermoOrientamento;
        // A value equal to this lookup shows the vertical container; any other value shows the
        // horizontal one.
        if (OrientamentoSchermo == StringTable.Lookup(25243))
        {
            ContainerVerticale.IsVisible = true;
            ContainerOrizzontale.IsVisible = false;
            // The grid height is set only from a measured height.
            if (height > StateCodes.ToDouble(0))
                DataGrid_InfoVerticale.HeightRequest = height - StateCodes.ToDouble(50);
        }
        else
        {
            // The landscape grid takes the full height, with no fixed amount taken off as in the
            // vertical case.
            ContainerVerticale.IsVisible = false;
            ContainerOrizzontale.IsVisible = true;
            if (height > StateCodes.ToDouble(0))
                DataGrid_InfoOrizzontale.HeightRequest = height;
        }
    }

    /// <summary>
    /// The loader is added first but gets a raised ZIndex, so it draws above both layouts when
    /// visible. Each Crea method is called once per layout, because a view can have only one
    /// parent.
    /// </summary>
    private void InitializeComponent()
    {
        SetBinding(Page.TitleProperty, new Binding(StringTable.Lookup(25121)));

        var root = new Grid();

        var loader = new CustomLoader();
        loader.SetBinding(VisualElement.IsVisibleProperty, new Binding(StringTable.Lookup(25147)));
        loader.ZIndex = StateCodes.ToIndex(130);
        root.Children.Add(loader);

        // Portrait layout
        ContainerVerticale = new Grid
        {
            StyleId = StringTable.Lookup(25241),
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)
            },
            RowSpacing = StateCodes.ToDouble(45)
        };

        DataGrid_InfoVerticale = CreaDataGrid(StringTable.Lookup(25326));
        Grid.SetRow(DataGrid_InfoVerticale, 0);
        ContainerVerticale.Children.Add(DataGrid_InfoVerticale);

        var gridSchede = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            },
            ColumnSpacing = StateCodes.ToDouble(30),
            HeightRequest = StateCodes.ToDouble(5)
        };
        Grid.SetRow(gridSchede, 1);

        var riferimentiVerticale = CreaPulsanteRiferimenti();
        Grid.SetColumn(riferimentiVerticale, 0);
        gridSchede.Children.Add(riferimentiVerticale);

        var merciVerticale = CreaPulsanteMerci();
        Grid.SetColumn(merciVerticale, 1);
        gridSchede.Children.Add(merciVerticale);

        ContainerVerticale.Children.Add(gridSchede);

        var gridAzioni = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star)
            },
            ColumnSpacing = StateCodes.ToDouble(30),
            HeightRequest = StateCodes.ToDouble(5),
            Margin = new Thickness(StateCodes.ToDouble(30), StateCodes.ToDouble(0), StateCodes.ToDouble(30), StateCodes.ToDouble(30))
        };
        Grid.SetRow(gridAzioni, 2);

        var primaImmagineVerticale = CreaPulsantePrimaImmagine();
        Grid.SetColumn(primaImmagineVerticale, 0);
        gridAzioni.Children.Add(primaImmagineVerticale);

        var secondaImmagineVerticale = CreaPulsanteSecondaImmagine();
        Grid.SetColumn(secondaImmagineVerticale, 1);
        gridAzioni.Children.Add(secondaImmagineVerticale);

        var azioneVerticale = CreaPulsanteAzione();
        Grid.SetColumn(azioneVerticale, 2);
        gridAzioni.Children.Add(azioneVerticale);

        var fineVerticale = CreaPulsanteFine();
        Grid.SetColumn(fineVerticale, 3);
        gridAzioni.Children.Add(fineVerticale);

        ContainerVerticale.Children.Add(gridAzioni);
        root.Children.Add(ContainerVerticale);

        // Landscape layout
        ContainerOrizzontale = new Grid
        {
            StyleId = StringTable.Lookup(25335),
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(StateCodes.ToDouble(15), GridUnitType.Absolute))
            },
            RowSpacing = StateCodes.ToDouble(45)
        };

        DataGrid_InfoOrizzontale = CreaDataGrid(StringTable.Lookup(25306));
        Grid.SetColumn(DataGrid_InfoOrizzontale, 0);
        ContainerOrizzontale.Children.Add(DataGrid_InfoOrizzontale);

        var bordoPulsanti = new Border
        {
            Margin = new Thickness(StateCodes.ToDouble(0), StateCodes.ToDouble(22), StateCodes.ToDouble(22), StateCodes.ToDouble(22))
        };
        Grid.SetColumn(bordoPulsanti, 1);
        bordoPulsanti.SetAppThemeColor(
            VisualElement.BackgroundColorProperty,
            Color.Parse(StringTable.Lookup(25983)),
            (Color)TrovaRisorsa(StringTable.Lookup(25973)));

        var pulsanti = new VerticalStackLayout
        {
            Spacing = StateCodes.ToDouble(4),
            Padding = new Thickness(StateCodes.ToDouble(4)),
            VerticalOptions = LayoutOptions.Fill
        };

        pulsanti.Children.Add(CreaPulsanteRiferimenti());
        pulsanti.Children.Add(CreaPulsanteMerci());

        var azioneOrizzontale = CreaPulsanteAzione();
        azioneOrizzontale.HeightRequest = StateCodes.ToDouble(5);
        pulsanti.Children.Add(azioneOrizzontale);

        var primaImmagineOrizzontale = CreaPulsantePrimaImmagine();
        primaImmagineOrizzontale.HeightRequest = StateCodes.ToDouble(5);
        pulsanti.Children.Add(primaImmagineOrizzontale);

        var secondaImmagineOrizzontale = CreaPulsanteSecondaImmagine();
        secondaImmagineOrizzontale.HeightRequest = StateCodes.ToDouble(5);
        pulsanti.Children.Add(secondaImmagineOrizzontale);

        var fineOrizzontale = CreaPulsanteFine();
        fineOrizzontale.HeightRequest = StateCodes.ToDouble(5);
        pulsanti.Children.Add(fineOrizzontale);

        bordoPulsanti.Content = pulsanti;
        ContainerOrizzontale.Children.Add(bordoPulsanti);
        root.Children.Add(ContainerOrizzontale);

        Content = root;
    }

    /// <summary>
    /// Both data grids get the same ItemsSource path, so the two layouts always show the same rows.
    /// </summary>
    private static CustomDataGrid CreaDataGrid(string nome)
    {
        var dataGrid = new CustomDataGrid
        {
            StyleId = nome,
            Margin = new Thickness(StateCodes.ToDouble(0)),
            VerticalOptions = LayoutOptions.Start
        };
        dataGrid.SetBinding(CustomDataGrid.ItemsSourceProperty, new Binding(StringTable.Lookup(25148)));
        return dataGrid;
    }

    private static Button CreaPulsanteRiferimenti()
    {
        // The text and border colour come from one binding, so they change together.
        var button = new Button
        {
            Text = Labels.RIFERIMENTI,
            BackgroundColor = Colors.Transparent
        };
        button.SetBinding(Button.TextColorProperty, new Binding(StringTable.Lookup(25140)));
        button.SetBinding(Button.BorderColorProperty, new Binding(StringTable.Lookup(25140)));
        button.SetBinding(VisualElement.IsVisibleProperty, new Binding(StringTable.Lookup(25119)));
        button.SetBinding(Button.CommandProperty, new Binding(StringTable.Lookup(25184)));
        button.BorderWidth = StateCodes.ToDouble(24);
        return button;
    }

    private static Button CreaPulsanteMerci()
    {
        var button = new Button
        {
            Text = Labels.MERCI,
            BackgroundColor = Colors.Transparent
        };
        button.SetBinding(Button.TextColorProperty, new Binding(StringTable.Lookup(25164)));
        button.SetBinding(Button.BorderColorProperty, new Binding(StringTable.Lookup(25164)));
        button.SetBinding(VisualElement.IsVisibleProperty, new Binding(StringTable.Lookup(25181)));
        button.SetBinding(Button.CommandProperty, new Binding(StringTable.Lookup(26028)));
        button.BorderWidth = StateCodes.ToDouble(24);
        return button;
    }

    private static ImageButton CreaPulsantePrimaImmagine()
    {
        var button = new ImageButton
        {
            Source = ImageSource.FromFile(StringTable.Lookup(26038))
        };
        button.SetBinding(ImageButton.CommandProperty, new Binding(StringTable.Lookup(25986)));
        return button;
    }

    private static ImageButton CreaPulsanteSecondaImmagine()
    {
        var button = new ImageButton
        {
            Source = ImageSource.FromFile(StringTable.Lookup(26083)),
            BackgroundColor = Colors.IndianRed
        };
        button.SetBinding(ImageButton.CommandProperty, new Binding(StringTable.Lookup(26105)));
        button.SetBinding(VisualElement.IsEnabledProperty, new Binding(StringTable.Lookup(26051)));
        return button;
    }

    private static Button CreaPulsanteAzione()
    {
        // Text, visibility, colour and command are all bound, so the view model drives this button
        // entirely.
        var button = new Button();
        button.SetBinding(Button.TextProperty, new Binding(StringTable.Lookup(26076)));
        button.SetBinding(VisualElement.IsVisibleProperty, new Binding(StringTable.Lookup(25903)));
        button.SetBinding(VisualElement.BackgroundColorProperty, new Binding(StringTable.Lookup(25919)));
        button.SetBinding(Button.CommandProperty, new Binding(StringTable.Lookup(25865)));
        button.MinimumWidthRequest = StateCodes.ToDouble(18);
        return button;
    }

    private static Button CreaPulsanteFine()
    {
        // The background is read from resources once, at creation, so unlike the themed border it
        // does not follow later theme changes.
        var button = new Button
        {
            Text = Labels.Fine,
            BackgroundColor = (Color)TrovaRisorsa(StringTable.Lookup(25884)),
            TextColor = Colors.Black
        };
        button.SetBinding(Button.CommandProperty, new Binding(StringTable.Lookup(25876)));
        return button;
    }

    private static object TrovaRisorsa(string chiave)
    {
        // The ResourceDictionary indexer throws if the key is missing, and the callers' Color cast
        // fails if the entry is another type.
        return Application.Current.Resources[chiave];
    }
}
