using UnityEngine;

/// <summary>
/// The save and load of the player's data on this device, over the sign-in service: the player's
/// tables (through GameDatabase, EncryptedPlayerPrefs "userAllData") and the day dungeon records.
/// </summary>
public static class GPGServiceDataManager
{
	public static bool CheckLogin()
	{
		return Social.localUser.authenticated;
	}

	/// <summary>
	/// Saves the player's tables; 0, the only type the game asks for, saves them all.
	/// </summary>
	public static void OnlyPrefabSave(int saveType)
	{
		GameDatabase.GetInstance().SaveAllData();
	}

	/// <summary>
	/// Loads back the saved tables from their AES bytes (AesEncrypt.EncryptStringToBytes_Aes of the
	/// "userAllData" text).
	/// </summary>
	public static void LoadPlayerPrefsDataLoad(byte[] encrypted)
	{
		string json = AesEncrypt.Instance.DecryptStringFromBytes_Aes(encrypted);
		GameDatabase.GetInstance().LoadAllData(json);
	}

	public static void DayDungeonItemClaSave()
	{
		EncryptedPlayerPrefs.SetString("DayDungeonItem", GameDatabase.GetInstance().gInfoValue.DayDungeonItem.ToString());
	}

	public static void DayDungeonCurrentClaSave()
	{
		EncryptedPlayerPrefs.SetString("DayDungeonCurrent", GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent.ToString());
	}
}
