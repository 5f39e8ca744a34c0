/*
 * A page, laid out in code, binds its title, loader, barcode box and three command buttons to the
 * view model it is given. While shown, it forwards scans from two barcode events to
 * viewModel.BarCodeRilevato and key sequences to viewModel.ShortcutDetected. It detaches all of
 * these handlers when it disappears.
 */
using SyroTo.Classi.CustomControls;
using static SyroTo.Classi.Globale;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.CrossDocking.Altro;

namespace SyroTo.View.CrossDocking.Altro;

public partial class UdmCaratteristicheSelezionePage : ContentPage
{
    /// <summary>
    /// The same instance is the BindingContext, and the scan and shortcut handlers call it
    /// directly.
    /// </summary>
    private readonly UdmCaratteristicheSelezioneViewModel viewModel;

    public UdmCaratteristicheSelezionePage(UdmCaratteristicheSelezioneViewModel Vm)
    {
        InitializeComponent();
        // Layout runs before BindingContext is assigned; the path-based bindings made there
        // resolve once the context is set.
        ApplyLayout();
        BindingContext = viewModel = Vm;
    }

    private void ApplyLayout()
    {
        this.SetBinding(TitleProperty, StringTable.Lookup(18821));

        Loader.SetBinding(IsVisibleProperty, StringTable.Lookup(18942));
        Loader.ZIndex = StateCodes.ToIndex(130);

        // TwoWay, so text typed into the box reaches the view model property and values set there
        // show in the box.
        BarcodeBox.SetBinding(Tbox.TestoProperty, new Binding(StringTable.Lookup(18935), BindingMode.TwoWay));
        BarcodeBox.SetValue(Tbox.PlaceHolderProperty, Labels.Barcode);
        BarcodeBox.MaximumWidthRequest = StateCodes.ToDouble(52);
        BarcodeBox.Margin = new Thickness(StateCodes.ToDouble(12), StateCodes.ToDouble(0));

        ButtonsGrid.ColumnDefinitions = new ColumnDefinitionCollection(
            new ColumnDefinition(GridLength.Star),
            new ColumnDefinition(new GridLength(StateCodes.ToDouble(24), GridUnitType.Star)),
            new ColumnDefinition(GridLength.Star));
        ButtonsGrid.ColumnSpacing = StateCodes.ToDouble(4);
        ButtonsGrid.Margin = new Thickness(StateCodes.ToDouble(30), StateCodes.ToDouble(0), StateCodes.ToDouble(30), StateCodes.ToDouble(30));
        ButtonsGrid.HeightRequest = StateCodes.ToDouble(5);

        ImageCommandButton.Source = ImageSource.FromFile(StringTable.Lookup(18895));
        ImageCommandButton.SetBinding(ImageButton.CommandProperty, StringTable.Lookup(22924));

        ReportButton.Text = Labels.Riporta;
        ReportButton.SetBinding(Button.CommandProperty, StringTable.Lookup(23013));

        FinishButton.Text = Labels.Fine;
        // The color is applied only when the resource is found; otherwise the button keeps its
        // default background.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(StringTable.Lookup(22982), out var finishBackground))
            FinishButton.SetValue(BackgroundColorProperty, finishBackground);
        FinishButton.SetBinding(Button.CommandProperty, StringTable.Lookup(22999));
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Each subscription here is removed in OnDisappearing, so the static events stop
        // forwarding scans to a hidden page.
        BarcodeReceiver.OnScann += OnScan;

        MainActivity.BarcodeScanned += MainActivityBarcodeScanned;

        // The flag stays true only while this page is shown, and OnDisappearing resets it after
        // removing the handler.
        ShortcutDetector.SoloShortcutAttivi = true;
        ShortcutDetector.SequenceDetected += ShortcutDetected;
    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= OnScan;
        MainActivity.BarcodeScanned -= MainActivityBarcodeScanned;

        ShortcutDetector.SequenceDetected -= ShortcutDetected;
        ShortcutDetector.SoloShortcutAttivi = false;
        base.OnDisappearing();
    }

    private void MainActivityBarcodeScanned(string data)
    {
        // Runs off the calling thread so the scan event returns at once; BarCodeRilevato therefore
        // starts off the UI thread, and its exceptions are not observed here.
        Task.Run(async () => await viewModel.BarCodeRilevato(data));
    }

    private void OnScan(string data, string dataType)
    {
        // dataType is ignored; only the scanned text reaches the view model.
        Task.Run(async () => await viewModel.BarCodeRilevato(data));
    }

    void ShortcutDetected(object sender, string sequence)
    {
        // Unlike scans, this runs on the thread that raised the event.
        viewModel.ShortcutDetected(sequence);
    }
}
