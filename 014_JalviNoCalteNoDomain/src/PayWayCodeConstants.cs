/*
 * Declares two shared read-only pay-way code strings, KCC and KDC.
 */
namespace JalviNo.CalteNo.Domain
{
	public class PayWayCodeConstants
	{
		public PayWayCodeConstants()
		{
		}

		public static readonly string KCC = "KCC";
		public static readonly string KDC = "KDC";
	}
}
