/*
 * Builds a centred menu page in code: a loader overlay plus a stack of buttons whose commands bind
 * by path to the view model. While the page is on screen, shortcut sequences from the shared
 * detector are passed to that view model.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using SyroTo.Classi;
using SyroTo.Classi.CustomControls;

namespace SyroTo.View.Spedizioni.ListeCaricoScarico;

public class MenuSpListeCaricoScaricoPage : ContentPage
{
    private readonly ViewModel.Spedizioni.ListeCaricoScarico.MenuSpListeCaricoScaricoViewModel vm;
    public MenuSpListeCaricoScaricoPage(ViewModel.Spedizioni.ListeCaricoScarico.MenuSpListeCaricoScaricoViewModel Vm)
    {
        InitializeComponent();
        // The view model is also kept in a field so shortcut sequences reach it without casting
        // BindingContext.
        BindingContext = vm = Vm;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The command bindings are hidden, so the menu is driven by the keyboard shortcuts while
        // it is on screen.
        Globale.ShortcutDetector.SequenceDetected += OnSequenceDetected;
    }

    protected override void OnDisappearing()
    {
        // Without this removal the handler keeps firing off-screen, and each later appearance adds
        // another subscription.
        Globale.ShortcutDetector.SequenceDetected -= OnSequenceDetected;
        base.OnDisappearing();
    }

    private void OnSequenceDetected(object? sender, string sequence) => vm.OnSequenceDetected(sequence);

    private void InitializeComponent()
    {
        var root = new Grid();

        SetBinding(TitleProperty, new Binding(StringTable.Lookup(9344)));

        var loader = new CustomLoader();
        loader.SetBinding(VisualElement.IsVisibleProperty, new Binding(StringTable.Lookup(10051)));
        loader.ZIndex = StateCodes.ToIndex(130);
        root.Children.Add(loader);

        var menu = new VerticalStackLayout
        {
            Spacing = StateCodes.ToDouble(12),
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center
        };

        menu.Children.Add(CreateMenuButton(Labels.Carico, StringTable.Lookup(10585)));
        menu.Children.Add(CreateMenuButton(Labels.Scarico, StringTable.Lookup(10371)));
        menu.Children.Add(CreateMenuButton(Labels.Ritiro, StringTable.Lookup(10440)));

        var endButton = new Button
        {
            Text = Labels.Fine,
            MaximumHeightRequest = StateCodes.ToDouble(17),
            MinimumWidthRequest = StateCodes.ToDouble(18),
            MaximumWidthRequest = StateCodes.ToDouble(19)
        };
        endButton.SetValue(VisualElement.BackgroundColorProperty, Application.Current.Resources[StringTable.Lookup(10255)]);
        endButton.TextColor = Colors.Black;
        endButton.SetBinding(Button.CommandProperty, new Binding(StringTable.Lookup(10340)));
        menu.Children.Add(endButton);

        root.Children.Add(menu);
        Content = root;
    }

    private static Button CreateMenuButton(string text, string commandPath)
    {
        var button = new Button
        {
            Text = text,
            MaximumHeightRequest = StateCodes.ToDouble(13),
            MinimumHeightRequest = StateCodes.ToDouble(14),
            MinimumWidthRequest = StateCodes.ToDouble(15),
            MaximumWidthRequest = StateCodes.ToDouble(16)
        };
        // The path resolves against the page's BindingContext, which is the view model.
        button.SetBinding(Button.CommandProperty, new Binding(commandPath));
        return button;
    }
}
