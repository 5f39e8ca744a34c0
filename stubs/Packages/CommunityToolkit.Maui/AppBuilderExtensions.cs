// Stand-in for the CommunityToolkit.Maui package (no registry here serves it):
// UseMauiCommunityToolkit and its Options, the only start-up members the app calls.
namespace CommunityToolkit.Maui;

/// <summary>Registers the toolkit on the app builder.</summary>
public static class AppBuilderExtensions
{
	/// <summary>Lets <paramref name="options"/> set the toolkit options and returns the same builder.
	/// Nothing needs registering here: popups and behaviours work without handlers.</summary>
	public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder, Action<Options>? options = null)
	{
		ArgumentNullException.ThrowIfNull(builder);
		options?.Invoke(new Options());
		return builder;
	}
}

/// <summary>Toolkit options set at start-up.</summary>
public class Options
{
	/// <summary>Whether the snackbar is enabled on Windows (as last set through <see cref="SetShouldEnableSnackbarOnWindows"/>).</summary>
	internal static bool ShouldEnableSnackbarOnWindows { get; private set; }

	/// <summary>Stores whether the snackbar is to be enabled on Windows; nothing else reads it here.</summary>
	public void SetShouldEnableSnackbarOnWindows(bool value) => ShouldEnableSnackbarOnWindows = value;
}
