using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// The state of one city floor, on the floor's button beside its CityButtonMng; its floor number
/// is its place in CityManager.city_state. Read from the floor's row of CityAbility.CityData, where
/// c_build_time (end of a construction, 0 when none) and c_time (next production ready, 0 when the
/// building does not produce yet) are server times; GameManager ticks CreateTime and FreeProdTime
/// once a second.
/// </summary>
public class CityState : MonoBehaviour
{
	/// <summary>A building stands on this floor.</summary>
	public bool nowCity;
	/// <summary>The building is being built or upgraded.</summary>
	public bool createBool;
	/// <summary>Seconds left to the end of the construction.</summary>
	public long mCity_svTim;
	/// <summary>Shown when a construction finished, until the floor is selected.</summary>
	public GameObject CreateNotice;
	public UILabel lab_level;
	/// <summary>Time left to the next production.</summary>
	public UILabel lab_fpTime;
	public UISprite fp_reward_icon;
	/// <summary>The production waiting to be collected (CityFreeItemGet).</summary>
	public GameObject fp_reward_obj;
	/// <summary>ON/OFF of the outer wall's ability (building 1).</summary>
	[SerializeField]
	private UILabel lab_c1OnOff;

	/// <summary>The production is running.</summary>
	public bool mFreeProduce;
	/// <summary>Seconds left to the next production.</summary>
	public long mFreeProducedTime;
	/// <summary>Productions waiting to be collected.</summary>
	public int mFreeProducedItem;
	/// <summary>Seconds one production takes at the building's level.</summary>
	public long def_cbTime;
	/// <summary>Server time the next production is ready.</summary>
	public long temp_fProdTime_sv;

	int cIdx;
	int cCity;
	int cLevel;
	long buildEnd;

	/// <summary>Finds this floor's row; cIdx, cCity and cLevel follow it (0 when the floor is not bought).</summary>
	JSONObject FloorRow()
	{
		cIdx = System.Array.IndexOf(GameManager.CityMng.city_state, this);
		cCity = 0;
		cLevel = 0;
		JSONArray cityData = CityAbility.getInstance().CityData;
		if (cityData != null)
		{
			for (int i = 0; i < cityData.Length; i++)
			{
				if (int.Parse(cityData[i].Obj["c_idx"].Str) == cIdx)
				{
					cCity = int.Parse(cityData[i].Obj["c_city"].Str);
					cLevel = int.Parse(cityData[i].Obj["c_level"].Str);
					return cityData[i].Obj;
				}
			}
		}
		return null;
	}

	public void CityStateInfo()
	{
		JSONObject row = FloorRow();
		nowCity = cCity > 0;
		if (nowCity)
		{
			GameManager.StringBuilderRemove();
			lab_level.text = GameManager.sb.Append("Lv").Append(cLevel).ToString();
		}
		else
		{
			lab_level.text = string.Empty;
		}

		buildEnd = nowCity ? long.Parse(row["c_build_time"].Str) : 0L;
		createBool = buildEnd > 0;
		if (createBool)
		{
			// A construction that ended while the game was closed finishes on the next tick.
			mCity_svTim = buildEnd - NetworkManager.Instance.mSvTime;
			if (mCity_svTim < 0)
			{
				mCity_svTim = 0;
			}
			GameManager.CityMng.MapCityCreateProgressStart(cIdx);
			if (cIdx == GameManager.CityMng.mNowCityFloor)
			{
				GameManager.CityMng.BottomCityCreateProgressStart();
			}
		}
		else
		{
			mCity_svTim = 0;
		}
		City1_AbilityOnOff();
		FreeProducedInfo();
	}

	/// <summary>One second of construction; at the end the server is told ("upFinish").</summary>
	public void CreateTime()
	{
		mCity_svTim--;
		if (cIdx == GameManager.CityMng.mNowCityFloor)
		{
			GameManager.CityMng.CityProgress(mCity_svTim < 0 ? 0 : mCity_svTim, buildEnd);
		}
		if (mCity_svTim <= 0)
		{
			createBool = false;
			mCity_svTim = 0;
			NGUITools.SetActive(CreateNotice, true);
			GameManager.CityMng.MapCityCreateProgressStop(cIdx);
			if (cIdx == GameManager.CityMng.mNowCityFloor)
			{
				GameManager.CityMng.BottomCityCreateProgressStop();
			}
			NetworkManager.Instance.CityUpdateSender(cIdx, cCity, cLevel, "upFinish");
		}
	}

