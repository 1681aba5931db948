// Stand-in for Prime31's GooglePurchase: a completed purchase as billing reports it.
namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
		public string developerPayload;
		public string purchaseToken;
		public string signature;
	}
}
