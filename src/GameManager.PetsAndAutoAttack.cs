/*
 * Handles upgrades, pet pockets, pet and automatic attacks, ad and quest rewards, speed buffs and
 * map loading for the game controller. Purchases compare GetAllMoney against a price, write the
 * new level into the "userData0" string dictionary, and then hand the price to
 * CalculationMoneySave. Pet pockets are shown or hidden from the counts in pDataReturn. Two
 * coroutines, PetAttackTime and AutoAttack, restart themselves on every pass to keep attacking
 * now_MonsterObjMng. Reward callbacks grant items through PSD_Save or direct dictionary edits,
 * then fill the shared StringBuilder sb or a fixed label and open the matching popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using ScottGarland;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// 터치 공격력 증가 업그레이드
    /// </summary>
    public void DamagePlusUpgrade()
    {
        // Slot 0 of userData0 is the level cap and slot 2 the current damage level, both kept as
        // strings and parsed here, so a non-numeric entry throws FormatException.
        int userDataApoc = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        int userData0 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 2));
        // At or past the cap nothing is bought: a cap of 50 with level 50 returns at once.
        if (userData0 >= userDataApoc)
            return; 

        // Levels from 130 upward are never bought here, even if slot 0 allows more.
        if(userData0 < 130)
        {
            //골드 획득량 증가
            BigInteger getAllMoney = GetAllMoney();
            long price = GameDatabase.GetInstance().gInfoValue.GetDamagePlusLevelUpPrice();
            // The level is written before the price goes to CalculationMoneySave as a string with
            // -1 and false, the same call PetSizeUpgrade makes; PlusDamage then applies the new
            // level.
            if (getAllMoney >= price)
            {
                GameDatabase.GetInstance().DictionarySetData("userData0", 2, (userData0 + 1).ToString());
                CalculationMoneySave(price.ToString(), -1, false);
                GameDatabase.GetInstance().gInfoValue.PlusDamage();
            }
        }
    }
    
	/// <summary>
	/// 펫 시작 세팅
	/// </summary>
	private void PetInit()
	{
		// Both the visibility loop and the creation loop below read mDefaltCnt; the boss loops
		// read mPetBossCnt.
		int pocketBallCntDefalt = GameDatabase.GetInstance().pDataReturn.mDefaltCnt; //펫 생성 포켓 갯수
		int pocketBallCntBoss = GameDatabase.GetInstance().pDataReturn.mPetBossCnt; //펫 생성 포켓 갯수

		int userDataCntDefalt = GameDatabase.GetInstance().pDataReturn.mDefaltCnt; //펫 생성 포켓 갯수
		int highPetLevel = GameDatabase.GetInstance().pDataReturn.mPetDefaltLevel; //펫 레벨

		// Slot 10 gets the pet level divided by ten, and integer division already drops the
		// remainder, so level 27 stores "2". Below 10 this method leaves slot 10 untouched, while
		// PetSizeUpgrade writes "0".
		if (highPetLevel >= 10)
		{
			int rCal = (int)System.Math.Truncate((double)(highPetLevel / 10));
			GameDatabase.GetInstance().DictionarySetData("userData0", 10, rCal.ToString());
		}

		int userDataCntBoss = GameDatabase.GetInstance().pDataReturn.mPetBossCnt; //펫 생성 포켓 갯수

		//기본 펫 전부 미리 올려놓기
		for (int i = 0; i < 30; i++)
		{
			// Each of the 30 default pockets gets its index and a reset local transform; those
			// below the owned count become opaque and active, the rest transparent and inactive,
			// so create_defalt_pocket must hold at least 30 entries.
			create_defalt_pocket[i].number = i;
			create_defalt_pocket[i].transform.localPosition = Vector3.zero;
			create_defalt_pocket[i].transform.localScale = Vector3.one;
			create_defalt_pocket[i].transform.localEulerAngles = Vector3.zero;

			if (i < userDataCntDefalt)
			{
				create_defalt_pocket[i].sprite_mon.alpha = 1;
				NGUITools.SetActive(create_defalt_pocket[i].gameObject, true);

            }
			else
			{
				create_defalt_pocket[i].sprite_mon.alpha = 0;
				NGUITools.SetActive(create_defalt_pocket[i].gameObject, false);
			}
		}

		//보스 펫 전부 미리 올려놓기
		for (int i = 0; i < 10; i++)
		{
			// The same layout for the 10 boss pockets; create_boss_pocket must hold at least 10
			// entries.
			create_boss_pocket[i].number = i;
			create_boss_pocket[i].transform.localPosition = Vector3.zero;
			create_boss_pocket[i].transform.localScale = Vector3.one;
			create_boss_pocket[i].transform.localEulerAngles = Vector3.zero;

			if (i < userDataCntBoss)
			{
				create_boss_pocket[i].sprite_mon.alpha = 1;
				NGUITools.SetActive(create_boss_pocket[i].gameObject, true);

			}
			else
			{
				create_boss_pocket[i].sprite_mon.alpha = 0;
				NGUITools.SetActive(create_boss_pocket[i].gameObject, false);
			}
		}

		//플레이어 몬스터볼 생성
		for (int i = 0; i < pocketBallCntDefalt; i++)
		{
			// Counts above 30 stop the loop, so no index past the array is passed to
			// CreatePetPocketIn.
			if (i < 30)
			{
				CreatePetPocketIn("pocket_defalt", i);
			}
			else
			{
				break;
			}
		}

		for (int i = 0; i < pocketBallCntBoss; i++)
		{
			if (i < 10)
			{
				// Boss counts above 10 stop in the same way.
				CreatePetPocketIn("pocket_boss", i);
			}
			else
			{
				break;
			}
		}

		// The pocket count effect is turned on once any pet exists; this method never turns it
		// off.
		if ((pocketBallCntDefalt + pocketBallCntBoss) > 0 && !pocketeCntffect.activeSelf)
			NGUITools.SetActive(pocketeCntffect, true);



		PetLabelSet();
	}

    /// <summary>
    /// 펫 사이즈 증가 업글
    /// </summary>
    public void PetSizeUpgrade(string upType = "one")
    {
        // SettingPetDamage runs on every call, even when the level is capped or the money is
        // short.
        GameDatabase.GetInstance().pDataReturn.SettingPetDamage();
        int userData = GameDatabase.GetInstance().pDataReturn.mPetDefaltLevel;

        // mPetDefaltLevel stops at pocketMaxLv.
        if (userData < GameDatabase.GetInstance().pDataReturn.pocketMaxLv)
        {
            //골드 획득량 증가
            BigInteger getAllMoney = GetAllMoney();
            long price = GameDatabase.GetInstance().gInfoValue.GetPetLevelUpPrice();
            if (getAllMoney >= price)
            {
                // The new level goes to slot 9 and is read back and parsed at once, so slot 10
                // comes from the stored string: 9 to 10 stores "1", 5 to 6 stores "0".
                GameDatabase.GetInstance().DictionarySetData("userData0", 9, (userData + 1).ToString());
                int highPetLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 9));

                if (highPetLevel >= 10)
                {
                    int rCal = (int)System.Math.Truncate((double)(highPetLevel / 10));
                    GameDatabase.GetInstance().DictionarySetData("userData0", 10, rCal.ToString());
                }
                else
                {
                    GameDatabase.GetInstance().DictionarySetData("userData0", 10, "0");
                }

                CalculationMoneySave(price.ToString(), -1, false);

                PetLabelSet();
                // "one" passes true to IllustType and "all" passes false; any other upType skips
                // the call.
                if(upType == "one")
                {
                    IllustType("monball", true);
                }
                else if (upType == "all")
                {
                    IllustType("monball", false);
                }
            }
        }
        // SwordReinfoceBgCheck runs whether or not a purchase happened.
        SwordReinfoceBgCheck();
    }

    //펫 크기, 갯수에 대한 것
    public void PetLabelSet()
    {
        
    }

	public Transform PocketballTarget()
	{
		return pocketMosRateTarget;
	}
	/// <summary>
	/// 몬스터볼 생성
	/// </summary>
	void CreatePetPocketIn(string name, int number)
    {
        // Only the two literal names are recognised and any other name does nothing; number must
        // be a valid index, which PetInit keeps below 30 and 10.
        if (name == "pocket_defalt")
        {
            if (!create_defalt_pocket[number].gameObject.activeSelf)
            {
                NGUITools.SetActive(create_defalt_pocket[number].gameObject, true);
            }

        }
        else if (name == "pocket_boss")
        {
            if (!create_boss_pocket[number].gameObject.activeSelf)
            {
                NGUITools.SetActive(create_boss_pocket[number].gameObject, true);
            }

        }
    }

    //펫 생성, 강화시
    public void PocketballMonsterCreate(string pocketType)
    {
        // Unlike PetInit this only raises alpha to 1 for owned pockets and never hides or
        // deactivates any, so a lower count leaves extra pockets visible.
        int pocketBallCntDefalt = GameDatabase.GetInstance().pDataReturn.mDefaltCnt; //펫 생성 포켓 갯수
        int pocketBallCntBoss = GameDatabase.GetInstance().pDataReturn.mPetBossCnt; //펫 생성 포켓 갯수

        if (pocketType == "pocket_defalt")
        {
            for (int i = 0; i < 30; i++)
            {
                if (i < pocketBallCntDefalt)
                    create_defalt_pocket[i].sprite_mon.alpha = 1;
            }
        }
        else if(pocketType == "pocket_boss")
        {
            for (int i = 0; i < 10; i++)
            {
                if (i < pocketBallCntBoss)
                    create_boss_pocket[i].sprite_mon.alpha = 1;
            }
        }

        // The effect is turned on even when both counts are zero.
        if (!pocketeCntffect.activeSelf)
            NGUITools.SetActive(pocketeCntffect, true);

        PetLabelSet();
    }
    /// <summary>
    /// Puts an object at its parent's origin with no rotation and unit scale, as StageMapLoad does
    /// right after parenting the map prefab.
    /// </summary>
    public static void PrefabCreatePRSDefalt(GameObject obj)
    {
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
    }

    public void AdPopCornReward(int rCnt)
    {
        // The count goes into PSD_Save's first slot, the same slot QuestReward uses for potions,
        // matching the potion popup opened below.
        GameDatabase.GetInstance().gInfoValue.PSD_Save(rCnt, 0, 0, 0, true, true);

        // The shared sb is cleared before each use so the label reads "x" and the count, for
        // example "x3", with no earlier text.
        StringBuilderRemove();
        rewardPotion_CntTxt.text = sb.Append("x").Append(rCnt).ToString();

        POPUP_OPEN(rewardPop_potion);
    }

    //Tnk 네트워크 보상
    public void AdTnkReward(int rCnt)
    {
        // The reward kind comes from the static stationsName on TnkAd.EventHandler, not from a
        // parameter; "potion" fills PSD_Save's first slot, "ston" the second, and any other name
        // grants nothing and opens no popup.
        string name = TnkAd.EventHandler.stationsName;

        switch (name)
        {
            case "potion":
                
                GameDatabase.GetInstance().gInfoValue.PSD_Save(rCnt, 0, 0, 0, true, true);
                StringBuilderRemove();
                rewardPotion_CntTxt.text = sb.Append("x").Append(rCnt).ToString();
                POPUP_OPEN(rewardPop_potion);
                break;

            case "ston":
                GameDatabase.GetInstance().gInfoValue.PSD_Save(0, rCnt, 0, 0, true, true);
                StringBuilderRemove();
                rewardSton_CntTxt.text = sb.Append("x").Append(rCnt).ToString();
                POPUP_OPEN(rewardPop_ston);
                break;
        }
    }

    public void DiaBoxOpen(string box_reward_type)
    {
        // The reward count is a random int between the two decoded bounds, with the upper bound
        // excluded by Random.Range's int overload; it is stored encoded on the popup before the
        // popup opens.
        int from1 = int.Parse(GameDatabase.DecodeString("MQ=="));
        int from2 = int.Parse(GameDatabase.DecodeString("Ng=="));
        video_level_diabox.rewardCnt = GameDatabase.EncodeString(UnityEngine.Random.Range(from1, from2).ToString());
        POPUP_OPEN (video_level_diabox.gameObject);

        // Only "dia_box" spends one of NetworkManager's mi_dia_box boxes, restarts the making list
        // and claims at once through RewardClick; other types, such as the quest reward, leave the
        // open popup to the player.
        if(box_reward_type == "dia_box")
        {
            NetworkManager.Instance.mi_dia_box--;
            making_popup.mm_init.MakingListStart();
            video_level_diabox.RewardClick();
        }
    }
    

    /// <summary>
    /// 필드 시작할때 배속 실행
    /// </summary>
    public void TiemScaleStart()
    {
        // A positive TIME_SCALE_DIA gives 1.2, otherwise a positive TIME_SCALE_VIDEO gives 1.1;
        // the two boosts are never added.
        bool buffOn = false;

        int EPP_TIME_SCALE_DIA = EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA");
        if (EPP_TIME_SCALE_DIA > 0)
        {
            Time.timeScale = 1.2f;
            int EPP_TIME_SCALE_VIDEO = EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO");

            buffOn = true;
            // With both counters positive the diamond boost wins and the video buff is ended
            // through BuffTimeScaleVideoEnd.
            if(EPP_TIME_SCALE_VIDEO > 0)
            {
                tsBuff.BuffTimeScaleVideoEnd();
            }
        }
        else if (EPP_TIME_SCALE_DIA <= 0)
        {
            int EPP_TIME_SCALE_VIDEO = EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO");
            if (EPP_TIME_SCALE_VIDEO > 0)
            {
                buffOn = true;

                Time.timeScale = 1.1f;
            }
        }

        // DamageText("fps20low") and BuffOnMng run only when one of the boosts applied.
        if (buffOn)
        {
            DamageText("fps20low");
            tsBuff.BuffOnMng();
        }
    }

    public void TimeScaleEnd()
    {
        // Works back from the current timeScale: a video counter of 1 or less removes 0.1 and a
        // diamond counter of 1 or less removes 0.2. With timeScale 1.2, DIA 1 and VIDEO 0 both
        // branches run, 1.2 - 0.1 - 0.2 = 0.9, and the floor below lifts it back to 1.
        int EPP_TIME_SCALE_VIDEO = EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO");
        int EPP_TIME_SCALE_DIA = EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA");

        float f = Time.timeScale;

        if (EPP_TIME_SCALE_VIDEO <= 1)
        {
            f -= 0.1f;
            tsBuff.BuffTimeScaleVideoEnd();
        }

        if (EPP_TIME_SCALE_DIA <= 1)
        {
            f -= 0.2f;
            tsBuff.BuffTimeScaleDiaEnd();
        }

        Time.timeScale = f;

        // This method never leaves Time.timeScale below 1.
        if (Time.timeScale < 1)
            Time.timeScale = 1f;
    }

    public void ShowAdsFinished(string name)
    {
        // Quest "5" advances for every finished ad, and the three calls after the switch also run
        // for names the switch does not know.
        ToDayQuestClass.SetValueQuest("5");

        switch (name)
        {
            case "TIME_SCALE_VIDEO":
                // 900 becomes the video buff counter and TiemScaleStart applies the speed at once.
                EncryptedPlayerPrefs.SetInt("TIME_SCALE_VIDEO", 900);
                EncryptedPlayerPrefs.SetInt("TIME_SCALE_VIDEO_OF", 1);
                TiemScaleStart();
                break;

            case "buff_angel":
                // The angel finger counter starts at 900 and VideoAngelFinger lowers it by one
                // about every scaled second.
                EncryptedPlayerPrefs.SetInt("buff_angel_time", 900);
                GameDatabase.GetInstance().gInfoValue.AngelFinger = true;

                if (object_getButton.activeSelf)
                {
                    TimeRewardSetting("reward");
                }


                // Slot 35 equal to "0" decides whether the finger button and timer labels are
                // used; the coroutine checks the same slot.
                if (GameDatabase.GetInstance().DictionaryGetData("userData0", 35) == "0")
                {
                    NGUITools.SetActive(object_mFinger_btn[2].gameObject, true);
                }
                StartCoroutine(VideoAngelFinger());

                aInit.aInfo[4].SetData();
                break;

            case "adsReinforcePotion":

                // These two ad rewards skip PSD_Save and add 5 straight to userData0, slot 3 for
                // the potion reward and slot 4 for the stone reward, so 12 becomes "17".
                int userPotion = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
                GameDatabase.GetInstance().DictionarySetData("userData0", 3, (userPotion + 5).ToString());

                rewardPotion_CntTxt.text = "x5";
                POPUP_OPEN(rewardPop_potion);
                break;

            case "adsReinforceSton":
                int userSton = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
                GameDatabase.GetInstance().DictionarySetData("userData0", 4, (userSton + 5).ToString());

                rewardSton_CntTxt.text = "x5";
                POPUP_OPEN(rewardPop_ston);
                break;

            // Each treasure case passes its number to BoxRewardFieldItween, starting from
            // ETC_GAMEOBJECT[7]'s local position.
            case "treasureReward1":
                BoxRewardFieldItween(1, ETC_GAMEOBJECT[7].transform.localPosition);
                break;
            case "treasureReward2":
                BoxRewardFieldItween(2, ETC_GAMEOBJECT[7].transform.localPosition);
                break;
            case "treasureReward3":
                BoxRewardFieldItween(3, ETC_GAMEOBJECT[7].transform.localPosition);
                break;
            case "treasureReward4":
                BoxRewardFieldItween(4, ETC_GAMEOBJECT[7].transform.localPosition);
                break;
            case "treasureReward5":
                BoxRewardFieldItween(5, ETC_GAMEOBJECT[7].transform.localPosition);
                break;

            // The suffix is the multiplier passed to BossKillVideoRewardBoxResult, from 2 to 5.
            case "bosskill_X2":
                BossKillVideoRewardBoxResult(2);
                break;
            case "bosskill_X3":
                BossKillVideoRewardBoxResult(3);
                break;
            case "bosskill_X4":
                BossKillVideoRewardBoxResult(4);
                break;
            case "bosskill_X5":
                BossKillVideoRewardBoxResult(5);
                break;
        }

        VideoCompleteRandomFinger();
        aFamilyDatabase.Active_IDX_5();
        aFamilyDatabase.Active_IDX_19();
    }

    IEnumerator VideoAngelFinger()
    {
        // Each pass waits one scaled second and then starts a fresh copy of itself, so a chain
        // keeps ticking until the counter reaches 0; every chain that is running lowers the
        // counter separately.
        yield return new WaitForSeconds(1f);

        if (EncryptedPlayerPrefs.GetInt("buff_angel_time") > 0)
        {
            // now is read before the decrement, so the label shows the value from before this
            // tick; while MechanicFingerTimePauseCheck is true the counter is held.
            int now = EncryptedPlayerPrefs.GetInt("buff_angel_time");

            if (!MechanicFingerTimePauseCheck())
            {
                int cnt = (now - 1);
                EncryptedPlayerPrefs.SetInt("buff_angel_time", cnt);
            }

            if (now > 0)
            {
                if (GameDatabase.GetInstance().DictionaryGetData("userData0", 35) == "0")
                {
                    // Minutes and seconds from the counter: 125 shows "02 : 05", and % 3600 drops
                    // whole hours, so 3725 shows the same.
                    int minute = (now % 3600) / 60;
                    int second = (now % 60);
                    label_angelfinger.text = string.Format("{0:00} : {1:00}", minute, second);
                    aInit.aInfo[4].reTime.text = string.Format("{0:00} : {1:00}", minute, second);
                }
                else
                {
                    label_angelfinger.text = string.Empty;
                }

                StartCoroutine(VideoAngelFinger());
            }
            else
            {
                label_angelfinger.text = "00 : 00";
                EncryptedPlayerPrefs.SetInt("buff_angel_time", 0);

                if (GameDatabase.GetInstance().DictionaryGetData("userData0", 35) == "0")
                {
                    GameDatabase.GetInstance().gInfoValue.AngelFinger = false;
                    NGUITools.SetActive(object_mFinger_btn[2].gameObject, false);
                }
            }
        }
        else
        {
            // At zero the labels are cleared, the counter is pinned at 0, and with slot 35 at "0"
            // the AngelFinger flag and its button are switched off.
            label_angelfinger.text = string.Empty;
            aInit.aInfo[4].reTime.text = string.Empty;
            EncryptedPlayerPrefs.SetInt("buff_angel_time", 0);

            if (GameDatabase.GetInstance().DictionaryGetData("userData0", 35) == "0")
            {
                GameDatabase.GetInstance().gInfoValue.AngelFinger = false;
                NGUITools.SetActive(object_mFinger_btn[2].gameObject, false);
            }
        }
    }
    
    /// <summary>
    /// type 1 grants potions, 0 stones and 2 diamonds, which also sends user info to the server; 3
    /// opens a random dia box without spending a box, and other values do nothing.
    /// </summary>
    public void QuestReward(int type, int rwd_cnt)
    {
        switch(type)
        {
            case 1:
                GameDatabase.GetInstance().gInfoValue.PSD_Save(rwd_cnt, 0, 0, 0, false, false);
                StringBuilderRemove();
                rewardPotion_CntTxt.text = sb.Append("x").Append(rwd_cnt).ToString();
                POPUP_OPEN(rewardPop_potion);
                break;
            case 0:
                GameDatabase.GetInstance().gInfoValue.PSD_Save(0, rwd_cnt, 0, 0, false, false);
                StringBuilderRemove();
                rewardSton_CntTxt.text = sb.Append("x").Append(rwd_cnt).ToString();
                POPUP_OPEN(rewardPop_ston);
                break;
            case 2:
                GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, rwd_cnt, 0, true, false);
                StringBuilderRemove();
                rewardDia_CntTxt.text = sb.Append("x").Append(rwd_cnt).ToString();
                NetworkManager.Instance.UserInfoSender();
                POPUP_OPEN(rewardPop_dia);
                break;
            case 3:
                DiaBoxOpen("day_quest_reward");
                break;
        }
    }

    public void FBLike()
    {
        // Invoke counts in scaled time, so multiplying by timeScale keeps the real delay near 0.2
        // s: at 1.2 the scaled delay is 0.24.
        Invoke("FacebookLikeReward", Time.timeScale * 0.2f);
    }
    void FacebookLikeReward()
    {
        // Slot 19 set to "1" records the claim before 200 go into PSD_Save's first slot.
        GameDatabase.GetInstance().DictionarySetData("userData0", 19, "1");
        GameDatabase.GetInstance().gInfoValue.PSD_Save(200, 0, 0, 0, true, false);
        rewardPotion_CntTxt.text = "x200";
        POPUP_OPEN(rewardPop_potion);

        aInit.aInfo[2].SetData();
    }

    public void CafeLink()
    {
        Invoke("CafeLinkReward", Time.timeScale * 0.2f);
    }

    void CafeLinkReward()
    {
        // Slot 24 records this claim in the same way, with the same 200-unit grant.
        GameDatabase.GetInstance().DictionarySetData("userData0", 24, "1");
        GameDatabase.GetInstance().gInfoValue.PSD_Save(200, 0, 0, 0, true, false);
        rewardPotion_CntTxt.text = "x200";
        POPUP_OPEN(rewardPop_potion);

        aInit.aInfo[3].SetData();
    }

    public void FriendLink()
    {
        Singleton<GPGSMng>.GetInstance.ShareUrl();

        // "share" holds a unix time as a string; when it is empty the deadline is now plus 5
        // seconds.
        if(PlayerPrefs.GetString("share") != string.Empty)
        {
            friendShareTime = System.Int64.Parse(PlayerPrefs.GetString("share"));
        }
        else
        {
            friendShareTime = Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now) + 5;
        }

        // Runs once after about 0.5 real seconds; nothing reschedules it.
        Invoke("FriendShareLinkRefresh", Time.timeScale * 0.5f);
    }

    void FriendShareLinkRefresh()
    {
        // Before the deadline nothing happens; after it the next deadline is set 18000 seconds
        // ahead and 5 are granted into PSD_Save's first slot.
        if (Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now) >= friendShareTime)
        {
            long time = Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now) + 18000;
            PlayerPrefs.SetString("share", time.ToString());
            GameDatabase.GetInstance().gInfoValue.PSD_Save(5, 0, 0, 0, true, false);
            rewardPotion_CntTxt.text = "x5";
            POPUP_OPEN(rewardPop_potion);

            fu_share.ShareSetData();
        }
    }


    public MonsterObjectMng NowMonMng()
    {
        return now_MonsterObjMng;
    }
    //펫 공격 시간
    IEnumerator PetAttackTime()
    {
        // Every exit path below starts a new copy, so one chain keeps running for as long as the
        // object lives.
        yield return new WaitForSeconds(petattacktime);

        bool stop = false;

        if (nowPopup)
            stop = true;

        if (gType == GameType.GamePause || gType == GameType.GameTypeChangeWait)
            stop = true;

        if((GameDatabase.GetInstance().pDataReturn.mDefaltCnt + GameDatabase.GetInstance().pDataReturn.mPetBossCnt) == 0)
            stop = true;

        // While a popup is open, the game is paused or switching, no pets exist or aFmy_chrt_mng
        // is hidden, the loop polls once a second without attacking.
        if(stop || !aFmy_chrt_mng.gameObject.activeSelf)
        {
            petattacktime = 1;
            StartCoroutine(PetAttackTime());
            yield break;
        }

        // A monster below 0 hp is skipped but the attack-speed interval is kept: speed 1.5 plus
        // rebirth bonus 0.5 gives 1 / 2 = 0.5 s.
        if (now_MonsterObjMng.enemy_hp < 0)
        {
            petattacktime = 1f / (GameDatabase.GetInstance().pDataReturn.pocketAttackSpd + GameDatabase.GetInstance().rDataReturn.rebrithValue[0]);
            StartCoroutine(PetAttackTime());
            yield break;
        }

        string monNum = string.Empty; //랜덤 몬스터 인덱스

        float default_rnd = GameDatabase.GetInstance().pDataReturn.mDefaltCnt / 2; //볼의 반 (랜덤 몹 사용)
        float boss_rnd = GameDatabase.GetInstance().pDataReturn.mPetBossCnt; //보스 펫의 갯수가 곧 퍼센트 갯수

        // The roll is compared with the boss pet count as a percentage: with 7 boss pets a roll
        // below 7 takes the boss branch, which throws a large boss sprite only when relic 2 is
        // owned.
        float rnd_prc = UnityEngine.Random.Range(0f, 100f);

        if (rnd_prc >= boss_rnd)
        {
            int rVal = UnityEngine.Random.Range(0, GameDatabase.GetInstance().UserDicCount("userData8"));
            monNum = GameDatabase.GetInstance().DictionaryGetData("userData8", rVal);

            StringBuilderRemove();
            pocketAttackSpr[petAttackAniNum].spriteName = sb.Append("monster_").Append(monNum).ToString();
            pocketAttackSpr[petAttackAniNum].height = 30;
            pocketAttackSpr[petAttackAniNum].width = 30;
            pocketAttackThrow[petAttackAniNum].throwNum = 1;
        }
        else
        {

            if(GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(2))
            {
                int rVal = UnityEngine.Random.Range(0, GameDatabase.GetInstance().UserDicCount("userData9"));
                string monNum2 = GameDatabase.GetInstance().DictionaryGetData("userData9", rVal);

                StringBuilderRemove();
                pocketAttackSpr[petAttackAniNum].spriteName = sb.Append("monster_").Append(monNum2).ToString();
                pocketAttackSpr[petAttackAniNum].height = 60;
                pocketAttackSpr[petAttackAniNum].width = 60;
                pocketAttackThrow[petAttackAniNum].throwNum = 20; //20번 땅바닥 데미지 주는 거
            }
            else
            {
                int rVal = UnityEngine.Random.Range(0, GameDatabase.GetInstance().UserDicCount("userData8"));
                monNum = GameDatabase.GetInstance().DictionaryGetData("userData8", rVal);

                StringBuilderRemove();
                pocketAttackSpr[petAttackAniNum].spriteName = sb.Append("monster_").Append(monNum).ToString();
                pocketAttackSpr[petAttackAniNum].height = 30;
                pocketAttackSpr[petAttackAniNum].width = 30;
                pocketAttackThrow[petAttackAniNum].throwNum = 1;
            }
        }

        
        // After the throw the index moves round-robin over pocketAttackThrow, so pocketAttackSpr
        // must have at least as many entries.
        pocketAttackThrow[petAttackAniNum].Shoot();

        petAttackAniNum++;
        if (petAttackAniNum >= pocketAttackThrow.Count)
            petAttackAniNum = 0;

        // The next wait is the inverse of total attack speed, for example 1 / 4 = 0.25 s.
        petattacktime = 1f / (GameDatabase.GetInstance().pDataReturn.pocketAttackSpd + GameDatabase.GetInstance().rDataReturn.rebrithValue[0]);

        StartCoroutine(PetAttackTime());
    }

    public void PetAttackDamageAction(int numType)
    {
        // Damage is dropped while ActionPauseCheck reports a pause.
        if (ActionPauseCheck())
            return;
        
        if (!now_MonsterObjMng.moveState && now_MonsterObjMng.enemy_hp >= 0)
        {
            // numType 20 matches the throwNum set for boss throws, so those deal mPetBossDmg; any
            // other value deals mPetDefaltDmg.
            long attack = GameDatabase.GetInstance().pDataReturn.mPetDefaltDmg;
            if (numType == 20)
                attack = GameDatabase.GetInstance().pDataReturn.mPetBossDmg;

            Vector2 effPosition = Vector2.zero;

            // Effect slots are used round-robin; if the current slot is still enabled no effect is
            // placed and effPosition stays zero, but the coin and damage still apply.
            if (!spr_AttackEffect[attack_eff_num].enabled)
            {
                trn_AttackEffect[attack_eff_num].localPosition = attackEffPos[UnityEngine.Random.Range(0, attackEffPos.Length)];
                effPosition = trn_AttackEffect[attack_eff_num].localPosition;
                spr_AttackEffect[attack_eff_num].enabled = true;
                attack_eff_num++;
                if (attack_eff_num >= trn_AttackEffect.Length)
                    attack_eff_num = 0;
            }


            AttackCoin(effPosition); //펫 공격할때 나오는 동전 
            MonsterAttackDamage(attack, "pet", false);
        }
    }

    //공격 주기 수치를 바꾸기
    public void AttackTimeReset()
    {
        // The item speed-up forces 0.1 s; otherwise attacktimesave is divided by mAutoAttackSpd,
        // so 2 / 4 gives 0.5, and a zero or negative speed falls back to attacktimesave.
        if (sDM.ItemAttackSpdUp)
        {
            attacktime = 0.1f;
        }
        else
        {
            float rTime = GameDatabase.GetInstance().gInfoValue.mAutoAttackSpd;

            if(rTime > 0)
            {
                attacktime = (attacktimesave / rTime);
            }
            else
            {
                attacktime = attacktimesave;
            }
        }
    }

    //자동공격
    IEnumerator AutoAttack()
    {
        // Ticks every 0.1 scaled seconds; this coroutine only lowers attacktime and never refills
        // it, so once it reaches zero every tick attacks.
        yield return new WaitForSeconds(0.1f);
        attacktime -= 0.1f;

        if (attacktime <= 0 && now_MonsterObjMng != null)
        {
            if(now_MonsterObjMng.enemy_hp >= 0)
                TouchAttack(1.5f, 0);
        }

        StartCoroutine(AutoAttack());
    }

    void AutoInvokAttack()
    {
        // A null manager or a monster below 0 hp skips the attack.
        if (now_MonsterObjMng != null)
        {
            if (now_MonsterObjMng.enemy_hp >= 0)
                TouchAttack(1.5f, 0);
        }
    }

    /// <summary>
    /// 맵 로드
    /// </summary>
    void StageMapLoad(string gt)
    {
        if (gt == "basicgame")
        {
            // Slot 1 of userData1 is the map index into mapTxtList and mapTileTxtList. The first
            // load instantiates the map prefab under gameParent and sets textures directly; later
            // loads tween to the new textures.
            int userDataNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
            if (sMapping == null)
            {
                GameObject mapPrefab = Instantiate(GameDatabase.LoadMapPrefab());

                mapPrefab.transform.parent = gameParent.transform;

                PrefabCreatePRSDefalt(mapPrefab);

                sMapping = mapPrefab.GetComponent<Scroll_Mapping>();
                sMapping.mapNumber = userDataNum;
                sMapping.rendererRoad.material.mainTexture = mapTxtList[userDataNum];
                sMapping.rendererRoadTile.material.mainTexture = mapTileTxtList[userDataNum];
            }
            else
            {
                sMapping.mapNumber = userDataNum;
                StartCoroutine(sMapping.StartTweenColor(mapTxtList[userDataNum], mapTileTxtList[userDataNum]));
            }
        }
        else if (gt == "bossdungeon")
        {
            // The boss and day dungeons use the sMapping created by an earlier basicgame load; the
            // boss dungeon always uses index 0 and the day dungeon uses DayDg_Type.
            int bossDgLoadNum = 0;
            sMapping.mapNumber = bossDgLoadNum;
            StartCoroutine(sMapping.StartTweenColor(bossMapTxtList[bossDgLoadNum], bossMapTileTxtList[bossDgLoadNum]));
        }
        else if (gt == "daydungeon")
        {
            int DgLoadNum = day_DglevelInit.DayDg_Type;
            sMapping.mapNumber = DgLoadNum;
            StartCoroutine(sMapping.StartTweenColor(map_day_dungeon[DgLoadNum], map_tile_day_dungeon[DgLoadNum]));
        }

    }

    IEnumerator BossDungeonRewardPopUp()
    {
        // The popup opens after half a second and its close button appears half a second later,
        // both in scaled time.
        yield return new WaitForSeconds(0.5f);
        POPUP_OPEN(bd_reward_popup);

        yield return new WaitForSeconds(0.5f);
        NGUITools.SetActive(bd_reward_close, true);
    }
}
