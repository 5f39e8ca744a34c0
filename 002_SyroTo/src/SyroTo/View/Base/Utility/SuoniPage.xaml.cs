/*
 * Builds the page in code: three sound buttons and an end button, each command bound by path to
 * the view model, which becomes the binding context.
 */
using SyroTo.ViewModel.Base.Utility;

namespace SyroTo.View.Base.Utility;

public class SuoniPage : ContentPage
{
    private readonly SuoniViewModel viewModel;
    public SuoniPage(SuoniViewModel Vm)
    {
        InitializeComponent();
        // Bindings made in InitializeComponent resolve once the context is assigned here.
        BindingContext = viewModel = Vm;
    }

    /// <summary>
    /// The end button's background comes from page resources, else application resources, else
    /// stays default.
    /// </summary>
    private void InitializeComponent()
    {
        SetBinding(TitleProperty, new Binding(StringTable.Lookup(23880)));

        var layout = new VerticalStackLayout();
        layout.SetValue(StackBase.SpacingProperty, StateCodes.ToDouble(12));
        layout.SetValue(StackBase.VerticalOptionsProperty, LayoutOptions.Center);
        layout.SetValue(StackBase.HorizontalOptionsProperty, LayoutOptions.Center);

        var okButton = CreateSoundButton(Labels.Suona_Ok, StringTable.Lookup(23901));
        okButton.SetValue(BackgroundColorProperty, Colors.Green);
        layout.Children.Add(okButton);

        var errorButton = CreateSoundButton(Labels.Suona_Errore, StringTable.Lookup(41290));
        errorButton.SetValue(BackgroundColorProperty, Colors.IndianRed);
        layout.Children.Add(errorButton);

        var warningButton = CreateSoundButton(Labels.Suona_Avvertimento, StringTable.Lookup(41302));
        layout.Children.Add(warningButton);

        var endButton = new Button();
        endButton.SetValue(Button.TextProperty, Labels.Fine);
        endButton.SetValue(MaximumWidthRequestProperty, StateCodes.ToDouble(19));
        endButton.SetValue(MaximumHeightRequestProperty, StateCodes.ToDouble(14));
        string backgroundKey = StringTable.Lookup(41140);
        if (Resources.TryGetValue(backgroundKey, out var background)
            || (Application.Current != null && Application.Current.Resources.TryGetValue(backgroundKey, out background)))
        {
            endButton.SetValue(BackgroundColorProperty, background);
        }
        endButton.SetValue(Button.TextColorProperty, Colors.Black);
        endButton.SetBinding(Button.CommandProperty, new Binding(StringTable.Lookup(41105)));
        layout.Children.Add(endButton);

        Content = layout;
    }

    /// <summary>
    /// Shared sizing and binding for the sound buttons; callers set the colour afterwards.
    /// </summary>
    private static Button CreateSoundButton(string text, string commandPath)
    {
        var button = new Button();
        button.SetValue(Button.TextProperty, text);
        button.SetValue(MaximumWidthRequestProperty, StateCodes.ToDouble(16));
        button.SetValue(MinimumWidthRequestProperty, StateCodes.ToDouble(41));
        button.SetValue(MaximumHeightRequestProperty, StateCodes.ToDouble(18));
        button.SetValue(MinimumHeightRequestProperty, StateCodes.ToDouble(14));
        button.SetBinding(Button.CommandProperty, new Binding(commandPath));
        return button;
    }
}