	/// <summary>The construction was finished at once with diamonds.</summary>
	public void InstanSuccess()
	{
		createBool = false;
		mCity_svTim = 0;
		GameManager.CityMng.MapCityCreateProgressStop(cIdx);
		GameManager.CityMng.BottomCityCreateProgressStop();
		CityStateInfo();
	}

	/// <summary>An upgrade was ordered; CityStateInfo then reads the new construction.</summary>
	public void UpdateReady()
	{
		NGUITools.SetActive(CreateNotice, false);
		createBool = false;
		mCity_svTim = 0;
	}

	/// <summary>
	/// The production of a producing building (FreeProducedCity): running until c_time, or ready
	/// to collect when c_time has passed.
	/// </summary>
	public void FreeProducedInfo()
	{
		JSONObject row = FloorRow();
		long c_time = cCity > 0 ? long.Parse(row["c_time"].Str) : 0L;
		if (c_time > 0 && CityAbility.getInstance().FreeProducedCity(cCity))
		{
			GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
			string abilityFile = GameDatabase.sb.Append("city_ability_").Append(cCity - 1).ToString();
			// The ability table holds the minutes one production takes, by level.
			def_cbTime = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(abilityFile)[cLevel - 1]) * 60;
			temp_fProdTime_sv = c_time;
			GameManager.StringBuilderRemove();
			fp_reward_icon.spriteName = GameManager.sb.Append("city").Append(cCity).Append("_fp_Reward").ToString();
			fp_reward_icon.MakePixelPerfect();
			mFreeProducedTime = c_time - NetworkManager.Instance.mSvTime;
			if (mFreeProducedTime > 0)
			{
				mFreeProduce = true;
				mFreeProducedItem = 0;
				NGUITools.SetActive(fp_reward_obj, false);
				lab_fpTime.text = TimeText(mFreeProducedTime);
			}
			else
			{
				FreeProduceReady();
			}
		}
		else
		{
			mFreeProduce = false;
			mFreeProducedTime = 0;
			mFreeProducedItem = 0;
			def_cbTime = 0;
			temp_fProdTime_sv = 0;
			lab_fpTime.text = string.Empty;
			fp_reward_icon.spriteName = "No";
			NGUITools.SetActive(fp_reward_obj, false);
		}
	}

	/// <summary>One second of production.</summary>
	public void FreeProdTime()
	{
		mFreeProducedTime--;
		if (mFreeProducedTime <= 0)
		{
			FreeProduceReady();
		}
		else
		{
			lab_fpTime.text = TimeText(mFreeProducedTime);
		}
	}

	void FreeProduceReady()
	{
		mFreeProduce = false;
		mFreeProducedTime = 0;
		mFreeProducedItem = 1;
		lab_fpTime.text = string.Empty;
		NGUITools.SetActive(fp_reward_obj, true);
	}

	/// <summary>The production was collected: the next one starts, as the server's new c_time.</summary>
	public void FreeItemAddComple()
	{
		mFreeProducedItem = 0;
		NGUITools.SetActive(fp_reward_obj, false);
		mFreeProducedTime = def_cbTime;
		temp_fProdTime_sv = NetworkManager.Instance.mSvTime + def_cbTime;
		mFreeProduce = true;
		lab_fpTime.text = TimeText(mFreeProducedTime);
	}

	/// <summary>Shows whether the outer wall's ability is on ("c1_abilityOfOff" 0) on its floor.</summary>
	public void City1_AbilityOnOff()
	{
		FloorRow();
		if (cCity == 1)
		{
			lab_c1OnOff.text = EncryptedPlayerPrefs.GetInt("c1_abilityOfOff") == 0 ? "ON" : "OFF";
		}
		else
		{
			lab_c1OnOff.text = string.Empty;
		}
	}

	string TimeText(long sec)
	{
		return string.Format("{0:00}:{1:00}:{2:00}", sec / 3600, sec % 3600 / 60, sec % 60);
	}
}
