using UnityEngine;

/// <summary>
/// The share button of the option popup: whether sharing pays again (the "share" pref holds the
/// Unix time it does, 5 hours after the last paid share) or how long until it does.
/// </summary>
public class FriendUrlShare : MonoBehaviour
{
	[SerializeField] UILabel lab_time;
	[SerializeField] GameObject obj_reward;

	void OnEnable()
	{
		ShareSetData();
	}

	public void ShareSetData()
	{
		long now = Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now);
		long next = 0;
		if (PlayerPrefs.GetString("share") != string.Empty)
		{
			next = System.Int64.Parse(PlayerPrefs.GetString("share"));
		}

		if (now >= next)
		{
			lab_time.text = string.Empty;
			NGUITools.SetActive(obj_reward, true);
		}
		else
		{
			long left = next - now;
			lab_time.text = string.Format("{0:00}:{1:00}:{2:00}", left / 3600, left % 3600 / 60, left % 60);
			NGUITools.SetActive(obj_reward, false);
		}
	}
}
