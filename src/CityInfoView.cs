using UnityEngine;

/// <summary>
/// The detail popup of the selected floor's building (CityManager.CityInfoViewPopUp sets cIdx,
/// cCity, cLevel before opening it): icon, level and name, ability, and for a producing building
/// the switch of its "production ready" notification.
/// </summary>
public class CityInfoView : MonoBehaviour
{
	public int cIdx;
	public int cCity;
	public int cLevel;

	[SerializeField]
	private UISprite c_icon;
	[SerializeField]
	private UILabel c_lvName;
	[SerializeField]
	private UILabel c_ability;
	/// <summary>The notification switch, shown only for the producing buildings.</summary>
	[SerializeField]
	private GameObject fp_push_obj;
	[SerializeField]
	private UILabel fp_push_text;

	void OnEnable()
	{
		int section = CityAbility.getInstance().CityBuildingChangeLevelSection(cCity, cLevel);
		GameManager.StringBuilderRemove();
		c_icon.spriteName = GameManager.sb.Append(cCity).Append("-").Append(section).ToString();
		c_icon.MakePixelPerfect();
		GameManager.StringBuilderRemove();
		c_lvName.text = GameManager.sb.Append("Lv").Append(cLevel).Append(", ")
			.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list")[cCity - 1]).ToString();
		c_ability.text = GameManager.CityMng.ReturnCityAbility(cIdx, cCity, cLevel).Replace("\\n", "\n");

		NGUITools.SetActive(fp_push_obj, CityAbility.getInstance().FreeProducedCity(cCity));
		PushText();
	}

	/// <summary>
	/// Switches the notification for this building type (kept as "city_fp_push" + cCity, 1 on):
	/// on schedules it for the production's end, off cancels it.
	/// </summary>
	public void FpPushOnOff()
	{
		string key = "city_fp_push" + cCity;
		if (EncryptedPlayerPrefs.GetInt(key) == 1)
		{
			EncryptedPlayerPrefs.SetInt(key, 0);
			LocalNotification.CancelNotification(cCity);
		}
		else
		{
			EncryptedPlayerPrefs.SetInt(key, 1);
			GameManager.CityMng.CityFreeProducPush(cCity);
		}
		PushText();
	}

	void PushText()
	{
		fp_push_text.text = EncryptedPlayerPrefs.GetInt("city_fp_push" + cCity) == 1 ? "ON" : "OFF";
	}
}
