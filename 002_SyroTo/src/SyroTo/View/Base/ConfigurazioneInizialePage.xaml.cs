/*
 * Builds a page in code with four bound text fields and a confirm button stacked in a grid. The
 * page binds to the view model it is given, and ShortcutDetector.SoloShortcutAttivi is true only
 * while the page is shown.
 */
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using SyroTo.ViewModel.Base;
using static SyroTo.Classi.Globale;
using SyroTo.Classi.CustomControls;
using SyroTo.View;

namespace SyroTo.View.Base;

public class ConfigurazioneInizialePage : ContentPage
{
    readonly ConfigurazioneInizialeViewModel viewModel;
    public ConfigurazioneInizialePage(ConfigurazioneInizialeViewModel Vm)
	{
		InitializeComponent();
		BindingContext = viewModel = Vm;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        ShortcutDetector.SoloShortcutAttivi = true;
    }

    protected override void OnDisappearing()
    {
        // Clearing the flag here stops it from outliving the page.
        ShortcutDetector.SoloShortcutAttivi = false;
        base.OnDisappearing();
    }

    void InitializeComponent()
    {
        this.SetBinding(TitleProperty, StringTable.Lookup(20558));

        var griglia = new Grid
        {
            RowDefinitions = new RowDefinitionCollection(
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)),
            RowSpacing = StateCodes.ToDouble(29),
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(StateCodes.ToDouble(29))
        };

        AggiungiCampo(griglia, 0, StringTable.Lookup(20544), StringTable.Lookup(20544));
        AggiungiCampo(griglia, 1, StringTable.Lookup(20568), StringTable.Lookup(21416));
        AggiungiCampo(griglia, 2, StringTable.Lookup(21420), StringTable.Lookup(21436));
        AggiungiCampo(griglia, 3, StringTable.Lookup(21424), StringTable.Lookup(21401));

        var conferma = new Button
        {
            Text = StringTable.Lookup(21444),
            Margin = new Thickness(StateCodes.ToDouble(29)),
            TextColor = Colors.White,
            FontAttributes = FontAttributes.Bold,
            FontFamily = StringTable.Lookup(21470),
            CornerRadius = StateCodes.ToIndex(131),
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button))
        };
        conferma.SetBinding(Button.CommandProperty, StringTable.Lookup(21472));
        Grid.SetRow(conferma, 4);
        griglia.Children.Add(conferma);

        Content = griglia;
    }

    /// <summary>
    /// Puts one Tbox in the given grid row, with its text bound to the given path.
    /// </summary>
    static void AggiungiCampo(Grid griglia, int riga, string percorso, string segnaposto)
    {
        var campo = new Tbox();
        campo.SetBinding(Tbox.TestoProperty, percorso);
        Grid.SetRow(campo, riga);
        campo.SetValue(Tbox.PlaceHolderProperty, segnaposto);
        griglia.Children.Add(campo);
    }
}
