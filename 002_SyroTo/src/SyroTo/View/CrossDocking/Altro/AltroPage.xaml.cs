/*
 * A code-built MAUI page that shows a loading overlay and a centred column of three command
 * buttons, all bound to the injected view model. The constructor builds the visual tree before
 * setting the binding context, so every binding resolves once the context is assigned. While the
 * page is visible it subscribes to the shared shortcut detector and passes each detected sequence
 * to the view model. It unsubscribes when it disappears.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using SyroTo.Classi.CustomControls;
using static SyroTo.Classi.Globale;
using SyroTo.ViewModel.CrossDocking.Altro;
using System.Linq;

namespace SyroTo.View.CrossDocking.Altro;

public class AltroPage : ContentPage
{
	/// <summary>
	/// Kept as a typed field so the shortcut handler can call the view model without casting
	/// BindingContext.
	/// </summary>
	readonly AltroViewModel viewModel;
	public AltroPage(AltroViewModel Vm)
	{
		BuildLayout();
		BindingContext = viewModel = Vm;
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // SequenceDetected is static, so it holds a reference to this page until OnDisappearing
        // removes the handler. Subscribing again without that removal would run the handler twice
        // per sequence.
        ShortcutDetector.SequenceDetected += OnSequenceDetected;
    }

    protected override void OnDisappearing()
    {
        ShortcutDetector.SequenceDetected -= OnSequenceDetected;
        base.OnDisappearing();
    }
    /// <summary>
    /// The sequence string is passed on unchanged; the view model decides what it triggers.
    /// </summary>
    void OnSequenceDetected(object s, string seq)
    {
        viewModel.ExecuteFromShortcut(seq);
    }

    void BuildLayout()
    {
        var root = new Grid();

        // The title, the loader's visibility and the button commands are bound through paths taken
        // from the string table.
        this.SetBinding(TitleProperty, StringTable.Lookup(16720));

        var loader = new CustomLoader();
        loader.SetBinding(VisualElement.IsVisibleProperty, StringTable.Lookup(16547));
        // The loader and the button column both sit in the grid's single default cell. This
        // z-index orders the loader relative to the buttons.
        loader.SetValue(VisualElement.ZIndexProperty, StateCodes.ToIndex(130));
        root.Children.Add(loader);

        var buttons = new VerticalStackLayout();
        buttons.SetValue(StackBase.SpacingProperty, StateCodes.ToDouble(12));
        buttons.SetValue(Microsoft.Maui.Controls.View.VerticalOptionsProperty, LayoutOptions.Center);
        buttons.SetValue(Microsoft.Maui.Controls.View.HorizontalOptionsProperty, LayoutOptions.Center);

        var printUnitsButton = new Button();
        printUnitsButton.SetValue(Button.TextProperty, Labels.Stampe_Udm);
        // The first two buttons use the same size limits; the finish button uses its own set.
        printUnitsButton.SetValue(VisualElement.MaximumHeightRequestProperty, StateCodes.ToDouble(13));
        printUnitsButton.SetValue(VisualElement.MinimumHeightRequestProperty, StateCodes.ToDouble(14));
        printUnitsButton.SetValue(VisualElement.MinimumWidthRequestProperty, StateCodes.ToDouble(15));
        printUnitsButton.SetValue(VisualElement.MaximumWidthRequestProperty, StateCodes.ToDouble(16));
        printUnitsButton.SetBinding(Button.CommandProperty, StringTable.Lookup(19965));
        buttons.Children.Add(printUnitsButton);

        var characteristicsButton = new Button();
        characteristicsButton.SetValue(Button.TextProperty, Labels.Caratteristiche);
        characteristicsButton.SetValue(VisualElement.MaximumHeightRequestProperty, StateCodes.ToDouble(13));
        characteristicsButton.SetValue(VisualElement.MinimumHeightRequestProperty, StateCodes.ToDouble(14));
        characteristicsButton.SetValue(VisualElement.MinimumWidthRequestProperty, StateCodes.ToDouble(15));
        characteristicsButton.SetValue(VisualElement.MaximumWidthRequestProperty, StateCodes.ToDouble(16));
        characteristicsButton.SetBinding(Button.CommandProperty, StringTable.Lookup(19923));
        buttons.Children.Add(characteristicsButton);

        var finishButton = new Button();
        finishButton.SetValue(Button.TextProperty, Labels.Fine);
        finishButton.SetValue(VisualElement.MaximumHeightRequestProperty, StateCodes.ToDouble(17));
        finishButton.SetValue(VisualElement.MinimumWidthRequestProperty, StateCodes.ToDouble(18));
        finishButton.SetValue(VisualElement.MaximumWidthRequestProperty, StateCodes.ToDouble(19));
        // The resource background is applied only when an application exists and the key is found;
        // otherwise the button keeps its default background. The black text colour below is set in
        // either case.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(StringTable.Lookup(19763), out var background))
            finishButton.SetValue(VisualElement.BackgroundColorProperty, background);
        finishButton.SetValue(Button.TextColorProperty, Colors.Black);
        finishButton.SetBinding(Button.CommandProperty, StringTable.Lookup(19723));
        buttons.Children.Add(finishButton);

        root.Children.Add(buttons);
        Content = root;
    }
}
