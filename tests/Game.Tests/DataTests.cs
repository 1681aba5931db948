/*
 * Checks how GameDatabase saves and loads as the game drives it. Values set with DictionarySetData
 * come back after Fresh.Relaunch only if a save of their table ran after them, and the login path
 * parses the saved JSON and reloads it from AES-encrypted bytes. A new player's defaults are
 * checked against a game server started for the test, and the aura crafting records are checked
 * for their field counts, their material stock and their save. Table reads the game's resource
 * text files and is shared with the other test files.
 */
using System;
using System.IO;
using Boomlagoon.JSON;
using Xunit;

// The player's data in GameDatabase: its save and load as the game calls them, a new player's
// tables, the crafting records and the hidden values.
public class DataTests
{
	/// <summary>
	/// Each line of the resource file is one value, so callers index the returned array by the
	/// table's key; the file is read from the Resources folder beside the test assembly.
	/// </summary>
	internal static string[] Table(string name)
	{
		return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt"));
	}

	[Fact]
	public void SetValuesAreReadBackOnTheNextLaunch()
	{
		Fresh.Launch();
		GameDatabase db = GameDatabase.GetInstance();
		db.DictionarySetData("userData3", 1, "4");
		GPGServiceDataManager.OnlyPrefabSave(0);
		// Set after OnlyPrefabSave(0), and userData3 is not saved again, so after the relaunch key
		// 2 reads the default "0" while key 1 keeps "4".
		db.DictionarySetData("userData3", 2, "9");
		db.DictionarySetData("userData0", 5, "1234");
		db.gInfoValue.DicDataPrefSave("userData0");
		db.DictionarySetData("userData13", 2, "7");
		db.gInfoValue.DicDataPrefSave("userData13");

		Fresh.Relaunch();
		db = GameDatabase.GetInstance();
		Assert.Equal("1234", db.DictionaryGetData("userData0", 5));
		Assert.Equal("7", db.DictionaryGetData("userData13", 2));
		Assert.Equal("4", db.DictionaryGetData("userData3", 1));
		Assert.Equal("0", db.DictionaryGetData("userData3", 2));
	}

	// The login reads the saved text as MapInfoRecv does and loads it back through its AES bytes.
	[Fact]
	public void TheLoginReadsAndReloadsTheSavedTables()
	{
		Fresh.Launch();
		GameDatabase db = GameDatabase.GetInstance();
		db.DictionarySetData("userData1", 2, "11");
		db.gInfoValue.DicDataPrefSave("userData1");
		string saved = EncryptedPlayerPrefs.GetString("userAllData");
		Assert.Equal("11", JSONObject.Parse(saved).GetObject("userData1").GetObject("value")["data2"].Str);

		// Changing the value in memory shows that the load overwrites it: the encrypted bytes of
		// the saved text bring back "11".
		db.DictionarySetData("userData1", 2, "12");
		GPGServiceDataManager.LoadPlayerPrefsDataLoad(AesEncrypt.Instance.EncryptStringToBytes_Aes(saved));
		Assert.Equal("11", db.DictionaryGetData("userData1", 2));
	}

	[Fact]
	public void NewPlayerStartsAtLevelOneOnTheFirstMapAndIsSaved()
	{
		// The variable is kept and restored in finally, so tests that run later see it unchanged
		// whether or not this one fails.
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		GameServer.Server server = new GameServer.Server();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Start());
		try
		{
			Fresh.Launch();
			GameDatabase db = GameDatabase.GetInstance();
			db.DefaultSetting();
			Assert.Equal(46, db.UserDicCount("userData0"));
			Assert.Equal("1", db.DictionaryGetData("userData0", 0));	// sword level
			Assert.Equal("1", db.DictionaryGetData("userData0", 9));	// pet level
			Assert.Equal("3", db.DictionaryGetData("userData0", 37));	// boss dungeon keys, as BossDungeonReset
			Assert.Equal("0", db.DictionaryGetData("userData0", 44));	// diamonds
			Assert.Equal("1", db.DictionaryGetData("userData1", 2));
			Assert.Equal(Table("hp_monster_0_0")[1], db.DictionaryGetData("userData1", 3));
			// userData1 key 4 is drawn during setup, so only its range, 5 to 14 inclusive, is
			// checked.
			Assert.InRange(int.Parse(db.DictionaryGetData("userData1", 4)), 5, 14);
			Assert.Equal(18, db.UserDicCount("userData2"));
			Assert.Equal(0, db.gInfoValue.MapRotateMapNumberAndMeter());
			Assert.Equal("1", db.DictionaryGetData("userData4", 4));

			Fresh.Relaunch();
			Assert.Equal("1", GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
			Assert.Equal(18, GameDatabase.GetInstance().UserDicCount("userData2"));
		}
		finally
		{
			server.Stop();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
		}
	}

	// Aura record g: owned, designs, (lower aura for g > 0,) four materials from userData13 4g..4g+3.
	[Fact]
	public void CraftingRecordsAreSavedAndTakeTheMaterialStock()
	{
		Fresh.Launch();
		GameDatabase db = GameDatabase.GetInstance();
		db.OoraMakingValueDicIn();
		Assert.Equal(4, db.UserDicCount("userData12"));
		Assert.Equal(6, db.MakingStringChangeArray(db.LoadMakingDicData(0)).Length);
		Assert.Equal(7, db.MakingStringChangeArray(db.LoadMakingDicData(3)).Length);

		string[] record = { "2", "1", "3", "0", "0", "0", "0" };
		db.SaveMakingDataArr(record, 1);
		Assert.Equal(record, db.MakingStringChangeArray(db.LoadMakingDicData(1)));

		Assert.Equal(new[] { 1, 1 }, db.MakingItemArrNumber(6));
		// Key 5 is 4·1+1, the second material of record 1, so MakingCountRefresh copies 9 into
		// field 4, after owned, designs and the lower aura.
		db.DictionarySetData("userData13", 5, "9");
		db.MakingCountRefresh();
		Assert.Equal(new[] { "2", "1", "3", "0", "9", "0", "0" }, db.MakingStringChangeArray(db.LoadMakingDicData(1)));

		// Only SaveMakingDataArr's record was saved and the refreshed 9 was not, so the relaunch
		// reads back the record as it was given.
		Fresh.Relaunch();
		Assert.Equal(record, GameDatabase.GetInstance().MakingStringChangeArray(GameDatabase.GetInstance().LoadMakingDicData(1)));
	}

	[Fact]
	public void HiddenValuesAreLeftAsGiven()
	{
		Assert.Equal("a1b2", GameDatabase.DecodeString("a1b2"));
		Assert.Equal("a1b2", GameDatabase.DecodeShakeString("a1b2"));
		Assert.Equal("a1b2", GameDatabase.EncodeString("a1b2"));
	}
}
