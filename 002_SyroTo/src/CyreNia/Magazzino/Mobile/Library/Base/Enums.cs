/*
 * Declares ModalitaBarcodeEnum, a three-value enum numbered 0 to 2.
 */
namespace CyreNia.Magazzino.Mobile.Library.Base
{
	public class Enums
	{
 

		public enum ModalitaBarcodeEnum
		{
			Standard			= 0,
			IdClienteSoloInStampa = 1,
			IdClienteFull = 2
		}
	}
}
