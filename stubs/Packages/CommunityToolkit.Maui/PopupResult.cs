// Stand-in for the CommunityToolkit.Maui package (no registry here serves it):
// IPopupResult and IPopupResult<T>, what ShowPopupAsync gives when the popup closes.
namespace CommunityToolkit.Maui.Core;

/// <summary>How a popup was closed.</summary>
public interface IPopupResult
{
	/// <summary>True when the popup was closed by a tap outside it (or the back button) rather than by its own code.</summary>
	bool WasDismissedByTappingOutsideOfPopup { get; }
}

/// <summary>How a popup was closed and the result it gave.</summary>
public interface IPopupResult<out T> : IPopupResult
{
	/// <summary>The result given to <c>Popup&lt;T&gt;.CloseAsync</c>; default when the popup closed without one.</summary>
	T? Result { get; }
}

/// <summary>Plain <see cref="IPopupResult{T}"/>.</summary>
internal sealed record PopupResult<T>(T? Result, bool WasDismissedByTappingOutsideOfPopup) : IPopupResult<T>;
