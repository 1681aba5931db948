using UnityEngine;

/// <summary>
/// The popup that says a tab has opened (GameManager.TapUnLockPopUpNoti): it shows the part
/// "tap0" … "tap4" of the tab openTapNumber; GameManager hides the others before it opens.
/// </summary>
public class TapUnLockNotice : MonoBehaviour
{
	public int openTapNumber;

	void OnEnable()
	{
		string tapName = "tap" + openTapNumber;
		Transform[] trs = GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < trs.Length; i++)
		{
			if (trs[i].name == tapName)
			{
				NGUITools.SetActive(trs[i].gameObject, true);
			}
		}
	}
}
