// Stand-in for the ZXing.Net.Maui package (no registry here serves it): UseBarcodeReader, the only
// member the app calls, and the ZXing.Net.Maui namespace it names in using lines. Nothing is defined
// in namespace ZXing, which belongs to the served ZXing.Net package.
namespace ZXing.Net.Maui.Controls
{
	/// <summary>Registers the barcode reader on the app builder.</summary>
	public static class CameraViewExtensions
	{
		/// <summary>Returns the same builder: the app shows no camera view, so there is nothing to register.</summary>
		public static MauiAppBuilder UseBarcodeReader(this MauiAppBuilder builder) => builder;
	}
}

namespace ZXing.Net.Maui
{
	/// <summary>Marks the namespace; the app uses none of its members.</summary>
	internal static class NamespaceMarker { }
}
