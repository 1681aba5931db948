/*
 * Handles the end of a boss fight, gates menu tabs and skill buttons, and refreshes currency,
 * consumable and jewelry displays for GameManager. The state lives in GameDatabase dictionaries
 * ("userData0", "userData1", "userData2") and in GameManager fields. BossSuccess, BossFail and
 * BossDirectStart each clear the boss flags and timers. They then call NewStageMonterCreate with a
 * type string, which decides how the stored rotation and map values advance before
 * CreateMonsterList, StageMapLoad and MonsterEnemyInit rebuild the field. TapUnLockButton compares
 * NetworkManager's mi_meter with the unLockMeter thresholds and opens TapUnLockPopUpNoti, which
 * builds its popup on first use. SkillLockUnLock applies sword-level thresholds, then refreshes
 * the recovery lock and the consumable labels.
 */
using UnityEngine;
using System;
using ScottGarland;
using Boomlagoon.JSON;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Restores the field penalty values that BossFail lowers to their starting values: 100 for the
	/// two box percentages and 0 for the drop minus. It then stops the boss loop, advances the map
	/// and opens the boss kill reward box.
	/// </summary>
	public void BossSuccess()
	{
		if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)
		{
			MainKangtaGrigiButtonImage(0);
		}
		bossFailFildTreasurePercent = 100.0f;
		bossFailPSdropMinus = 0.0f;

		bossfail_momlineBox_min = 100.0f;

		animation_Player.Play("P_idle");

		mBossUpdate = false;
		mBossAttackStart = false;

		bossAttackTime = 0.0f;
		tempBossTime = 0.0f;
		NGUITools.SetActive(ETC_GAMEOBJECT[3], false);
		NGUITools.SetActive(object_boss_direct, false);


		// Only when the first entry of tempNowFourMonster is 100 is a new set of monsters built,
		// and the list must hold at least one entry here. A tempMapNum of 4 picks "newStage",
		// which resets the map to 0 and raises the rotation; any other value picks "newMap", which
		// moves one map forward.
		if (tempNowFourMonster[0] == 100)
		{
			if (tempMapNum == 4)
			{
				NewStageMonterCreate("newStage");
			}
			else
			{
				NewStageMonterCreate("newMap");
			}
		}
		GameDatabase.GetInstance().MapRotateFiverMonsterReset();

		mBossFailPsDropMinus = 0;

		// Raises the counter at "userData0" index 13 by one and writes it back. The label then
		// shows it as "Lv" plus the new count plus the map_name entry at mapIndex+1; a stored 4
		// becomes "Lv5" followed by that name.
		int rotateCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 13));
		GameDatabase.GetInstance().DictionarySetData("userData0", 13, (rotateCount+1).ToString());
		int mapIndex = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
		StringBuilderRemove();
		label_SwordView[11].text = sb.Append("Lv").Append(GameDatabase.GetInstance().DictionaryGetData("userData0", 13)).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("map_name")[mapIndex+1]).ToString();

		GameDatabase.GetInstance().gInfoValue.DicDataPrefSave("userData2");
		
		GPGServiceDataManager.OnlyPrefabSave(0);

		// Cleared so that the tempMapNum check above starts again from 0 on the next boss success.
		tempMapNum = 0;

		BossKillBox("boss");

		NetworkManager.Instance.MapInfoUpdateSender();
	}

	/// <summary>
	/// Records the reward type, which BossKillVideoRewardBoxResult later reads to choose its sprite
	/// family, then opens the popup and lifts the action pause.
	/// </summary>
	void BossKillBox(string type)
	{
		bosskill_reward.type = type;

		POPUP_OPEN(bosskill_reward.gameObject);
		updateActionPause = false;
	}

	/// <summary>
	/// Builds the result sprite from the rating minus one. For example, rating 3 with type "boss"
	/// gives "boss_kill_bos_2", and with "swordLvUp" gives "sword_up_box2". Any other type leaves
	/// the sprite name unchanged. The rating is stored on the button's etcNumber for the claim
	/// step.
	/// </summary>
	public void BossKillVideoRewardBoxResult(int rtg)
	{
		string ty = bosskill_reward.type;

		StringBuilderRemove();
		if (ty == "boss")
		{
			//스프라이트
			bk_vRewardResult.spriteName = sb.Append("boss_kill_bos_").Append((rtg-1).ToString()).ToString();
		}
		else if (ty == "swordLvUp")
		{
			bk_vRewardResult.spriteName = sb.Append("sword_up_box").Append((rtg-1).ToString()).ToString();
		}

		bk_vRewardResult.MakePixelPerfect();

		bk_vRweardBtn.etcNumber = rtg;
		
		NGUITools.SetActive(Object_explosion, true);
		POPUP_OPEN(bosskill_VidoeReward);
	}

	/// <summary>
	/// Each failure lowers the treasure percent and bossfail_momlineBox_min by 5, floored at their
	/// gInfoValue minimums. It raises bossFailPSdropMinus by 0.1, capped at mBossfail_psDrop_min,
	/// and counts failures in mBossFailPsDropMinus. Starting from 100, three failures give 85, or
	/// 90 if the minimum is 90.
	/// </summary>
	public void BossFail()
	{
		bossFailFildTreasurePercent -= 5.0f;
		if ( bossFailFildTreasurePercent < GameDatabase.GetInstance().gInfoValue.mBossfail_rBox_min)
		{
			bossFailFildTreasurePercent = GameDatabase.GetInstance().gInfoValue.mBossfail_rBox_min;
		}

		bossFailPSdropMinus += 0.1f;
		if ( bossFailPSdropMinus > GameDatabase.GetInstance().gInfoValue.mBossfail_psDrop_min)
		{
			bossFailPSdropMinus = GameDatabase.GetInstance().gInfoValue.mBossfail_psDrop_min;
		}

		mBossFailPsDropMinus = mBossFailPsDropMinus+1;

		bossfail_momlineBox_min -= 5.0f;
		if ( bossfail_momlineBox_min < GameDatabase.GetInstance().gInfoValue.mBossfail_mlBox_min)
		{
			bossfail_momlineBox_min = GameDatabase.GetInstance().gInfoValue.mBossfail_mlBox_min;
		}

		//자동스킬,몬스터 줄
		if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)
		{
			//자동스킬 보스fail
			MainKangtaGrigiButtonImage(0);
		}

		//머리 코스튬 제거
		for (int i = 0; i < now_MonsterObjList.Count; i++)
		{
			now_MonsterObjList[i].bheadCost = 0;
		}

		NGUITools.SetActive(ETC_GAMEOBJECT[3], false);

		animation_Player.Play("P_idle");


		// Writes "100" at "userData1" index 4, the same value the "reMap" case writes.
		// returnMonsterNumber reads this index as the boss number it may exclude.
		GameDatabase.GetInstance().DictionarySetData("userData1", 4, "100");
		m_FieldSaveTreasureBoxRating = 0;
		MeterCheck();
		
		mBossUpdate = false;
		mBossAttackStart = false;
		
		bossAttackTime = 0.0f;
		tempBossTime = 0.0f;

		// The delay is 5 multiplied by Time.timeScale, so at a timeScale of 2 BossDirectButtonOn
		// is scheduled 10 seconds out.
		Invoke("BossDirectButtonOn", Time.timeScale*5.0f); 
		
		// Rebuilds the current map without advancing it. DelayInvokeAttack then resumes play only
		// if no popup is open.
		NewStageMonterCreate("reMap");
		
		DelayInvokeAttack();
	}


	/// <summary>
	/// Jumps straight to the boss. It sets the auto-skill image to 1 instead of 0, hides the
	/// direct-boss button and lets "directBoss" keep the current map and monsters' stage.
	/// </summary>
	public void BossDirectStart()
	{
		//자동스킬 보스직행
		if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)
		{
			MainKangtaGrigiButtonImage(1);
		}

		mBossUpdate = false;
		mBossAttackStart = false;
		
		bossAttackTime = 0.0f;
		tempBossTime = 0.0f;
		NGUITools.SetActive(object_boss_direct, false);
		
		NewStageMonterCreate("directBoss");
	}

	/// <summary>
	/// While nowPopup is true, updateActionPause is left as it is, so the popup's own close path
	/// must resume play.
	/// </summary>
	void DelayInvokeAttack()
	{
		if (!nowPopup)
		{
			updateActionPause = false;
		}
	}

	/// <summary>
	/// Reads the rotation from MapRotateCount and the map from "userData1" index 1, then adjusts
	/// them by type. For example, "newMap" at map 2 gives 3. If CityActive4 is also true, it gives
	/// 4. Reaching 5 wraps the map to 0 and adds one rotation.
	/// </summary>
	void NewStageMonterCreate(string ty)
	{
		int rotateCount = GameDatabase.GetInstance().gInfoValue.MapRotateCount();
		int nowMap = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));

		bool bDirectBoss = false;
		
		mBossAttackStart = false;
		mBossUpdate = false;

		switch (ty)
		{
			case "newStage":
			//몬스터가 모두 죽었다...
			mOneLineMaxDropPs = 0;
			
			bDirectBoss = false;
			rotateCount++;
			// Unity's integer Random.Range excludes its upper bound, so the stored boss number is
			// 5 to 14.
			GameDatabase.GetInstance().DictionarySetData("userData1", 4, UnityEngine.Random.Range(5, 15).ToString());
			nowMap = 0;
			break;

		case "newMap":
			//보상을 받았다..하지만 새로운 맵?
			mOneLineMaxDropPs = 0;

			bDirectBoss = false;
			nowMap++;
			GameDatabase.GetInstance().DictionarySetData("userData1", 4, UnityEngine.Random.Range(5, 15).ToString());
			break;

		case "reMap":
			//죽었다...하지만 리셋은 아니다
			mOneLineMaxDropPs = 0;

			bDirectBoss = false;
				GameDatabase.GetInstance().DictionarySetData("userData1", 4, "100");
			m_FieldSaveTreasureBoxRating = 0;
			break;

		case "directBoss":
			//보스직행
			bDirectBoss = true;
			break;
		}
		if (!bDirectBoss)
		{
			CreateMonsterList();

			bool cityActive = false;
			// While CityActive4 returns true, every rebuild moves one extra map forward and sets
			// cityActive. That flag later triggers Relics293031Check once the new values are
			// saved.
			if (CityAbility.getInstance().CityActive4())
			{
				nowMap++;
				if (nowMap >= 5)
				{
					nowMap = 0;
					rotateCount++;
				}
				cityActive = true;
				etc_sprEffect[12].enabled = true;
			}

			// Persists the rotation at index 0, the map at index 1 and "1" at index 2 of
			// "userData1" before the HP key is built from the same values.
			GameDatabase.GetInstance().DictionarySetData("userData1", 0, rotateCount.ToString());
			GameDatabase.GetInstance().DictionarySetData("userData1", 1, nowMap.ToString());
			GameDatabase.GetInstance().DictionarySetData("userData1", 2, "1");

			//관측장비 로테이션 +1
			if (cityActive)
			{
				GameDatabase.GetInstance().gInfoValue.Relics293031Check();
			}

			StringBuilderRemove();
			// The HP table key combines rotation and map: rotation 1, map 3 gives
			// "hp_monster_1_3". The value GetMonsterHp returns is stored as a string at index 3.
			string hpMapString = sb.Append("hp_monster_").Append(rotateCount).Append("_").Append(nowMap).ToString();

			ScottGarland.BigInteger maxValue = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(hpMapString, 1);
			GameDatabase.GetInstance().DictionarySetData("userData1", 3, maxValue.ToString());
		}
		else if (bDirectBoss)
		{
			// A direct boss builds no new list. It empties the stored "userData2" entries, which
			// returnMonsterNumber otherwise reads as candidates.
			if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2"))
			{
				GameDatabase.GetInstance().userDicData["userData2"].Clear();
			}
		}
		// now_MonsterObjMng is nulled here, and BossHeadCostume is called on it after
		// MonsterEnemyInit. The direct-boss path therefore relies on MonsterEnemyInit assigning it
		// again.
		tempNowFourMonster.Clear();
		//생성한 몬스터 중에서 현재보여줄 4마리를 정했으니...몬스터를 만든다
		now_MonsterObjMng = null;

		if (!bDirectBoss)
		{
			// StageMapLoad runs only when the map may have changed; a direct boss keeps the loaded
			// map.
			StageMapLoad("basicgame");
		}

		MonsterEnemyInit("basicgame");
		if (bDirectBoss)
		{
			now_MonsterObjMng.BossHeadCostume();
		}
	}

	/// <summary>
	/// Picks a monster number from the values stored under keys 0 to 99 of "userData2". It skips
	/// noNum and anything already in tempNowFourMonster, and returns 0 when nothing is left. The
	/// shared list and temp fields are cleared first, so earlier calls leave nothing behind.
	/// </summary>
	int returnMonsterNumber(int noNum, string type)
	{
		//나와서는 안되는 몬스터 숫자noNum
		list.Clear();
		temp.Clear();
		int boss = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 4));

		int result = 0;


		if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2"))
		{
			for (int i = 0; i < 100; i++)
			{
				if (GameDatabase.GetInstance().userDicData["userData2"].ContainsKey(i))
				{
					temp.Add(int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData2", i)));
				}
			}
		}

		// The boss number is dropped only from larger pools. With 15 stored values and boss 7, the
		// first 7 is removed, leaving 14. With 14 or fewer values the boss stays eligible.
		if (temp.Count > 14)
		{
			for (int i = 0; i < temp.Count; i++)
			{
				if (temp[i] == boss)
				{
					temp.RemoveAt(i);
					break;
				}
			}
		}

		//전체 리스트 에서 설정할 몬스터만 빼준다
		//나와서는 안되는 몬스터는 보스 해당 몬스터 이렇게 2종류를 추가 해주어야한다
		for (int i = 0; i < temp.Count; i++)
		{
			int rand = temp[i];
			if (noNum != rand)
			{
				bool bMixed = false;
				for (int e = 0; e < tempNowFourMonster.Count; e++)
				{
					if (tempNowFourMonster[e] == rand)
					{
						bMixed = true;
					}
				}
				if(!bMixed)
				{
					list.Add(rand);
				}
			}
		}

		// Every entry in list already passed the noNum and duplicate checks, so each draw
		// overwrites result. The number returned is whichever entry is drawn last, a random choice
		// among the candidates.
		while (0 < list.Count)
		{
			int rand = UnityEngine.Random.Range(0, list.Count);
			int num = list[rand];

			if (!tempNowFourMonster.Contains(num))
			{
				if (noNum != num)
				{
					result = num;
				}
			}
			list.RemoveAt(rand);
		}
		
		return result;
	}

	/// <summary>
	/// Shows reached tabs in the unlocked style and greys the first unreached one. If mi_meter is
	/// at or past the last threshold, every tab is shown unlocked and the popup for the last tab
	/// opens, unless callType is "start". Any popup also triggers the server updates at the end.
	/// </summary>
	public void TapUnLockButton(string callType = "")
	{
		int userMapMeter = NetworkManager.Instance.mi_meter;
		
		bool bOpen = false;
		
		if ( userMapMeter >= unLockMeter[unLockMeter.Length-1])
		{
			for (int i = 0; i < unLockMeter.Length; i++)
			{
				UnLockTap_iconbg[i].spriteName = "main-copy_60";
				UnLockTap_iconbg[i].width = 116;
				
				UnLockBoxC[i].size = defBottomBox;
				UnLockTap[i].transform.localPosition = bottomPos[i];
				NGUITools.SetActive(UnLockTap[i], true);
			}
			
			if (callType != "start")
			{
				TapUnLockPopUpNoti(unLockMeter.Length-1);
				bOpen = true;
			}
			
			tapLockEndMeter = true;
		}
		else
		{
			int unLockEndNum = unLockMeter.Length;
			int nextOpenIndex = -1;
			
			bool unlockTemp = false;
			
			for (int i = 0; i < unLockMeter.Length; i++)
			{
				if (userMapMeter >= unLockMeter[i])
				{
					UnLockTap_iconbg[i].spriteName = "main-copy_60";
					UnLockTap_iconbg[i].width = 116;
					UnLockBoxC[i].size = defBottomBox;
					UnLockTap[i].transform.localPosition = bottomPos[i];
					NGUITools.SetActive(UnLockTap[i], true);
					
					// A popup fires only when the meter equals a threshold exactly. mi_meter is
					// then raised by one, so a later call no longer matches that threshold and
					// does not show the popup again.
					if (callType != "start" && userMapMeter == unLockMeter[i])
					{
						NetworkManager.Instance.mi_meter++;

						TapUnLockPopUpNoti(i);
						bOpen = true;
					}
					if (i == unLockEndNum)
					{
						tapLockEndMeter = true;
					}
				}
				else
				{
					if (!unlockTemp)
					{
						nextOpenIndex = i;
						unlockTemp = true;
					}
				}
			}
			
			// The first unreached tab gets the grey sprite, width, collider size and position from
			// the "next" arrays. When that tab is index 3, index 4 is greyed too and nextOpenIndex
			// moves on, so the hiding loop below starts after 4. Otherwise every tab after the
			// grey one is hidden; for example, reaching only index 1 greys 2 and hides 3 and 4.
			if (nextOpenIndex  != -1)
			{
				int i = nextOpenIndex;
				
				NGUITools.SetActive(UnLockTap[i], true);
				UnLockTap_iconbg[i].spriteName = "main-copy_61";
				UnLockTap_iconbg[i].width = nextBottomSprX[i];
				
				UnLockBoxC[i].size = nextBottomBoxX[i];
				UnLockTap[i].transform.localPosition = nextBottomGrayPos[i];
				if (nextOpenIndex == 3)
				{
					UnLockTap_iconbg[i+1].spriteName = "main-copy_61";
					UnLockTap_iconbg[i+1].width = nextBottomSprX[i+1];
					
					UnLockBoxC[i+1].size = nextBottomBoxX[i+1];
					UnLockTap[i+1].transform.localPosition = nextBottomGrayPos[i+1];
					NGUITools.SetActive(UnLockTap[i+1], true);
					nextOpenIndex = nextOpenIndex+1;
				}
			}
			for (int i = nextOpenIndex+1; i < unLockMeter.Length; i++)
			{
				NGUITools.SetActive(UnLockTap[i], false);
			}
		}

		if (bOpen)
		{
			NetworkManager.Instance.MapInfoUpdateSender();
			NetworkManager.Instance.UserInfoSender();
		}
	}
	/// <summary>
	/// The popup is instantiated and its children are found by name only while tapUnLockNoti is
	/// null. Later calls reuse the cached tap and button objects.
	/// </summary>
	public void TapUnLockPopUpNoti(int tapNum, string rePop = "")
	{
		if ( tapUnLockNoti == null )
		{
			GameObject go = (GameObject) Instantiate( GameDatabase.LoadResourcesPrefab("popup_unlock_info") );
			go.transform.parent = GameManager.swordUiBoxPnt;
			
			PrefabCreatePRSDefalt ( go );
			
			tapUnLockNoti = go.GetComponent<TapUnLockNotice>();

			Transform[] GameObjects = go.GetComponentsInChildren<Transform>();
			foreach(Transform i_gameObject in GameObjects)
			{
				if(i_gameObject.name == "tap0") 
				{
					tapUnLockList[0] = i_gameObject.gameObject;
				}
				if(i_gameObject.name == "tap1") 
				{
					tapUnLockList[1] = i_gameObject.gameObject;
				}
				if(i_gameObject.name == "tap2") 
				{
					tapUnLockList[2] = i_gameObject.gameObject;
				}
				if(i_gameObject.name == "tap3") 
				{
					tapUnLockList[3] = i_gameObject.gameObject;
				}
				if(i_gameObject.name == "tap4") 
				{
					tapUnLockList[4] = i_gameObject.gameObject;
				}

				if(i_gameObject.name == "Button0") 
				{
					tapUnLockMoveTapBtn[0] = i_gameObject.gameObject;
				}
				if(i_gameObject.name == "Button1") 
				{
					tapUnLockMoveTapBtn[1] = i_gameObject.gameObject;
				}
				if(i_gameObject.name == "Button2") 
				{
					tapUnLockMoveTapBtn[2] = i_gameObject.gameObject;
				}
				if(i_gameObject.name == "Button3") 
				{
					tapUnLockMoveTapBtn[3] = i_gameObject.gameObject;
				}
				if(i_gameObject.name == "Button4") 
				{
					tapUnLockMoveTapBtn[4] = i_gameObject.gameObject;
				}
				if(i_gameObject.name == "Button4_bList") 
				{
					tapUnLockMoveTap4_bList = i_gameObject.gameObject;
				}
			}
		}
		
		// Each tab panel is hidden here. The popup is told which tab to show only through
		// openTapNumber before it opens.
		for (int i = 0; i < tapUnLockList.Length; i++)
		{
			NGUITools.SetActive(tapUnLockList[i], false);
		}
		// With rePop "tuto", the tab's move button is hidden, and tab 4 shows its bList object
		// instead. Other calls show the move button and hide that object.
		if (rePop == "tuto")
		{
			NGUITools.SetActive(tapUnLockMoveTapBtn[tapNum], false);

			if (tapNum == 4)
			{
				NGUITools.SetActive(tapUnLockMoveTap4_bList, true);
			}
		}
		else
		{
			NGUITools.SetActive(tapUnLockMoveTapBtn[tapNum], true);

			if (tapNum == 4)
			{
				NGUITools.SetActive(tapUnLockMoveTap4_bList, false);
			}
		}
		tapUnLockNoti.openTapNumber = tapNum;
		
		POPUP_OPEN(tapUnLockNoti.gameObject);
	}

	/// <summary>
	/// Maps a tab name to unLockMeter index 0 to 4 and reports whether mi_meter has reached it.
	/// Unknown names return false at once with no popup. When the tab is locked and cType is "pop",
	/// notice 192 shows the required meter, which always replaces the default "10".
	/// </summary>
	public bool TapLockCheck(string tapName, string cType)
	{
		bool result = false;
		string[] meterArr = {"10"};
		int userMapMeter = NetworkManager.Instance.mi_meter;
		switch (tapName)
		{
		case "making":
			if ( userMapMeter >= unLockMeter[0])
			{
				result = true;
			}
			else
			{
				meterArr[0] = unLockMeter[0].ToString();
			}
			break;
		case "costume":
			if ( userMapMeter >= unLockMeter[1])
			{
				result = true;
			}
			else
			{
				meterArr[0] = unLockMeter[1].ToString();
			}
			break;
		case "dungeon":
			if ( userMapMeter >= unLockMeter[2])
			{
				result = true;
			}
			else
			{
				meterArr[0] = unLockMeter[2].ToString();
			}
			break;
		case "jewelry":
			if ( userMapMeter >= unLockMeter[3])
			{
				result = true;
			}
			else
			{
				meterArr[0] = unLockMeter[3].ToString();
			}
			break;
		case "city":
			if ( userMapMeter >= unLockMeter[4])
			{
				result = true;
			}
			else
			{
				meterArr[0] = unLockMeter[4].ToString();
			}
			break;
		default:
			return false;
		}

		if ( cType == "pop" && !result)
		{
			NotiTextPopUp(192, meterArr, ButtonTag.PopUpCloseNoAction);
		}

		return result;
	}

	/// <summary>
	/// Chooses the atlas from SsSwordLvAtlasLv rather than the raw level: 100 or below uses the
	/// 1_100 atlas, and 101 uses the 101_130 atlas. Both main sword sprites and the upgrade result
	/// sprite change together.
	/// </summary>
	private void SwordAtlasChange(int sword_lv)
	{
		int setSwordLv = GameDatabase.GetInstance().SsSwordLvAtlasLv(sword_lv);
		if (setSwordLv <= 100)
		{
			sprite_sword[0].atlas = atlas_sword_1_100;
			sprite_sword[1].atlas = atlas_sword_1_100;
			upgradeResultSword.atlas = atlas_sword_1_100;
		}
		else if (setSwordLv > 100)
		{
			sprite_sword[0].atlas = atlas_sword_101_130;
			sprite_sword[1].atlas = atlas_sword_101_130;
			upgradeResultSword.atlas = atlas_sword_101_130;
		}
	}

	/// <summary>
	/// In DayDungeon the level comes from "userData16" index 7 instead of "userData0" index 0. The
	/// lock objects 0 to 3 open at levels 10, 25, 55 and 80, so level 30 unlocks 0 and 1 (with
	/// "x2") while 2 and 3 stay locked with cleared text.
	/// </summary>
	private void SkillLockUnLock()
	{
		int swordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		if (gType == GameType.DayDungeon)
		{
			swordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
		}

		if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)
		{
			// With auto skill on, an enemy_num of 20 sets image 1 and any other value sets image
			// 0, so this needs now_MonsterObjMng to be assigned.
			if (now_MonsterObjMng.enemy_num == 20)
			{
				//자동스킬 보스직전
				MainKangtaGrigiButtonImage(1);
			}
			else
			{
				//자동스킬 보스fail
				MainKangtaGrigiButtonImage(0);
			}
		}

		if ( swordLv >= 10)
		{
			NGUITools.SetActive(object_buttonlock[0], false);
		}
		else
		{
			NGUITools.SetActive(object_buttonlock[0], true);
			mSkillBtn_Kg_Name[0].text = string.Empty;
		}
		
		//스킬 소모치 잠금 해제
		if ( swordLv >= 25)
		{
			NGUITools.SetActive(object_buttonlock[1], false);
			
			StringBuilderRemove();
			label_etc[0].text = "x2";
		}
		else
		{
			NGUITools.SetActive(object_buttonlock[1], true);
			label_etc[0].text = string.Empty;
		}

		if ( swordLv >= 55)
		{
			NGUITools.SetActive(object_buttonlock[2], false);
		}
		else
		{
			NGUITools.SetActive(object_buttonlock[2], true);
			mSkillBtn_Kg_Name[1].text = string.Empty;
		}

		//스킬 증폭 잠금 해제
		if ( swordLv >= 80)
		{
			NGUITools.SetActive(object_buttonlock[3], false);
			StringBuilderRemove();
			label_etc[1].text = "x5";
		}
		else
		{
			NGUITools.SetActive(object_buttonlock[3], true);
			label_etc[1].text = string.Empty;
		}

		RecoveryLevelLock();

		CounsumeItemMainLabel();
		AttackItemMainIcon();
	}

	public void CounsumeItemMainLabel()
	{
		// For items 1 to 3, a stored userData21_expend value of 0 sets the state to OFF and any
		// other value sets it to ON. Item 3 changes only while userData21_expend_value3_t is 0 or
		// less; otherwise it keeps its previous state.
		for (int i = 1; i < 4 ; i++)
		{
			StringBuilderRemove();
			string gameValue = sb.Append("userData21_expend").Append(i).ToString();
				
			int gameValueInt = EncryptedPlayerPrefs.GetInt(gameValue);

			int gameEixtValue3 = EncryptedPlayerPrefs.GetInt("userData21_expend_value3_t");
			
			if (gameValueInt == 0)
			{
				switch(i)
				{
				case 1 :
					ia_expend1 = InAppExpendState_1.OFF;
					break;
				case 2 :
					ia_expend2 = InAppExpendState_2.OFF;
					break;
				case 3 :
					if (gameEixtValue3 <= 0)
					{
						ia_expend3 = InAppExpendState_3.OFF;
					}
					break;
				}
			}
			else
			{
				switch(i)
				{
				case 1 :
					ia_expend1 = InAppExpendState_1.ON;
					break;
				case 2 :
					ia_expend2 = InAppExpendState_2.ON;
					break;
				case 3 :
					if (gameEixtValue3 <= 0)
					{
						ia_expend3 = InAppExpendState_3.ON;
					}
					break;
				}
			}
		}
		int itemExpend0 = EncryptedPlayerPrefs.GetInt("userData21_expend_value1");
		
		// The displayed count adds the owned count to the city's free production, so 3 owned plus
		// 2 free shows "x5" on both the main and result labels.
		int consumeCount1 = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(1)
												+CityAbility.getInstance().FreeProgucedCount(5);
		StringBuilderRemove();
		string consumeValueSum = sb.Append("x").Append(consumeCount1.ToString()).ToString();
		label_etc[9].text = consumeValueSum;
		object_expend_resultCnt[1].text = consumeValueSum;
		if ((int)ia_expend1 == 0)
		{
			NGUITools.SetActive(object_expend_mainActive[1],true);
			NGUITools.SetActive(object_expend_resultActive[1],true);
			label_etc[10].text = "ON";
			object_expend_resultOnOff[1].text = "ON";
			// A stored value of 0 is shown as "10" on both labels; any other value is shown as
			// stored.
			if (itemExpend0 == 0)
			{
				label_main_expend1.text = "10";
				label_result_expend1.text = "10";
			}
			else
			{
				label_main_expend1.text = itemExpend0.ToString();
				label_result_expend1.text = itemExpend0.ToString();
			}
		}
		else
		{
			NGUITools.SetActive(object_expend_mainActive[1],false);
			NGUITools.SetActive(object_expend_resultActive[1],false);
			label_etc[10].text = "OFF";
			object_expend_resultOnOff[1].text = "OFF";
		}
		float itemExpend1 = EncryptedPlayerPrefs.GetFloat("userData21_expend_value2");
		int consumeCount2 = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(2)
			+CityAbility.getInstance().FreeProgucedCount(6);
		StringBuilderRemove();
		string consumeValueSum1 = sb.Append( "x" ).Append( consumeCount2.ToString()).ToString();
		label_etc[11].text = consumeValueSum1;
		object_expend_resultCnt[2].text = consumeValueSum1;
		if ((int)ia_expend2 == 0)
		{
			NGUITools.SetActive(object_expend_mainActive[2],true);
			NGUITools.SetActive(object_expend_resultActive[2],true);
			label_etc[12].text = "ON";
			object_expend_resultOnOff[2].text = "ON";
			if (itemExpend1 == 0)
			{
				label_main_expend2.text = "0%";
				label_result_expend2.text = "0%";
			}
			else
			{
				StringBuilderRemove();
				// N2 gives two decimals, so 1.5 shows as "+1.50%"; the separator follows the
				// current culture.
				string percentText = sb.Append("+").Append(itemExpend1.ToString("N2")).Append("%").ToString();
				label_main_expend2.text = percentText;
				label_result_expend2.text = percentText;
			}
		}
		else
		{
			NGUITools.SetActive(object_expend_mainActive[2],false);
			NGUITools.SetActive(object_expend_resultActive[2],false);
			label_etc[12].text = "OFF";
			object_expend_resultOnOff[2].text = "OFF";
		}
		// Item 3 only toggles its two active objects; it has no count or value labels here.
		if ((int)ia_expend3 == 0)
		{
			NGUITools.SetActive(object_expend_mainActive[3],true);
			NGUITools.SetActive(object_expend_resultActive[3],true);
		}
		else
		{
			NGUITools.SetActive(object_expend_mainActive[3],false);
			NGUITools.SetActive(object_expend_resultActive[3],false);
		}
	}

	/// <summary>
	/// JuvenInfo(-1)[0] minus one picks the required level. A raw 0 gives -1, which means level 30.
	/// A raw -10 gives -11, which means the last RecoveryLevel entry. Any other value indexes
	/// RecoveryLevel directly. CityActive8 is then subtracted, so an entry of 60 with a return of 5
	/// needs level 55.
	/// </summary>
	public void RecoveryLevelLock()
	{
		int tempJuvenileType = (GameDatabase.GetInstance().gInfoValue.JuvenInfo(-1)[0]) -1;
		int level = 1;
		if (tempJuvenileType != -1 && tempJuvenileType != -11)
		{
			level = GameDatabase.GetInstance().RecoveryLevel[tempJuvenileType];
		}
		else if (tempJuvenileType == -1)
		{
			level = 30;
		}
		else if (tempJuvenileType == -11)
		{
			level = GameDatabase.GetInstance().RecoveryLevel [GameDatabase.GetInstance().RecoveryLevel.Count-1];
		}

		level -= CityAbility.getInstance().CityActive8();

		string rebLockStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[265];

		StringBuilderRemove();
		label_etc[4].text = sb.Append("Lv").Append(level).Append("\n").Append(rebLockStr).ToString();
		
		// This compares the "userData0" sword level even in DayDungeon, unlike SkillLockUnLock.
		int swordlvIndex = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		if (swordlvIndex >= level)
		{
			txt_RebirthButton.text = rebLockStr;
			spr_RebirthButton.color = UnityEngine.Color.white;
			NGUITools.SetActive(object_buttonlock[4], false);
		}
		else
		{
			txt_RebirthButton.text = string.Empty;
			
			spr_RebirthButton.color = UnityEngine.Color.gray;
			NGUITools.SetActive(object_buttonlock[4], true);
		}
		spr_RebirthButton.MakePixelPerfect();
	}
	
	public void MoneyLabelRefresh()
	{
		label_SwordView[7].text = string.Format("{0:n0}", ConvertMoneyToString(GetAllMoney().ToString()) );
	}
	
	/// <summary>
	/// The type picks which labels are rebuilt, and bo turns on the matching effect sprites. asType
	/// from "userData0" index 6 decides the stone label: 0 or 1 show stored stones or StonAll,
	/// while 2 shows HighStonAll. "ston" does nothing for asType 2. The n0 format shows 12345 as
	/// "x12,345" under cultures that group with commas.
	/// </summary>
	public void MoneyViewRefresh(string type, bool bo)
	{
		int asType = int.Parse( GameDatabase.GetInstance().DictionaryGetData("userData0", 6) );
		
		if ( type == "all" )
		{
			int value01 = int.Parse( GameDatabase.GetInstance().DictionaryGetData("userData0", 3) );
			StringBuilderRemove();
			label_SwordView[5].text = sb.Append("x").Append(string.Format("{0:n0}", value01)).ToString();
			if( asType == 0 || asType == 1 )
			{
				int value02 = int.Parse( GameDatabase.GetInstance().DictionaryGetData("userData0", 4) );
				StringBuilderRemove();
				label_SwordView[6].text = sb.Append("x").Append(string.Format("{0:n0}", value02)).ToString();
				if ( bo ){etc_sprEffect[2].enabled = true;}
			}
			else if (asType == 2)
			{
				int value02 = GameDatabase.GetInstance().gInfoValue.HighStonAll();
				StringBuilderRemove();
				label_SwordView[6].text = sb.Append("x").Append(string.Format("{0:n0}", value02)).ToString();
				if ( bo ){etc_sprEffect[2].enabled = true;}
			}
			MoneyLabelRefresh();
			if ( bo ){etc_sprEffect[0].enabled = true; etc_sprEffect[1].enabled = true;}
			
			int value03 = int.Parse( GameDatabase.GetInstance().DictionaryGetData("userData0", 44) );
			StringBuilderRemove();
			label_SwordView[16].text = sb.Append("x").Append(string.Format("{0:n0}", value03)).ToString();
			// Only the "all" refresh also updates the making tab's high tab.
			MakingTapOpenHighTapRef();
		}
		else if ( type == "potion" )
		{
			int value01 = GameDatabase.GetInstance().gInfoValue.PotionAll();
			StringBuilderRemove();
			label_SwordView[5].text = sb.Append("x").Append(string.Format("{0:n0}", value01)).ToString();
			if ( bo ){etc_sprEffect[1].enabled = true;}
		}
		else if ( type == "ston" )
		{
			if( asType == 0 || asType == 1 )
			{
				int value01 = GameDatabase.GetInstance().gInfoValue.StonAll();
				StringBuilderRemove();
				label_SwordView[6].text = sb.Append("x").Append(string.Format("{0:n0}", value01)).ToString();
				if ( bo ){etc_sprEffect[2].enabled = true;}
			}
		}
		else if (type == "h1ston")
		{
			int value01 = GameDatabase.GetInstance().gInfoValue.HighStonAll();
			StringBuilderRemove();
			label_SwordView[6].text = sb.Append("x").Append(string.Format("{0:n0}", value01)).ToString();
			if ( bo ){etc_sprEffect[2].enabled = true;}
		}
		else if ( type == "money" )
		{
			MoneyLabelRefresh();
			if ( bo ){etc_sprEffect[0].enabled = true;}
		}
		else if ( type == "diamond" )
		{
			int value01 = GameDatabase.GetInstance().gInfoValue.DiamondAll();
			StringBuilderRemove();
			label_SwordView[16].text = sb.Append("x").Append(string.Format("{0:n0}", value01)).ToString();
			if ( bo ){etc_sprEffect[9].enabled = true;}
		}
	}

	/// <summary>
	/// Reads slot and level pairs ss_slot1..5 and ss_level1..5 from NowSwordSlotInfo; if it returns
	/// null, nothing changes. Each field is parsed with int.Parse, so a non-integer string throws.
	/// In DayDungeon the stored level is used directly, without SsSwordLvAtlasLv.
	/// </summary>
	public void SwordJewelryMainIcon()
	{
		int sword_no = int.Parse( GameDatabase.GetInstance().DictionaryGetData("userData0", 0) );
		int dbSwordLv = GameDatabase.GetInstance().SsSwordLvAtlasLv(sword_no);
		if (gType == GameType.DayDungeon)
		{
			dbSwordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
		}
		
		JSONObject jsonObject = NewJewelryDataBase.NowSwordSlotInfo( dbSwordLv );
		if (jsonObject != null)
		{
			for (int k = 1; k <= 5; k++)
			{
				StringBuilderRemove();
				string slot = sb.Append("ss_slot").Append(k).ToString();
				StringBuilderRemove();
				string lvStr = sb.Append("ss_level").Append(k).ToString();
				
				int tempSlot = int.Parse( jsonObject[slot].Str );
				int tempLv = int.Parse( jsonObject[lvStr].Str );

				// A filled slot shows "jewelry_<slot>_<level-1>", so slot 2 at level 3 gives
				// "jewelry_2_2". An empty slot (-1) shows "slot_no", and a slot with level 0 or
				// less shows "No", which also hides its effect.
				if (tempSlot != -1 && tempLv > 0)
				{
					StringBuilderRemove();
					SwordJewelryInfo[k-1].spriteName = sb.Append("jewelry_").Append( tempSlot ).Append("_").Append( tempLv-1 ).ToString();
					
					// The effect's colour keys 1 and 2 take the slot's colour, while keys 0, 3 and
					// 4 get alpha 0. The array needs at least five entries, and it is assigned
					// back so the animation uses the change.
					UnityEngine.Color[] getColor = main_eff_sword_jry_list[k-1].colorAnimation;
					getColor[0].a = 0;
					getColor[1] = main_eff_jry_color[tempSlot];
					getColor[2] = main_eff_jry_color[tempSlot];
					getColor[3].a = 0;
					getColor[4].a = 0;
					main_eff_sword_jry_list[k-1].colorAnimation = getColor;
	
					if ( !main_eff_sword_jry_list[k-1].gameObject.activeSelf )
					{
						NGUITools.SetActive(main_eff_sword_jry_list[k-1].gameObject, true);
					}
				}
				else
				{
					if (tempSlot == -1)
					{
						SwordJewelryInfo[k-1].spriteName = "slot_no";
					}
					else
					{
						SwordJewelryInfo[k-1].spriteName = "No";
					}
	
					if ( main_eff_sword_jry_list[k-1].gameObject.activeSelf )
					{
						NGUITools.SetActive(main_eff_sword_jry_list[k-1].gameObject, false);
					}
				}
	
				SwordJewelryInfo[k-1].MakePixelPerfect();
			}
		}
	}
}
