#pragma warning disable 1591

namespace Honeywell.BarcodeReader {
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
	}
}
#pragma warning restore 1591
