using UnityEngine;

/// <summary>
/// A panel of the ads and shop tab (tap_ads_list): ScrollView-Panel_Video (GameManager.aInit),
/// the rewards for watching and for following links, and ScrollView-Panel_InApp
/// (GameManager.aInit_cash), the things bought with money. aInfo are its rows; WeekMountTicketTime
/// the time left of the weekly (0) and monthly (1) tickets.
/// </summary>
public class ADSInit : MonoBehaviour
{
	public ADSInfo[] aInfo;
	public WeekMountTicket[] WeekMountTicketTime;

	void Awake()
	{
		for (int i = 0; i < aInfo.Length; i++)
		{
			aInfo[i].number = i;
			aInfo[i].owner = this;
		}
		for (int i = 0; i < WeekMountTicketTime.Length; i++)
		{
			WeekMountTicketTime[i].ticketType = i;
		}
	}

	void OnEnable()
	{
		InitData();
		OnlyPurchasCheck();
	}

	/// <summary>Every row shows the player's state again.</summary>
	public void InitData()
	{
		for (int i = 0; i < aInfo.Length; i++)
		{
			aInfo[i].SetData();
		}
		for (int i = 0; i < WeekMountTicketTime.Length; i++)
		{
			WeekMountTicketTime[i].TextAdd();
		}
	}

	/// <summary>
	/// Hides the buy buttons of what can be had only once and is had: the beginner packs (their
	/// purchase count in PlayerPrefs under the product id) and the fingers the player owns.
	/// </summary>
	public void OnlyPurchasCheck()
	{
		ButtonInAppBuy[] buttons = GetComponentsInChildren<ButtonInAppBuy>();
		for (int i = 0; i < buttons.Length; i++)
		{
			string id = buttons[i].productName;
			bool had;
			switch (id)
			{
			case "com.mobs.beginnerpack":
			case "com.mobs.beginnerset00":
			case "com.mobs.beginnerset1":
			case "com.mobs.beginnerset2":
			case "com.mobs.beginnerset3":
				had = PlayerPrefs.GetInt(id) > 0;
				break;
			case "com.mobs.sword_magicfinger1":
				had = GameDatabase.GetInstance().DictionaryGetData("userData0", 15) == "1";
				break;
			case "com.mobs.sword_mindfinger":
				had = GameDatabase.GetInstance().DictionaryGetData("userData0", 16) == "1";
				break;
			case "com.mobs.sword_angelfinger":
				had = GameDatabase.GetInstance().DictionaryGetData("userData0", 35) == "1";
				break;
			default:
				had = false;
				break;
			}
			if (had)
			{
				NGUITools.SetActive(buttons[i].gameObject, false);
			}
		}
	}
}
