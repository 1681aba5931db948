/*
 * Each time this object is enabled, it sends the second purchase step to NetworkManager: the
 * stored payload, the URL-escaped purchase token and the other value kept by the Google billing
 * listener.
 */
using UnityEngine;

using Prime31;


public class InappPaySender2 : MonoBehaviour
{
	void OnEnable()
	{	
		string str1 = NetworkManager.mPayLoad;
		
		string str2 = GoogleIABEventListener.purToken; 
		string str3 = GoogleIABEventListener.purSnt;
		string payToken = WWW.EscapeURL(str2);
		
		Debug.LogWarning("------------------InappPaySender 2 --------------------");
		Debug.LogWarning("payLoad===> :" + str1);
		
		NetworkManager.Instance.InappPaySender2(GameManager.ONE * 2, GameManager.ONE, str1, payToken, str3);
		
		
	}
}
