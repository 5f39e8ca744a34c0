// Stand-in for the CommunityToolkit.Maui package (no registry here serves it):
// IPopupOptions and PopupOptions, the look of the page that shows a popup.
using Microsoft.Maui.Controls.Shapes;

namespace CommunityToolkit.Maui;

/// <summary>How a popup is shown.</summary>
public interface IPopupOptions
{
	/// <summary>Outline of the popup's frame; null gives a plain rectangle.</summary>
	Shape? Shape { get; }

	/// <summary>Shadow of the popup's frame; null gives none.</summary>
	Shadow? Shadow { get; }

	/// <summary>Colour of the page laid over the page below.</summary>
	Color PageOverlayColor { get; }

	/// <summary>Whether a tap outside the popup (or the back button) closes it.</summary>
	bool CanBeDismissedByTappingOutsideOfPopup { get; }
}

/// <summary>Bindable <see cref="IPopupOptions"/>, with the toolkit's defaults.</summary>
public class PopupOptions : BindableObject, IPopupOptions
{
	/// <summary>Bindable property of <see cref="Shape"/>.</summary>
	public static readonly BindableProperty ShapeProperty = BindableProperty.Create(nameof(Shape), typeof(Shape), typeof(PopupOptions),
		defaultValueCreator: _ => new RoundRectangle { CornerRadius = 20, StrokeThickness = 2, Stroke = Colors.LightGray });

	/// <summary>Bindable property of <see cref="Shadow"/>.</summary>
	public static readonly BindableProperty ShadowProperty = BindableProperty.Create(nameof(Shadow), typeof(Shadow), typeof(PopupOptions),
		defaultValueCreator: _ => new Shadow { Brush = Colors.Black, Offset = new Point(20, 20), Radius = 40, Opacity = 0.8f });

	/// <summary>Bindable property of <see cref="PageOverlayColor"/>.</summary>
	public static readonly BindableProperty PageOverlayColorProperty = BindableProperty.Create(nameof(PageOverlayColor), typeof(Color), typeof(PopupOptions),
		defaultValueCreator: _ => Colors.Black.WithAlpha(0.3f));

	/// <summary>Bindable property of <see cref="CanBeDismissedByTappingOutsideOfPopup"/>.</summary>
	public static readonly BindableProperty CanBeDismissedByTappingOutsideOfPopupProperty = BindableProperty.Create(
		nameof(CanBeDismissedByTappingOutsideOfPopup), typeof(bool), typeof(PopupOptions), true);

	/// <inheritdoc/>
	public Shape? Shape { get => (Shape?)GetValue(ShapeProperty); set => SetValue(ShapeProperty, value); }

	/// <inheritdoc/>
	public Shadow? Shadow { get => (Shadow?)GetValue(ShadowProperty); set => SetValue(ShadowProperty, value); }

	/// <inheritdoc/>
	public Color PageOverlayColor { get => (Color)GetValue(PageOverlayColorProperty); set => SetValue(PageOverlayColorProperty, value); }

	/// <inheritdoc/>
	public bool CanBeDismissedByTappingOutsideOfPopup
	{
		get => (bool)GetValue(CanBeDismissedByTappingOutsideOfPopupProperty);
		set => SetValue(CanBeDismissedByTappingOutsideOfPopupProperty, value);
	}
}
