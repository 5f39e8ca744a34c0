/*
 * A page whose title, loading indicator and menu button commands are bound by path to the view
 * model it receives as its binding context; layout and bindings are set in code right after the
 * XAML loads. While the page is on screen, each key sequence the shortcut detector reports is
 * passed to that view model.
 */
using static SyroTo.Classi.Globale;
using SyroTo.ViewModel.Base.Utility;

namespace SyroTo.View.Base.Utility;

public partial class MenuUtilityPage : ContentPage
{
    private readonly MenuUtilityViewModel _viewModel; 

    public MenuUtilityPage(MenuUtilityViewModel Vm)
    {
        InitializeComponent();
        ApplyLayout();
        // The bindings made in ApplyLayout stay unresolved until this assignment gives them a
        // source; the field keeps a typed reference for forwarding sequences.
        BindingContext = _viewModel = Vm;
    }

    private void ApplyLayout()
    {
        SetBinding(TitleProperty, new Binding(StringTable.Lookup(23168)));

        Loader.SetBinding(IsVisibleProperty, new Binding(StringTable.Lookup(23188)));
        Loader.ZIndex = StateCodes.ToIndex(130);

        ButtonsLayout.Spacing = StateCodes.ToDouble(12);

        SetupMenuButton(BarcodeButton, Labels.Invio_Barcode_Asssistenza_A_Velvotra, StringTable.Lookup(24365));
        SetupMenuButton(SoundsButton, Labels.Suoni, StringTable.Lookup(24350));
        SetupMenuButton(PrinterButton, Labels.Associa_Stampante, StringTable.Lookup(24442));
        SetupMenuButton(WarehouseButton, Labels.Cambia_Magazzino_Attrezzatura, StringTable.Lookup(24401));

        EndButton.Text = Labels.Fine;
        EndButton.MaximumHeightRequest = StateCodes.ToDouble(17);
        EndButton.MinimumWidthRequest = StateCodes.ToDouble(18);
        EndButton.MaximumWidthRequest = StateCodes.ToDouble(19);
        EndButton.SetDynamicResource(BackgroundColorProperty, StringTable.Lookup(24216));
        EndButton.SetBinding(Button.CommandProperty, new Binding(StringTable.Lookup(24295)));
    }

    /// <summary>
    /// The four menu buttons share one set of size limits, while the end button gets its own sizes
    /// and background.
    /// </summary>
    private static void SetupMenuButton(Button button, string text, string commandPath)
    {
        button.Text = text;
        button.MaximumHeightRequest = StateCodes.ToDouble(13);
        button.MinimumHeightRequest = StateCodes.ToDouble(14);
        button.MinimumWidthRequest = StateCodes.ToDouble(15);
        button.MaximumWidthRequest = StateCodes.ToDouble(16);
        button.SetBinding(Button.CommandProperty, new Binding(commandPath));
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Pairing this with the removal in OnDisappearing means sequences reach the view model
        // only while this page is showing.
        ShortcutDetector.SequenceDetected += OnSequenceDetected; // Sottoscrizione
    }

    protected override void OnDisappearing()
    {
        ShortcutDetector.SequenceDetected -= OnSequenceDetected; // Disiscrizione
        base.OnDisappearing();
    }
    private void OnSequenceDetected(object? sender, string sequence)
    {
        _viewModel.OnSequenceDetected(sequence);
    }
}
