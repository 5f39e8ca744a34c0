// Stand-in for the CommunityToolkit.Maui package (no registry here serves it):
// TouchBehavior, reduced to a tap that runs Command; the long-press members are kept for XAML.
using System.Windows.Input;

namespace CommunityToolkit.Maui.Behaviors;

/// <summary>Runs <see cref="Command"/> when the element it is attached to is tapped. Like the toolkit's, it takes
/// the element's binding context unless it is given its own. Long presses are not detected here:
/// <see cref="LongPressCommand"/> and <see cref="LongPressDuration"/> are only stored.</summary>
public class TouchBehavior : Behavior<VisualElement>
{
	/// <summary>Bindable property of <see cref="Command"/>.</summary>
	public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TouchBehavior));

	/// <summary>Bindable property of <see cref="LongPressCommand"/>.</summary>
	public static readonly BindableProperty LongPressCommandProperty = BindableProperty.Create(nameof(LongPressCommand), typeof(ICommand), typeof(TouchBehavior));

	/// <summary>Bindable property of <see cref="LongPressDuration"/>.</summary>
	public static readonly BindableProperty LongPressDurationProperty = BindableProperty.Create(nameof(LongPressDuration), typeof(int), typeof(TouchBehavior), 500);

	readonly TapGestureRecognizer tap = new();
	VisualElement? element;

	/// <summary>Creates the behaviour.</summary>
	public TouchBehavior() => tap.Tapped += (_, _) => OnTapped();

	/// <summary>Command run on a tap.</summary>
	public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

	/// <summary>Command meant for a long press (not detected by this stand-in).</summary>
	public ICommand? LongPressCommand { get => (ICommand?)GetValue(LongPressCommandProperty); set => SetValue(LongPressCommandProperty, value); }

	/// <summary>Milliseconds a press must last to be a long press.</summary>
	public int LongPressDuration { get => (int)GetValue(LongPressDurationProperty); set => SetValue(LongPressDurationProperty, value); }

	protected override void OnAttachedTo(VisualElement bindable)
	{
		base.OnAttachedTo(bindable);
		element = bindable;
		if (!IsSet(BindingContextProperty))
			SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: bindable));
		if (bindable is View view)
			view.GestureRecognizers.Add(tap);
	}

	protected override void OnDetachingFrom(VisualElement bindable)
	{
		if (bindable is View view)
			view.GestureRecognizers.Remove(tap);
		RemoveBinding(BindingContextProperty);
		element = null;
		base.OnDetachingFrom(bindable);
	}

	/// <summary>Runs <see cref="Command"/> if the element is enabled and the command can run.</summary>
	void OnTapped()
	{
		if (element is { IsEnabled: true } && Command is { } command && command.CanExecute(null))
			command.Execute(null);
	}
}
