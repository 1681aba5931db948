using UnityEngine;

/// <summary>
/// The popup that says a tab has opened (GameManager.TapUnLockPopUpNoti): it shows the part
/// "tap0" … "tap4" of the tab openTapNumber; GameManager hides the others before it opens.
/// </summary>
public class TapUnLockNotice : MonoBehaviour
{
	public int openTapNumber;

	// The first copy is shown as it is made, before GameManager hides the parts and sets
	// openTapNumber (GameManager.BossAndTabUnlocks.cs:560-583); Start runs after that.
	void Start()
	{
		OnEnable();
	}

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
