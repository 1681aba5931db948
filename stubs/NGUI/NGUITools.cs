// Stand-in for NGUI's NGUITools: SetActive switches a game object on or off.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
			go.SetActive(state);
	}
}
