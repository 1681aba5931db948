// Stand-in for Prime31's GoogleIABManager: the billing events a purchase raises.
using System;

namespace Prime31
{
	public static class GoogleIABManager
	{
		/// <summary>
		/// Raised here inside purchaseProduct itself; real billing answers later, asynchronously.
		/// </summary>
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;

		internal static void OnPurchaseSucceeded(GooglePurchase purchase)
		{
			if (purchaseSucceededEvent != null)
				purchaseSucceededEvent(purchase);
		}

		internal static void OnPurchaseFailed(string error, int response)
		{
			if (purchaseFailedEvent != null)
				purchaseFailedEvent(error, response);
		}
	}
}
