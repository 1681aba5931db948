using System.Linq;
using UnityEngine;
using Xunit;

// Job 14, the city: floors (the server's city rows c_idx, c_city the building, c_level), building
// on a floor, upgrading, collecting a building's production; buying floors, finishing at once and
// demolishing are priced by hidden values.
public class CityTests
{
	// A button of the city screen, as the start's `button` line clicks it (Host.Button), carrying
	// the floor, building and level the screen puts on it.
	static void City(CityButtonTag tag, int cIdx = 0, int cCity = 0, int cLevel = 0)
	{
		CityButtonMng b = Host.Button(tag);
		b.city_idx = b.cIdx = cIdx;
		b.cCity = cCity;
		b.cLevel = cLevel;
		Play.Click(b.gameObject);
	}

	static GameInfoValue Player()
	{
		Play.ClosePopups();
		GameInfoValue info = GameDatabase.GetInstance().gInfoValue;
		info.PSD_Save(500, 500, 0, 0, false);
		Play.Click(ButtonTag.CityTapIn);
		return info;
	}

	// A new player owns floor 1; a first building costs 100 potions and 50 stones and is built in
	// the server's construction time. Building 5 then produces a free expendable (userData21 4) in
	// its time (city_ability_4, minutes); its icon then shows, and a click on it pays it and the next runs as long.
	[Fact]
	public void ABuildingOnTheFirstFloorCostsPotionsAndStonesAndItsProductionIsCollected()
	{
		using (Play play = Play.NewPlayer())
		{
			GameInfoValue info = Player();
			City(CityButtonTag.CityBuildingCreateTap);
			Assert.Equal("buildingCreateList", GameManager.popupLIST.Last().name);
			Play.Click(Play.Field<CityBuildingListInit>(GameManager.CityMng, "city_bInit").GetComponentsInChildren<CityButtonMng>()[4].gameObject);
			Play.Click(Play.Field<CityButtonMng>(GameManager.CityMng, "floor_firstCreateBtn").gameObject);
			Assert.Equal(new[] { 400, 450 }, new[] { info.PotionAll(), info.StonAll() });
			Assert.Equal(new[] { "5", "1" }, new[] { Kept.Row(play, "city", "c_idx", "1")["c_city"], Kept.Row(play, "city", "c_idx", "1")["c_level"] });
			Assert.True(GameManager.CityMng.city_state[1].nowCity);
			Assert.Equal("Lv1", GameManager.CityMng.city_state[1].lab_level.text);
			CityState floor = GameManager.CityMng.city_state[1];
			Assert.True(floor.createBool);

			long production = 60 * long.Parse(info.GetTxtFileData("city_ability_4")[0]);
			Play.Wait(GameServer.Server.BuildSeconds + 1);
			Assert.False(floor.createBool);
			// "upFinish" started the production (c_time, on the game's clock, which runs ahead of the server's).
			Assert.True(floor.mFreeProduce);
			Assert.InRange(floor.mFreeProducedTime, production - 1, production + GameServer.Server.BuildSeconds);
			Assert.False(floor.fp_reward_obj.activeSelf);

			EngineLoop.FrameTime = 1f;	// the hour in frames of a second
			Play.Wait(floor.mFreeProducedTime + 1);
			EngineLoop.FrameTime = 1f / 60f;
			Assert.True(floor.fp_reward_obj.activeSelf);
			long now = NetworkManager.Instance.mSvTime;
			Play.Click(floor.fp_reward_obj);
			Assert.Equal("1", Play.Data("userData21", 4));
			Assert.InRange(long.Parse(Kept.Row(play, "city", "c_idx", "1")["c_time"]), now + production, now + production + 1);
			Assert.InRange(floor.mFreeProducedTime, production - 1, production);
			Assert.False(floor.fp_reward_obj.activeSelf);
		}
	}

	// Building 13 raises everlasting stat 4 to its level; its levels cost decoration points
	// (everlasting_up_point by level), not hidden prices. Without the potions nothing is built.
	[Fact]
	public void TheEverlastingBuildingIsUpgradedForDecorationPointsAndNotBuiltWithoutPotions()
	{
		using (Play play = Play.NewPlayer())
		{
			GameInfoValue info = Player();
			info.PSD_Counsume(450, 0, 0, 0);
			City(CityButtonTag.CityBuildingCreate, 1, 13);
			Assert.Equal("0", Kept.Row(play, "city", "c_idx", "1")["c_city"]);
			Assert.True(GameManager.OBJ_Notic.activeSelf);

			info.PSD_Save(450, 0, 0, 0, false);
			City(CityButtonTag.CityBuildingCreate, 1, 13);
			GameDatabase.GetInstance().DictionarySetData("userData0", 28, "100");
			Play.Click(GameObject.Find("city_bMng[1]"));	// the first floor's button
			City(CityButtonTag.CityBuildingUpgradeTap, 1);
			Play.Click(Host.Button(CityButtonTag.CityBuildingUpgrade).gameObject);
			Assert.Equal((100 - int.Parse(info.GetTxtFileData("everlasting_up_point")[1])).ToString(), Play.Data("userData0", 28));
			Assert.Equal("2", Kept.Row(play, "city", "c_idx", "1")["c_level"]);
			Assert.Equal("2", Play.Data("userData16", 4));
		}
	}

	// A floor's price (city_floor_price, which also prices a demolition) is hidden: buying stops where it is read.
	[Fact]
	public void BuyingAFloorStopsAtItsHiddenPrice()
	{
		using (Play play = Play.NewPlayer())
		{
			GameInfoValue info = Player();
			string thrown = null;
			Application.logMessageReceived += (m, s, t) => { if (t == LogType.Exception) thrown = s; };
			City(CityButtonTag.CityBuyTapFloorBuy);
			Assert.Contains("CityManager.BuyFloor", thrown);
			Assert.Single(Kept.Rows(play, "city"));
		}
	}
}
