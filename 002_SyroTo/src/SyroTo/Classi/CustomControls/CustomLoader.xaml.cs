/*
 * Builds a full-size loading overlay in code: the constructor calls the populator, which fills a
 * grid with a theme-dependent background, centers a running activity indicator in it and makes the
 * grid the view's content.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Converters;

namespace SyroTo.Classi.CustomControls;

public class CustomLoader : ContentView
{

	public CustomLoader () 
	{
		this.CustomLoader_Populator();
	}

	void CustomLoader_Populator()
	{
		var colorConverter = new ColorTypeConverter();

		var grid = new Grid
		{
			HorizontalOptions = LayoutOptions.Fill,
			VerticalOptions = LayoutOptions.Fill
		};
		// The first color applies in the light theme and the second in the dark theme, both parsed
		// from strings with the invariant culture.
		grid.SetAppThemeColor(VisualElement.BackgroundColorProperty,
			(Color)colorConverter.ConvertFromInvariantString(StringTable.Lookup(61232)),
			(Color)colorConverter.ConvertFromInvariantString(StringTable.Lookup(61188)));

		var activityIndicator = new ActivityIndicator();
		// The indicator keeps its default color unless an application exists and its resources
		// contain the looked-up key.
		if (Application.Current != null && Application.Current.Resources.TryGetValue(StringTable.Lookup(61281), out var indicatorColor))
		{
			activityIndicator.SetValue(ActivityIndicator.ColorProperty, indicatorColor);
		}
		activityIndicator.HorizontalOptions = LayoutOptions.Center;
		activityIndicator.VerticalOptions = LayoutOptions.Center;
		// Visibility is parsed from a looked-up string by the visibility converter rather than
		// assigned a literal.
		activityIndicator.IsVisible = (bool)new VisualElement.VisibilityConverter().ConvertFromInvariantString(StringTable.Lookup(61311));
		activityIndicator.IsRunning = true;
		activityIndicator.SetValue(VisualElement.TranslationYProperty, StateCodes.ToDouble(78));
		activityIndicator.SetValue(VisualElement.ScaleProperty, StateCodes.ToDouble(79));

		grid.Children.Add(activityIndicator);
		this.Content = grid;
	}
}
