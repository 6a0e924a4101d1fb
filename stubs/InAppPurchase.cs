// Stand-in for the console's in-app purchase service. There is no store here: every purchase answers
// "not purchased". Only a test's own call to SetPaidForTest makes the next purchase of a product
// answer paid.
using System.Collections.Generic;

namespace Sce.PlayStation.Core.Services
{
	public class InAppPurchaseDialog
	{
		static readonly List<string> paidProducts = new List<string>();

		// Asks to buy the product; true when it was paid.
		public bool Purchase(string productLabel)
		{
			return paidProducts.Remove(productLabel);
		}

		// For tests only: the next Purchase of this product answers paid.
		public static void SetPaidForTest(string productLabel)
		{
			paidProducts.Add(productLabel);
		}
	}
}
