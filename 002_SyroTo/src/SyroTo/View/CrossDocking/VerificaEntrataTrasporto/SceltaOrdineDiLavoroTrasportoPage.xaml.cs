/*
 * Builds a MAUI page in code with two alternative layouts of the same data grid and command
 * buttons, all bound to the view model passed to the constructor. Only one layout is visible at a
 * time, chosen by screen orientation. OnSizeAllocated compares the stored orientation with
 * Globale.SchermoOrientamento and only then swaps container visibility and resizes the visible
 * grid. While the page is shown it subscribes to two barcode sources and a shortcut detector.
 * Scans are forwarded to LetturaBarcode on a thread-pool task, and detected sequences go to
 * ButtonVisualizzaInfo. OnDisappearing removes these handlers, so a hidden page gets no events.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Converters;
using SyroTo.Classi;
using SyroTo.Classi.CustomControls;
using SyroTo.Platforms.Receiver;
using SyroTo.ViewModel.CrossDocking.VerificaEntrataTrasporto;

namespace SyroTo.View.CrossDocking.VerificaEntrataTrasporto;

public class SceltaOrdineDiLavoroTrasportoPage : ContentPage
{
    private readonly SceltaOrdineDiLavoroTrasportoViewModel Vm;
    private string orientamento;
    private Grid ContainerVerticale;
    private CustomDataGrid DataGrid_InfoVerticale;
    private Grid ContainerOrizzontale;
    private CustomDataGrid DataGrid_InfoOrizzontale;
    
	public SceltaOrdineDiLavoroTrasportoPage(SceltaOrdineDiLavoroTrasportoViewModel Vm)
	{
        // This must run first because it creates the containers and grids that
        // AggiornaOrientamento dereferences; bindings resolve once BindingContext is assigned just
        // after.
        InitializeComponent();
        BindingContext = this.Vm = Vm;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Layout fires on every size change, so this skips zero-height passes and unchanged
        // orientations. Because orientamento starts null, the first allocation with a positive
        // height always applies a layout.
        if (height <= 0 || orientamento == Globale.SchermoOrientamento) return;
        AggiornaOrientamento(height);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += MainActivity_BarcodeScanned;
        Globale.ShortcutDetector.SequenceDetected += ShortcutDetector_SequenceDetected;
    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= MainActivity_BarcodeScanned;
        Globale.ShortcutDetector.SequenceDetected -= ShortcutDetector_SequenceDetected;
        base.OnDisappearing();
    }

    private void BarcodeReceiver_OnScann(string barcode, string tipo)
    {
        // The async call is started without awaiting its task, so the scan event returns at once
        // and exceptions from LetturaBarcode are not observed here.
        Task.Run(async () => await Vm.LetturaBarcode(barcode));
    }

    private void MainActivity_BarcodeScanned(string obj)
    {
        Task.Run(async () => await Vm.LetturaBarcode(obj));
    }
    private void ShortcutDetector_SequenceDetected(object? sender, string message)
    {
        Vm.ButtonVisualizzaInfo(message);
    }

    void AggiornaOrientamento(double height)
    {
        orientamento = Globale.SchermoOrientamento;
        // In the matching branch the grid is shortened to leave room for the button rows below it.
        // In the other branch the buttons sit in a side column, so the grid keeps the full height.
        if (orientamento == StringTable.Lookup(6264))
        {
            ContainerVerticale.IsVisible = true;
            ContainerOrizzontale.IsVisible = false;
            if (height > StateCodes.ToDouble(0)) DataGrid_InfoVerticale.HeightRequest = height - StateCodes.ToDouble(50);
        }
        else
        {
            ContainerVerticale.IsVisible = false;
            ContainerOrizzontale.IsVisible = true;
            if (height > StateCodes.ToDouble(0)) DataGrid_InfoOrizzontale.HeightRequest = height;
        }
    }

    void InitializeComponent()
    {
        this.SetBinding(TitleProperty, new Binding(StringTable.Lookup(7933)));

        var loader = new CustomLoader { ZIndex = StateCodes.ToIndex(130) };
        loader.SetBinding(IsVisibleProperty, new Binding(StringTable.Lookup(7927)));

        // Layout verticale
        DataGrid_InfoVerticale = new CustomDataGrid
        {
            Margin = new Thickness(StateCodes.ToDouble(0)),
            VerticalOptions = LayoutOptions.Start
        };
        DataGrid_InfoVerticale.SetBinding(CustomDataGrid.ItemsSourceProperty, new Binding(StringTable.Lookup(7880)));

        var pulsantiVerticali = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(StateCodes.ToDouble(24), GridUnitType.Star)),
                new ColumnDefinition(new GridLength(StateCodes.ToDouble(30), GridUnitType.Star)),
                new ColumnDefinition(new GridLength(StateCodes.ToDouble(24), GridUnitType.Star))
            },
            ColumnSpacing = StateCodes.ToDouble(30),
            Margin = new Thickness(StateCodes.ToDouble(30), StateCodes.ToDouble(0))
        };
        var sinistraVerticale = NuovoImageButton(7872, 7891);
        sinistraVerticale.HeightRequest = StateCodes.ToDouble(5);
        pulsantiVerticali.Add(sinistraVerticale, 0, 0);
        pulsantiVerticali.Add(NuovoButtonInfo(), 1, 0);
        var destraVerticale = NuovoImageButton(7778, 7807);
        destraVerticale.HeightRequest = StateCodes.ToDouble(5);
        pulsantiVerticali.Add(destraVerticale, 2, 0);

        var comandiVerticali = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            },
            ColumnSpacing = StateCodes.ToDouble(30),
            HeightRequest = StateCodes.ToDouble(5),
            Margin = new Thickness(StateCodes.ToDouble(30), StateCodes.ToDouble(0), StateCodes.ToDouble(30), StateCodes.ToDouble(30))
        };
        comandiVerticali.Add(NuovoImageButton(7749, 7761), 0, 0);
        comandiVerticali.Add(NuovoImageButton(25010, 24970), 1, 0);
        comandiVerticali.Add(NuovoButtonVerde(), 2, 0);
        comandiVerticali.Add(NuovoButtonRisorsa(), 3, 0);

        ContainerVerticale = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)
            },
            RowSpacing = StateCodes.ToDouble(45)
        };
        ContainerVerticale.Add(DataGrid_InfoVerticale, 0, 0);
        ContainerVerticale.Add(pulsantiVerticali, 0, 1);
        ContainerVerticale.Add(comandiVerticali, 0, 2);

        // Layout orizzontale
        DataGrid_InfoOrizzontale = new CustomDataGrid
        {
            Margin = new Thickness(StateCodes.ToDouble(0)),
            VerticalOptions = LayoutOptions.Start
        };
        DataGrid_InfoOrizzontale.SetBinding(CustomDataGrid.ItemsSourceProperty, new Binding(StringTable.Lookup(7880)));

        var buttonInfoOrizzontale = NuovoButtonInfo();
        buttonInfoOrizzontale.HeightRequest = StateCodes.ToDouble(5);

        var frecceOrizzontali = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            },
            ColumnSpacing = StateCodes.ToDouble(30)
        };
        var sinistraOrizzontale = NuovoImageButton(7872, 7891);
        sinistraOrizzontale.HeightRequest = StateCodes.ToDouble(5);
        frecceOrizzontali.Add(sinistraOrizzontale, 0, 0);
        var destraOrizzontale = NuovoImageButton(7778, 7807);
        destraOrizzontale.HeightRequest = StateCodes.ToDouble(5);
        frecceOrizzontali.Add(destraOrizzontale, 1, 0);

        var primoComando = NuovoImageButton(7749, 7761);
        primoComando.HeightRequest = StateCodes.ToDouble(5);
        var secondoComando = NuovoImageButton(25010, 24970);
        secondoComando.HeightRequest = StateCodes.ToDouble(5);
        var buttonVerde = NuovoButtonVerde();
        buttonVerde.HeightRequest = StateCodes.ToDouble(5);
        var buttonRisorsa = NuovoButtonRisorsa();
        buttonRisorsa.HeightRequest = StateCodes.ToDouble(5);

        var colonnaComandi = new VerticalStackLayout
        {
            Spacing = StateCodes.ToDouble(4),
            Padding = new Thickness(StateCodes.ToDouble(28)),
            VerticalOptions = LayoutOptions.Fill
        };
        colonnaComandi.Add(buttonInfoOrizzontale);
        colonnaComandi.Add(frecceOrizzontali);
        colonnaComandi.Add(primoComando);
        colonnaComandi.Add(secondoComando);
        colonnaComandi.Add(buttonVerde);
        colonnaComandi.Add(buttonRisorsa);

        var bordoComandi = new Border
        {
            Margin = new Thickness(StateCodes.ToDouble(0), StateCodes.ToDouble(22), StateCodes.ToDouble(22), StateCodes.ToDouble(22)),
            Content = colonnaComandi
        };
        var coloreChiaro = new ColorTypeConverter().ConvertFromInvariantString(StringTable.Lookup(25052));
        bordoComandi.SetAppTheme<object>(BackgroundColorProperty, coloreChiaro, Risorsa(StringTable.Lookup(24874)));

        ContainerOrizzontale = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(StateCodes.ToDouble(15), GridUnitType.Absolute))
            },
            RowSpacing = StateCodes.ToDouble(45)
        };
        ContainerOrizzontale.Add(DataGrid_InfoOrizzontale, 0, 0);
        ContainerOrizzontale.Add(bordoComandi, 1, 0);

        var root = new Grid();
        root.Add(loader);
        root.Add(ContainerVerticale);
        root.Add(ContainerOrizzontale);
        Content = root;
    }

    /// <summary>
    /// Both arguments are string table keys: one for the image file and one for the command's
    /// binding path on the view model.
    /// </summary>
    static ImageButton NuovoImageButton(int sorgente, int comando)
    {
        var button = new ImageButton { Source = ImageSource.FromFile(StringTable.Lookup(sorgente)) };
        button.SetBinding(ImageButton.CommandProperty, new Binding(StringTable.Lookup(comando)));
        return button;
    }

    static Button NuovoButtonInfo()
    {
        var button = new Button();
        button.SetBinding(Button.TextProperty, new Binding(StringTable.Lookup(7736)));
        button.SetBinding(BackgroundColorProperty, new Binding(StringTable.Lookup(7689)));
        button.SetBinding(Button.CommandProperty, new Binding(StringTable.Lookup(7705)));
        return button;
    }

    static Button NuovoButtonVerde()
    {
        var button = new Button
        {
            Text = StringTable.Lookup(24988),
            BackgroundColor = Colors.Green
        };
        button.SetBinding(Button.CommandProperty, new Binding(StringTable.Lookup(24981)));
        return button;
    }

    static Button NuovoButtonRisorsa()
    {
        var button = new Button
        {
            Text = StringTable.Lookup(25086),
            TextColor = Colors.Black
        };
        button.SetValue(BackgroundColorProperty, Risorsa(StringTable.Lookup(25073)));
        button.SetBinding(Button.CommandProperty, new Binding(StringTable.Lookup(25033)));
        return button;
    }

    static object Risorsa(string chiave)
    {
        // Application.Current must be set when these buttons are built, since it is dereferenced
        // without a check.
        return Application.Current.Resources[chiave];
    }
}
