// Stand-in for the CommunityToolkit.Maui package (no registry here serves it): the XAML namespace
// mapping, and the namespaces the app only names in using lines (Alerts, Core.Extensions).
using Microsoft.Maui.Controls;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Behaviors")]

namespace CommunityToolkit.Maui.Alerts
{
	/// <summary>Marks the namespace; the app uses none of its members (Toast, Snackbar).</summary>
	internal static class NamespaceMarker { }
}

namespace CommunityToolkit.Maui.Core.Extensions
{
	/// <summary>Marks the namespace; the app uses none of its members.</summary>
	internal static class NamespaceMarker { }
}
