using UnityEngine;

/// <summary>
/// A row of an ADSInit panel (its number set by the panel). In the video panel: 2 the page like
/// (userData0 19), 3 the cafe link (userData0 24), once each, and 4 the angel finger bought with a
/// video ("buff_angel_time" seconds left). In the shop panel: 0 the magic finger, 1 the mind finger
/// (owned: userData0 15, 16; a free one from a video lasts "VideoFreeMagicFinger" /
/// "VideoFreeMindFinger" seconds).
/// </summary>
public class ADSInfo : MonoBehaviour
{
	public int number;
	public ADSInit owner;

	public UILabel reTime;
	[SerializeField] GameObject obj_complete;

	bool Cash { get { return owner == GameManager.aInit_cash; } }

	public void SetData()
	{
		if (Cash)
		{
			if (number <= 1)
			{
				Finger();
			}
			return;
		}
		switch (number)
		{
		case 2:
			NGUITools.SetActive(obj_complete, GameDatabase.GetInstance().DictionaryGetData("userData0", 19) == "1");
			break;
		case 3:
			NGUITools.SetActive(obj_complete, GameDatabase.GetInstance().DictionaryGetData("userData0", 24) == "1");
			break;
		case 4:
			int left = EncryptedPlayerPrefs.GetInt("buff_angel_time");
			bool owned = GameDatabase.GetInstance().DictionaryGetData("userData0", 35) == "1";
			reTime.text = (left > 0 && !owned) ? string.Format("{0:00} : {1:00}", left % 3600 / 60, left % 60) : string.Empty;
			NGUITools.SetActive(obj_complete, owned);
			break;
		}
	}

	/// <summary>Whether the row's finger is owned (bought or held by a period pass), or how long a free one lasts.</summary>
	public void Finger()
	{
		bool magic = number == 0;
		bool owned = GameDatabase.GetInstance().DictionaryGetData("userData0", magic ? 15 : 16) == "1"
			|| (magic ? NetworkManager.Instance.m_period_magicfinger : NetworkManager.Instance.m_period_mindfinger);
		int free = EncryptedPlayerPrefs.GetInt(magic ? "VideoFreeMagicFinger" : "VideoFreeMindFinger");

		NGUITools.SetActive(obj_complete, owned);
		reTime.text = (!owned && free > 0) ? string.Format("{0:00} : {1:00}", free / 60, free % 60) : string.Empty;
	}

	/// <summary>The finger is bought: a free one from a video ends, the row shows it owned.</summary>
	public void FreeFingerStopAndBuyStart()
	{
		EncryptedPlayerPrefs.SetInt(number == 0 ? "VideoFreeMagicFinger" : "VideoFreeMindFinger", 0);
		Finger();
	}
}
