using Prime31;

// Starts an in-app purchase with the billing plugin; GoogleIABEventListener takes its answer.
public class InAppMng
{
	// The server's payload for this purchase (NetworkManager.mPayLoad) goes along as the developer payload.
	public static void ProductPurchased(string purId)
	{
		GoogleIABEventListener.Listen();
		GoogleIAB.purchaseProduct(purId, NetworkManager.mPayLoad);
	}
}
