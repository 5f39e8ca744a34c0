// Stand-in of the Honeywell scanner SDK (Honeywell.AIDC.CrossPlatform): the app only creates a
// reader and hands it on.
namespace Honeywell.AIDC.CrossPlatform;

public class BarcodeReader
{
}
