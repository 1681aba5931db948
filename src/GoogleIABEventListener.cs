using UnityEngine;

namespace Prime31
{
	// The game's listener on the billing events. A successful purchase of the product under way
	// (nowId) keeps its token and signature and switches on InappPaySenderObject, whose
	// InappPaySender2 sends them to the server; a failed one grants nothing.
	public class GoogleIABEventListener
	{
		public static string nowId = string.Empty;
		public static string purToken = string.Empty;
		public static string purSnt = string.Empty;
		public static GameObject InappPaySenderObject;

		public static void Listen()
		{
			GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		}

		static void purchaseSucceededEvent(GooglePurchase purchase)
		{
			Debug.Log("purchaseSucceededEvent: " + purchase.productId);
			if (purchase.productId != nowId)
			{
				return;
			}
			purToken = purchase.purchaseToken;
			purSnt = purchase.signature;
			NGUITools.SetActive(InappPaySenderObject, true);
		}

		static void purchaseFailedEvent(string error, int response)
		{
			Debug.Log("purchaseFailedEvent: " + error + " (" + response + ")");
		}
	}
}
