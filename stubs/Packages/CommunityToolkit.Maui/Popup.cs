// Stand-in for the CommunityToolkit.Maui package (no registry here serves it):
// Popup and Popup<T>, the views a popup shows; closing one ends the task of ShowPopupAsync.
using CommunityToolkit.Maui.Extensions;

namespace CommunityToolkit.Maui.Views;

/// <summary>A view shown over the current page by
/// <see cref="PopupExtensions.ShowPopupAsync{TResult}(Page, View, IPopupOptions?, CancellationToken)"/>.</summary>
public class Popup : ContentView
{
	/// <summary>Creates a popup centred on the page.</summary>
	public Popup()
	{
		HorizontalOptions = LayoutOptions.Center;
		VerticalOptions = LayoutOptions.Center;
	}

	/// <summary>The page showing this popup, while it is shown.</summary>
	internal IPopupHost? Host { get; set; }

	/// <summary>Closes the popup without a result.</summary>
	public virtual Task CloseAsync(CancellationToken token = default) => CloseCoreAsync(null, token);

	/// <summary>Closes the popup through its page, handing <paramref name="result"/> to the waiting task.</summary>
	private protected Task CloseCoreAsync(object? result, CancellationToken token)
	{
		if (token.IsCancellationRequested)
			return Task.FromCanceled(token);
		return Host is { } host
			? host.CloseAsync(result, dismissed: false)
			: Task.FromException(new InvalidOperationException($"{GetType().Name} is not shown, so it cannot be closed."));
	}
}

/// <summary>A popup whose closing gives a result of type <typeparamref name="T"/>.</summary>
public class Popup<T> : Popup
{
	/// <summary>Closes the popup; the task of ShowPopupAsync then gives <paramref name="result"/>.</summary>
	public virtual Task CloseAsync(T result, CancellationToken token = default) => CloseCoreAsync(result, token);
}

/// <summary>What shows a popup and can close it.</summary>
internal interface IPopupHost
{
	/// <summary>Closes the popup once; later calls do nothing.</summary>
	Task CloseAsync(object? result, bool dismissed);
}
