// Stand-in for Prime31's Google Play billing plugin (GoogleIAB): records each purchase and consume and answers unpaid.
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIAB
	{
		// What the game asked, in order: product ids bought and consumed.
		public static readonly List<string> purchaseRequests = new List<string>();
		public static readonly List<string> consumeRequests = new List<string>();

		// Set only by SimulatePurchaseSucceededForTest; taken by the next purchase.
		static GooglePurchase succeedNext;

		// A purchase is cancelled by the user (Google's response 1), unless a test has armed the next one.
		public static void purchaseProduct(string sku, string developerPayload = "")
		{
			purchaseRequests.Add(sku);
			GooglePurchase purchase = succeedNext;
			succeedNext = null;
			if (purchase == null)
			{
				GoogleIABManager.OnPurchaseFailed("User canceled.", 1);
				return;
			}
			purchase.productId = sku;
			purchase.developerPayload = developerPayload;
			GoogleIABManager.OnPurchaseSucceeded(purchase);
		}

		public static void consumeProduct(string sku)
		{
			consumeRequests.Add(sku);
		}

		// Test entry point: the next purchaseProduct succeeds with this token and signature.
		public static void SimulatePurchaseSucceededForTest(string purchaseToken, string signature)
		{
			succeedNext = new GooglePurchase { purchaseToken = purchaseToken, signature = signature };
		}
	}
}
