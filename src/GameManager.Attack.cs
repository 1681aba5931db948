/*
 * Sets up the four monster slots for the basic game, the day dungeon or the boss dungeon, and
 * turns screen taps into sword damage against the current target, now_MonsterObjMng. A tap flows
 * from ScreenAttack to TouchAttack, which rolls damage, applies power-up and critical multipliers,
 * then calls MonsterAttackDamage to subtract HP, refresh the HP bar and add gold. A boss slot
 * (monster number 20) first has to start a timed fight through AttackFirstBossMonster, and
 * BossTime then counts that fight down. AttackData must set m_xInt before the damage helpers read
 * it while a power-up item is active. Progress is stored as strings in GameDatabase dictionaries;
 * for example, userData1 key 2 holds the current monster number and key 3 holds its HP.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ScottGarland;

public partial class GameManager : MonoBehaviour {

/*!
 * @brief 몬스터 기초 셋팅
 */
	void MonsterEnemyInit(string gt) {
		// Runs the setup for the mode named in gt; only "basicgame" creates slot objects, so the
		// other modes index now_MonsterObjList and need it to be filled already. This counter is
		// reset on every call and goes up each time a basic-game slot ends up with monster number
		// 0.
		bossCreateBackMnum = 0;
		GameObject obj_MonsterEnemy = null;
		int pos_local = 0;
		int g_dic_enemy_map = GameDatabase.GetInstance().gInfoValue.MapRotateCount();	// 맵회전수
		// int.Parse throws if these stored values are empty or not numeric.
		int dungoen_num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
		int num_dic_enemy = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 2));
		int k = 0;

		// In the basic game, k is the number of entries in userData2 (the shuffled order built by
		// CreateMonsterList). A positive k means an ordinary monster is resumed, and 0 means a
		// boss is placed in the front slot.
		if (gt == "basicgame") {
			if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2")) {
				k = GameDatabase.GetInstance().UserDicCount("userData2");
			}
			else {
				k = 0;
			}
		}

		bool boss_pass = false;

		// Adds the stored current monster number to the list; slot 0 may overwrite it later
		// through tempNowFourMonster[j].
		tempNowFourMonster.Add(num_dic_enemy);

		if (gt == "daydungeon") {
			int btype = day_DglevelInit.DayDg_Type;

			// Each day-dungeon slot takes its HP from DayMonsterHp, and its sprite name uses the
			// running day_dg_monster_num. That counter is not reset here, so the next call
			// continues the sequence.
			for (int j = 0; j < 4; j++) {
				now_MonsterObjList[j].defalt_hp = DayMonsterHp[j];
				now_MonsterObjList[j].enemy_hp = DayMonsterHp[j];
				// A treasure_type of -1 marks a slot that is not a treasure box.
				now_MonsterObjList[j].treasure_type = -1;
				now_MonsterObjList[j].mapNum = day_DglevelInit.DayDg_Type;
				now_MonsterObjList[j].map_rotateCnt = day_DglevelInit.DayDg_LvNumber;
				now_MonsterObjList[j].enemy_num = j;
				now_MonsterObjList[j].BossHeadCostume();
				StringBuilderRemove();
				now_MonsterObjList[j].EnemySprite(sb.Append("monster_").Append(btype).Append("_").Append(day_dg_monster_num).ToString());

				day_dg_monster_num++;
			}
		}
		else if (gt == "bossdungeon") {
			bd_nowPointKip[0] = 0;
			bd_nowPointKip[1] = 0;

			// Restores boss-dungeon progress from userData0 keys 40 to 43: starting map rotation,
			// kill index, the front monster's remaining HP and the distance in meters.
			bd_StartMapRotate = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 40));
			bd_killCntEnd4 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 41));
			BigInteger nowKipMonster = new BigInteger(GameDatabase.GetInstance().DictionaryGetData("userData0", 42));
			bd_inMeter = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 43));
			// Each kill index fills a fifth of the bar; for example, index 3 gives 0.6.
			uProg_bdInReward.value = bd_killCntEnd4 * 0.2f;

			for (int j = 0; j < 4; j++) {
				StringBuilderRemove();
				string txt_nowHp = sb.Append("hp_monster_").Append(bd_StartMapRotate).Append("_").Append(bd_killCntEnd4).ToString();
				BigInteger ktHp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(txt_nowHp, 20);
				StringBuilderRemove();
				string txt_defalt = sb.Append("hp_monster_").Append(bd_StartMapRotate).Append("_").Append(bd_killCntEnd4).ToString();
				BigInteger hp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(txt_defalt, 20);
				// Only the front slot resumes the saved, partly damaged HP. The other slots start
				// at the full table value for their own kill index.
				if (j == 0) { hp = nowKipMonster; }

				now_MonsterObjList[j].mapNum = bd_killCntEnd4;
				now_MonsterObjList[j].map_rotateCnt = bd_StartMapRotate;
				now_MonsterObjList[j].moveposNum = j;
				// Slots are spaced 75 units apart: 0, 75, 150, 225.
				now_MonsterObjList[j].transform.localPosition = new Vector3 (pos_local, 0, 0);
				now_MonsterObjList[j].defalt_hp = ktHp;
				now_MonsterObjList[j].enemy_hp = hp;
				now_MonsterObjList[j].enemy_num = 20;
				now_MonsterObjList[j].treasure_type = -1;
				now_MonsterObjList[j].bHeadCostume.alpha = 0;
				StringBuilderRemove();
				now_MonsterObjList[j].EnemySprite(sb.Append("monster_").Append(bd_killCntEnd4).Append("_").Append(20).ToString());
				pos_local += 75;

				// The kill index wraps within 0 to 4, so a start of 3 gives the four slots indexes
				// 3, 4, 0 and 1, and each slot's HP key and sprite use its own index.
				bd_killCntEnd4++;
				if (bd_killCntEnd4 >= 5) { bd_killCntEnd4 = 0; }
			}

			StringBuilderRemove();
			label_MonsterName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_").Append(0).ToString())[20];

			StringBuilderRemove();
			label_SwordView[9].text = sb.Append(bd_inMeter).Append("m").ToString();

			for (int j = 0; j < 4; j++) {
				now_MonsterObjList[j].bHeadCostume.alpha = 0;
			}
		}
		else if (gt == "basicgame") {
			bd_StartMapRotate = 0;
			int count_list = now_MonsterObjList.Count;	// 담겨있는 몬스터 마나놈 숫자

			for (int j = 0; j < 4; j++) {
				// count_list is read once before the loop. If the list starts empty, all four
				// slots are instantiated from the prefab; otherwise the existing objects are
				// reused.
				if (count_list == 0) {
					obj_MonsterEnemy = (GameObject)GameObject.Instantiate(GameDatabase.LoadMonsterEnemy());
					StringBuilderRemove();
					obj_MonsterEnemy.name = sb.Append("Monster_Enemy(").Append(j).Append(")").ToString();
					obj_MonsterEnemy.transform.parent = gameMosterParent.transform;
					obj_MonsterEnemy.transform.localEulerAngles = Vector3.zero;
					obj_MonsterEnemy.transform.localScale = Vector3.one;

					now_MonsterObjList.Add(obj_MonsterEnemy.GetComponent<MonsterObjectMng>());
				}

				now_MonsterObjList[j].MonsterListRefresh();					// 사전 컬리젼 폐쇄

				now_MonsterObjList[j].moveposNum = j;
				now_MonsterObjList[j].transform.localPosition = new Vector3 (pos_local, 0, 0);

				MonsterObjectMng mng = now_MonsterObjList[j];
				BigInteger hp = 0;

				// 여기부터 보스 던젼(Num과 KilNun 및 보물상자에 관한 내용)은 빠진 단계
				// 몬스터 출력 관련
				mng.map_rotateCnt = g_dic_enemy_map;

				// 가운데껀 뺀다
				if (j == 0) {
					// The front slot resumes an ordinary monster. Its HP comes from userData1 key
					// 3, and "1585" is used when that value is empty.
					if (k > 0) {
						string txt_dic_4 = GameDatabase.GetInstance().DictionaryGetData("userData1", 3);
						if (txt_dic_4 == string.Empty) { txt_dic_4 = "1585"; }
						hp = new BigInteger(txt_dic_4);

						StringBuilderRemove();
						label_MonsterName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_").Append(dungoen_num).ToString())[num_dic_enemy];

						StringBuilderRemove();
						mng.EnemySprite(sb.Append("monster_").Append(dungoen_num).Append("_").Append(num_dic_enemy).ToString());

						string num_dic_enemy_kill = GameDatabase.GetInstance().DictionaryGetData("userData1", 4);
						// The kill number defaults to 5 when it is empty or "0". A slot whose
						// monster number equals it becomes a treasure box instead of a monster.
						if (num_dic_enemy_kill == string.Empty || num_dic_enemy_kill == "0") {
							num_dic_enemy_kill = "5";
						}

						if (num_dic_enemy == 0) {
							num_dic_enemy = 1;
						}
						mng.enemy_num = num_dic_enemy;
						now_MonsterObjMng = mng;

						if (int.Parse(num_dic_enemy_kill) == num_dic_enemy) {		// 보물상자
							// The rating is 0 when VideoAdsCheck is false. Otherwise a nonzero
							// m_FieldSaveTreasureBoxRating replaces the TreasureRating result, and
							// a zero one keeps that result.
							int treasure_image = GameDatabase.GetInstance().gInfoValue.TreasureRating(g_dic_enemy_map, 0);

							if (!GPGSMng.GetInstance.uADMng.VideoAdsCheck()) {
								treasure_image = 0;
							}
							else {
								if (m_FieldSaveTreasureBoxRating != 0) {
									treasure_image = m_FieldSaveTreasureBoxRating;
								}
							}

							StringBuilderRemove();
							mng.EnemySprite(sb.Append("TreasureBox_").Append(treasure_image).ToString());
							mng.treasure_type = treasure_image;

						}
						else {
							StringBuilderRemove();
							mng.EnemySprite(sb.Append("monster_").Append(dungoen_num).Append("_").Append(num_dic_enemy).ToString());
							mng.treasure_type = -1;
						}

						// The HP is read again, this time also treating "0" as missing, and it
						// replaces the value set above.
						string txt_dic_4_2 = GameDatabase.GetInstance().DictionaryGetData("userData1", 3);
						if (txt_dic_4_2 == string.Empty || txt_dic_4_2 == "0") {
							txt_dic_4_2 = "1585";
						}
						hp = new BigInteger(txt_dic_4_2);

					}
					else if (k == 0 && bossCreateBackMnum == 0 && !boss_pass) {
						// With k at 0 the front slot becomes the boss. Its HP comes from table
						// entry 20, k and tempNowFourMonster[0] are set to 20, and boss_pass stops
						// any later slot from also becoming a boss.
						now_MonsterObjMng = mng;

						if (bossCreateBackMnum == 0) {
							StringBuilderRemove();
							string txt_defalt = sb.Append("hp_monster_").Append(g_dic_enemy_map).Append("_").Append(dungoen_num).ToString();
							hp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(txt_defalt, 20);					// HP

							k = 20;
							tempNowFourMonster[j] = 20;
							boss_pass = true;
						}
						else {
							hp = 0;
							k = 0;
							mng.treasure_type = -1;
							tempNowFourMonster[j] = bossCreateBackMnum;
							bossCreateBackMnum++;
						}

						mng.enemy_num = k;

						StringBuilderRemove();
						mng.EnemySprite(sb.Append("monster_").Append(dungoen_num).Append("_").Append(k).ToString());
						// Resetting k to 0 makes the three slots behind a boss take the k == 0
						// branch below, so they show the blank "No" sprite with 0 HP.
						k = 0;

					}

					mng.enemy_hp = hp;
					mng.defalt_hp = hp;
					// Only the front slot updates the on-screen HP bar, because it is the target
					// that now_MonsterObjMng points to.
					SetMonsterHp(hp, hp);
				}
				else {
					// Back slots are filled only when k is neither 0 (a boss is in front) nor 20.
					if (k != 20 && k != 0) {
						// 기본게임끼리 몬스터 번호 중복 방지코드 # 여기서
						int ran_result = returnMonsterNumber(num_dic_enemy, "init");		// 기본게임시 일반몬스터 난수 발생 - 보스 제외 1~18
						tempNowFourMonster.Add(ran_result);

						// A 0 result while no boss has been placed yet turns this slot into the
						// boss, with number 20 and HP from table entry 20.
						if (ran_result == 0 && bossCreateBackMnum == 0 && !boss_pass) {
							if (bossCreateBackMnum == 0) {
								StringBuilderRemove();
								string txt_defalt = sb.Append("hp_monster_").Append(g_dic_enemy_map).Append("_").Append(dungoen_num).ToString();
								hp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(txt_defalt, 20);					// HP

								ran_result = 20;
								tempNowFourMonster[j] = 20;
								boss_pass = true;
							}
							else {
								hp = 0;
								ran_result = 0;
								mng.treasure_type = -1;
								tempNowFourMonster[j] = bossCreateBackMnum;
								bossCreateBackMnum++;
							}

							mng.enemy_num = ran_result;

							StringBuilderRemove();
							mng.EnemySprite(sb.Append("monster_").Append(dungoen_num).Append("_").Append(ran_result).ToString());
						}
						else {
							if (ran_result != 0) {
								mng.enemy_num = ran_result;
								StringBuilderRemove();
								string txt_defalt = sb.Append("hp_monster_").Append(g_dic_enemy_map).Append("_").Append(dungoen_num).ToString();
								hp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(txt_defalt, ran_result);					// HP
							}
							else if (ran_result == 0) {
								tempNowFourMonster[j] = bossCreateBackMnum;
								bossCreateBackMnum++;
								mng.enemy_num = 0;
								hp = 0;
							}

							string num_dic_enemy_kill = GameDatabase.GetInstance().DictionaryGetData("userData1", 4);
							// In this branch only an empty value falls back to 5; unlike the front
							// slot, "0" is kept.
							if (num_dic_enemy_kill == string.Empty) {
								num_dic_enemy_kill = "5";
							}

							if (int.Parse(num_dic_enemy_kill) == ran_result) {
								// 보물상자
								int treasure_image = GameDatabase.GetInstance().gInfoValue.TreasureRating(g_dic_enemy_map, 0);

								if (!GPGSMng.GetInstance.uADMng.VideoAdsCheck()) {
									treasure_image = 0;
								}
								else {
									if (m_FieldSaveTreasureBoxRating != 0) {
										treasure_image = m_FieldSaveTreasureBoxRating;
									}
									else {
										treasure_image = 0;
									}
								}

								StringBuilderRemove();
								mng.EnemySprite(sb.Append("TreasureBox_").Append(treasure_image).ToString());
								mng.treasure_type = treasure_image;

								StringBuilderRemove();
								string txt_defalt = sb.Append("hp_monster_").Append(g_dic_enemy_map).Append("_").Append(dungoen_num).ToString();
								// A treasure box in a back slot takes its HP from table entry 19.
								hp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(txt_defalt, 19);					// HP
							}
							else {
								StringBuilderRemove();
								mng.EnemySprite(sb.Append("monster_").Append(dungoen_num).Append("_").Append(ran_result).ToString());
								mng.treasure_type = -1;
							}
						}
					}
					else if (k == 0) {
						mng.enemy_spr.spriteName = "No";
					}

					// Back slots store their HP but do not touch the HP bar, which always shows
					// the front target.
					mng.defalt_hp = hp;
					mng.enemy_hp = hp;
				}

				pos_local = pos_local + 75;
			}

			// MeterCheck runs once, after all four basic-game slots are set.
			MeterCheck();
		}

		SetMonsterName();
	}

	/// <summary>
	/// Refills userData2 with a random order of monster numbers 1 to 18 at keys 0 to 17. Each step
	/// draws a random index from the remaining pool, stores that number and removes it, so no
	/// number repeats. The dictionary is cleared if it exists, or created if not, so old entries
	/// never remain.
	/// </summary>
	void CreateMonsterList() {
		monRanShake.Clear();

		if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2")) {
			GameDatabase.GetInstance().userDicData["userData2"].Clear();
		}
		else {
			GameDatabase.GetInstance().userDicData.Add("userData2", new Dictionary<int, string>());
		}

		for (int i = 1; i <= 18; i++) {
			monRanShake.Add(i);
		}

		if (monRanShake.Count > 0) {
			int j = 0;

			while (monRanShake.Count > 0) {
				int ranNum = UnityEngine.Random.Range(0, monRanShake.Count);
				int monNum = monRanShake[ranNum];

				GameDatabase.GetInstance().DictionarySetData("userData2", j, monNum.ToString());

				monRanShake.RemoveAt(ranNum);

				j++;
			}
		}
	}

/*!
 * @brief 보스 소환 버튼 활성화
 */
	public void BossDirectButtonOn() {
		// The boss summon button is shown only in the basic game.
		if (gType == GameType.BasicGame) {
			label_boss_direct.text = "-3";
			NGUITools.SetActive(object_boss_direct, true);
		}
	}

	/// <summary>
	/// Returns -1 after a boss fight has timed out, because BossTime sets that value on expiry.
	/// </summary>
	public float GetBossRemainderTime() {
		return bossAttackTime;
	}
	/// <summary>
	/// Does nothing while a popup is open, which freezes the countdown.
	/// </summary>
	void BossTime() {
		if (nowPopup) { return; }

		if (mBossAttackStart) {
			// The remaining time goes down by Time.deltaTime multiplied by Time.timeScale.
			bossAttackTime = bossAttackTime - Time.deltaTime * Time.timeScale;

			// Without relic 1 the bonus-time suffix is cleared, so the label shows only the
			// seconds.
			if (!GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(1)) {
				tempBossRebTimeStr = string.Empty;
			}

			// The bar shows the remaining share of the total time; for example, 5 of 20 seconds
			// gives 0.25.
			prog_BossTreasureHp.value = bossAttackTime / tempBossTime;

			StringBuilderRemove();
			label_BossTreasureTime.text = sb.Append(bossAttackTime.ToString("N1")).Append(tempBossRebTimeStr).ToString();

			if (bossAttackTime <= 0) {
				NGUITools.SetActive(ETC_GAMEOBJECT[3], false);

				mBossAttackStart = false;
				// Setting the time to -1 and clearing mBossAttackStart makes this expiry block run
				// only once.
				bossAttackTime = -1;

				// If the boss still has HP, clearing mBossUpdate lets AttackFirstBossMonster start
				// a new fight later, because it needs both flags to be false.
				if (now_MonsterObjMng.enemy_hp > 0) {
					mBossUpdate = false;
					animation_Player.Play("bossfailed");

					if (gType == GameType.BasicGame) {
						// Any literal backslash-n in the table text is replaced by a real line
						// break before the fail popup opens.
						label_SwordView[18].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[110].Replace("\\n", "\n");
						POPUP_OPEN(ETC_GAMEOBJECT[5]);
					}
					else if (gType == GameType.DayDungeon) {
						DayDungeonFail(111);
					}
				}

				prog_BossTreasureHp.value = 0;
				label_BossTreasureTime.text = "0";
				ETC_SPRITE[2].spriteName = "main-copy2_04";
			}
		}
	}

/*!
 * @brief 화면 눌렀을 때 발동하는 메서드
 */
	public void ScreenAttack() {
		// In the ia_expend3 ON state, a tap only plays the touch effect and deals no damage.
		if (ia_expend3 == InAppExpendState_3.ON) {
			TouchPositionEffect();
			Invoke("TouchClickState", Time.timeScale * 0.05f);
			return;
		}

		// A tap deals damage only while clicks are enabled and fewer than five fingers are down.
		// It passes 1 as tch_type, so TouchAttack skips AttackTimeReset.
		if (C_s == ClickState.ON && Input.touchCount < 5) {		// touchCount
			TouchAttack(1.5f, 1);

		// ----------------------------------------------------
		// 터치 카운트 수치
			sa_Cnt++;
			// userData11 key 0 holds the lifetime tap count and goes up by one on every tap.
			long ktest = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData11", 0));
			GameDatabase.GetInstance().DictionarySetData("userData11", 0, (ktest + 1).ToString());

			// Taps are batched into userData0 key 25. Random.Range(100, 110) gives a threshold
			// from 100 to 109, so with a threshold of 104 the 105th tap adds 105 and resets the
			// count.
			if (sa_Cnt > nextTchAddCnt) {
				GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(0);

				long _q_cnt4 = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 25));
				GameDatabase.GetInstance().DictionarySetData("userData0", 25, (_q_cnt4 + sa_Cnt).ToString());

				sa_Cnt = 0;
				nextTchAddCnt = UnityEngine.Random.Range(100, 110);
			}

		// GPGS 터치 신체 뿌셔!  +++==> 50회 업적
			GameDatabase.GetInstance().gInfoValue.myTouchCount++;
			TouchCount_google_Achievement();

			// Clicks are disabled and turned back on by TouchClickState after 0.05 seconds times
			// timeScale, which limits how fast taps can land.
			if (C_s == ClickState.ON) {
				TouchPositionEffect();
				C_s = ClickState.OFF;
				Invoke("TouchClickState", Time.timeScale * 0.05f);
			}
		}
	}

	void TouchClickState() {
		C_s = ClickState.ON;
	}

/*!
 * @brief 몬스터 피해 추이
 */
	public void MonsterAttackDamage(BigInteger atk_damage, string dmg_type, bool _cri = false) {
		// A damage number appears only for sword-type damage; other types lower HP without showing
		// one.
		if (dmg_type == "sword" || dmg_type == "finger_sword") {
			DamageAttackText(atk_damage.ToString(), _cri);
		}

		now_MonsterObjMng.enemy_hp = now_MonsterObjMng.enemy_hp - atk_damage;

		// Only the display is clamped at 0. enemy_hp itself can stay negative, and TouchAttack
		// checks for that to stop further hits.
		if (now_MonsterObjMng.enemy_hp < 0) {
			prog_MonsterHp.value = 0;
			label_MonsterHp.text = "0";
		}

		if (dmg_type == "sword" || dmg_type == "finger_sword") {
			// The hit animation plays at double speed unless the boss attack animation is already
			// running.
			if (!now_MonsterObjMng.enemy_ani.IsPlaying("bossattacks")) {
				now_MonsterObjMng.enemy_ani.Play("monsterattack");
				now_MonsterObjMng.enemy_ani["monsterattack"].speed = 2;
			}
		}

		SetMonsterHp(now_MonsterObjMng.enemy_hp, now_MonsterObjMng.defalt_hp);

		// -------------------------------------
		// 해당 유물 골드 획득량 증가
		BigInteger tempDmg = atk_damage + (atk_damage * (int)(CityAbility.getInstance().mCityAbility9 + aFamilySetDatabase.LoadSetAbility(3)));
		CalculationMoneySave(tempDmg.ToString(), 1, false);
	}

	/// <summary>
	/// Starts a timed boss fight and returns true only when neither flag is set; otherwise it
	/// changes nothing and returns false.
	/// </summary>
	private bool AttackFirstBossMonster() {
		if (!mBossAttackStart && !mBossUpdate) {
			bossStartPsuse = true;

			if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1) {
				MainKangtaGrigiButtonImage(1);
			}

			int dungDat = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));

			StringBuilderRemove();
			float t_score = 20;
			// The base time is 20 seconds. With relic 1 and a rebrithValue[1] of 0.5, the bonus is
			// 10, the total is 30 and the suffix reads "(+10)".
			if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(1)) {
				float t_bonus_timer = t_score * GameDatabase.GetInstance().rDataReturn.rebrithValue[1];
				tempBossTime = t_score + t_bonus_timer;
				StringBuilderRemove();
				tempBossRebTimeStr = sb.Append("(+").Append(t_bonus_timer).Append(")").ToString();
			}
			else {
				tempBossRebTimeStr = string.Empty;
				tempBossTime = t_score;
			}

			bossAttackTime = tempBossTime;
			prog_BossTreasureHp.value = 1;

			label_etc[8].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[129];
			NGUITools.SetActive(ETC_GAMEOBJECT[3], true);
			NGUITools.SetActive(object_boss_direct, false);
			mBossAttackStart = true;
			mBossUpdate = true;
			StringBuilderRemove();
			ETC_SPRITE[1].spriteName = sb.Append("monster_").Append(dungDat).Append("_20").ToString();
			ETC_SPRITE[1].MakePixelPerfect();

			StringBuilderRemove();
			label_bosspopText[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_").Append(dungDat).ToString())[20];
			StringBuilderRemove();
			label_bosspopText[1].text = sb.Append("HP : ").Append(ConvertMoneyToString(now_MonsterObjMng.enemy_hp.ToString())).ToString();
			StringBuilderRemove();
			int _getPoint = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 21));	// 보스 토벌 - 현재 횟수 획득포인트
			// Stored point counts above 200 are replaced by BossKillRebPointMaxCnt before indexing
			// the rebirth_boss_kill_Point table.
			if (_getPoint > 200) {
				_getPoint = GameDatabase.GetInstance().gInfoValue.BossKillRebPointMaxCnt;
			}
			int cryPoint = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_boss_kill_Point")[_getPoint]);
			string s_t_string = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[393];
			StringBuilderRemove();
			label_bosspopText[2].text = sb.Append(s_t_string).Append(cryPoint).ToString();
			StringBuilderRemove();

			int pnt = 20;
			string s_t_string2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[394];
			StringBuilderRemove();
			label_bosspopText[3].text = sb.Append(s_t_string2).Append(pnt).ToString();

			ETC_SPRITE[2].spriteName = "main-copy2_05";

			IllustType("frist_boss", true);

			// bossStartPsuse stays true until BossStartBool clears it after 0.3 seconds times
			// timeScale.
			Invoke("BossStartBool", Time.timeScale * 0.3f);

			return true;
		}
		else {
			return false;
		}
	}

	void BossStartBool() {
		bossStartPsuse = false;
	}


#region 데미지 스킬
	/// <summary>
	/// Wraps xInt, the damage multiplier that AttackData builds and the damage helpers read.
	/// </summary>
	public float m_xInt{
		get{ return xInt; }
		set{ xInt = value; }
	}

	/*!
	 * @brief 주스탯 파워 간의 수치 만큼 다중치 적용 함수.
	 */
	public void AttackData() {
		// Builds m_xInt from the active power-up items. With X2, a userData4 key 5 level below 100
		// gives 2, 100 to 200 gives 4, and above 200 gives nothing; X5 adds 5 or 10 the same way
		// using key 7.
		float s_damage = 0;
		float j_damage = 0;

		m_xInt = 0;

		if (sDM.ItemAttackPowerUpX2) {
			s_damage = GameDatabase.GetInstance().gInfoValue.mSkillPercent[1];		// 파워 100% 컨버스
			j_damage = GameDatabase.GetInstance().gInfoValue.Jewelry1_Ability();	// 보석 능력치
			int power_last = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 5));	// 공격력 10 up x 20
			if (power_last < 100) { m_xInt = 2; }
			else if (power_last >= 100 && power_last <= 200) { m_xInt = 4; }
		}

		if (sDM.ItemAttackPowerUpX5) {
			s_damage += GameDatabase.GetInstance().gInfoValue.mSkillPercent[3];		// 파워 100% 컨버스
			j_damage += GameDatabase.GetInstance().gInfoValue.Jewelry1_Ability();	// 보석 능력치
			int power_last = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 7));	// 공격력 10 up x 20
			if (power_last < 100) { m_xInt += 5; }
			else if (power_last >= 100 && power_last <= 200) { m_xInt += 10; }
		}

		// The base is raised to 1 before the skill and jewelry shares are added; for example, X2
		// at level 50 with 0.5 and 0.2 gives 2.7.
		if (m_xInt <= 0) {
			m_xInt = 1;
		}

		m_xInt = m_xInt + s_damage + j_damage;

		// Pet and family damage are recomputed after m_xInt is set.
		GameDatabase.GetInstance().pDataReturn.SettingPetDamage();
		GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
		aFmy_chrt_mng.FieldFamilySetting();
	}

	/*!
	 * @brief [BigInteger 전용]
	 */
	public BigInteger FamilyDamageSkillForBigInteger(BigInteger def_damage, float xPrc) {
		// Reads m_xInt through gm and splits m_xInt times xPrc into whole and fractional parts.
		// The whole part multiplies the damage, and the fraction f adds damage divided by
		// (int)(1/f); for example, 1000 at 2.5 gives 2000 + 500, and a fraction of 0.3 adds 333.
		if (sDM.ItemAttackPowerUpX2 || sDM.ItemAttackPowerUpX5) {
			object[] obj = IntFloat(gm.m_xInt * xPrc);
			int first_x = (int)obj[0];
			BigInteger backX = (first_x >= 1) ? (def_damage * first_x) : def_damage;

			if ((float)obj[1] > 0) {
				float backXN = (100 * (float)obj[1]);
				int backXD = (int)(100 / backXN);
				backX += def_damage / backXD;
			}

			return backX;
		}
		else {
			return def_damage;
		}
	}

	/*!
	 * @brief BigInteger의 숫자에 대한 %값 곱하기
	 */
	public BigInteger BigIntBigDamage(BigInteger def_damage, object[] ix_obj) {
		// ix_obj comes from IntFloat: a whole part that multiplies the damage when it is at least
		// 1, and a fraction that adds (damage / (int)(100 / fraction)) * 100.
		BigInteger roof = 0;
		int d_fo = (int)ix_obj[0];

		if (d_fo >= 1) {
			roof = def_damage * d_fo;
		}
		else {
			roof = def_damage;
		}

		if ((float)ix_obj[1] > 0) {
			float d_se = (float)ix_obj[1];
			// For example, 1000 with 2.5 gives 2000 + (1000 / 200) * 100 = 2500. A fraction of
			// 0.25 adds (1000 / 400) * 100 = 200, because the integer division drops the
			// remainder.
			int d_se_2 = (int)(100 / d_se);
			if (d_se_2 > 0) {
				BigInteger d_th = (def_damage / d_se_2) * 100;
				roof = roof + d_th;
			}
		}

		return roof;
	}

	// float 값을 int형과 float형으로 나눔 버림사용
	public object[] IntFloat(float fValue) {
		// Returns a boxed int and a boxed float, matching the (int) and (float) unboxing casts
		// used by callers; for example, 2.75 gives 2 and 0.75, and 3 gives 3 and 0.
		object[] returns = new object[2];

		object[] dt = fValue.ToString().Split('.');

		returns[0] = (int)Math.Truncate(fValue);
		if (dt.Length == 1) {
			returns[1] = 0.0f;
		}
		else if (dt.Length == 2) {
			returns[1] = float.Parse("0." + fValue.ToString().Split('.')[1]);
		}

		return returns;
	}

	// Int형 파워 공격
	public long PowerSkillDamageUpX(long defDamage, float xSkl_prc) {
		// The multiplier is truncated to a whole number, so 100 damage with m_xInt 2.5 and a rate
		// of 1 gives 100 + 100 * 2 = 300.
		long total = defDamage;
		if (sDM.ItemAttackPowerUpX2 || sDM.ItemAttackPowerUpX5) {
			float ergm = (int)(gm.m_xInt * xSkl_prc);
			long backX = defDamage;
			total = backX + (long)(backX * ergm);
		}
		return total;
	}
#endregion

	/// <summary>
	/// Recomputed on every TouchAttack from the sword table plus mDamagePoint.
	/// </summary>
	public long attack_minDmg {
		get { return m_attack_minDmg; }
		set { m_attack_minDmg = value; }
	}
	public long attack_maxDmg {
		get { return m_attack_maxDmg; }
		set { m_attack_maxDmg = value; }
	}

/*!
 * @brief 게임 칼 공격
 * @param [sp] animation 사용시 몬스터 데미지 모션의 스피드를 조정
 */
	public void TouchAttack(float sp, int tch_type) {
		// Returns without effect while actions are paused or once the target's HP has gone
		// negative.
		if (ActionPauseCheck()) { return; }
		if (now_MonsterObjMng.enemy_hp < 0) { return; }

		// 캐릭터 터치 공격력 강화 관련 변수
		float num = 0;
		float one_num = 0;
		float dm_num = 0;

		if (gType == GameType.BasicGame) {
			if (now_MonsterObjMng.enemy_num == 20) {
				// On a boss slot, the first tap starts the fight and returns. While the fight is
				// not running, taps only try to start it again, so damage lands only during the
				// timed fight.
				if (AttackFirstBossMonster()) { return; }
				if (!(mBossAttackStart && mBossUpdate)) {
					if (AttackFirstBossMonster()) { return; }
					return;
				}
				num = CostumeData.GetChoCostumeAbility(11) + aFamilyDatabase.ability_idx_33 + aFamilySetDatabase.LoadSetAbility(7);				//!< 보스일 경우 추가
			}
			else if (now_MonsterObjMng.enemy_num != 20) {
				num = CostumeData.GetChoCostumeAbility(3) + aFamilyDatabase.ability_idx_31 + aFamilySetDatabase.LoadSetAbility(5);				//!< 기본 몬스터인 경우
			}
		}
		else if (gType == GameType.DayDungeon) {
			if (now_MonsterObjMng.enemy_num == 20) {
				one_num = CostumeData.GetChoCostumeAbility(17) + aFamilyDatabase.ability_idx_34 + aFamilySetDatabase.LoadSetAbility(8);
			}
			else {
				dm_num = CostumeData.GetChoCostumeAbility(24) + aFamilyDatabase.ability_idx_32 + aFamilySetDatabase.LoadSetAbility(6);
			}
		}

		if (!animation_Player.isPlaying) {
			animation_Player.Play("P_attack1");
			animation_Player["P_attack1"].speed = sp;
		}

	// 칼 공격 데미지
		int dungoenKind = 0;
		// The day dungeon uses sword damage set 1; every other mode uses set 0.
		if (gType == GameType.DayDungeon) { dungoenKind = 1; }

		attack_minDmg = GameDatabase.GetInstance().gInfoValue.GetSwordMinDmg(dungoenKind) + GameDatabase.GetInstance().gInfoValue.mDamagePoint;
		attack_maxDmg = GameDatabase.GetInstance().gInfoValue.GetSwordMaxDmg(dungoenKind) + GameDatabase.GetInstance().gInfoValue.mDamagePoint;

		// 캐릭터 터치 공격력 강화 부분
		if (gType == GameType.BasicGame) {
			if (num > 0) {
				// Only the maximum is raised; for example, a max of 1000 with a bonus of 0.25
				// becomes 1250, and the minimum stays the same.
				attack_maxDmg = attack_maxDmg + (long)(attack_maxDmg * num);
			}
		}
		else if (gType == GameType.DayDungeon) {
			if (one_num > 0) {
				attack_maxDmg = attack_maxDmg + (long)(attack_maxDmg * one_num);
			}
			else if (dm_num > 0) {
				attack_maxDmg = attack_maxDmg + (long)(attack_maxDmg * dm_num);
			}
		}

		// The long bounds convert to float, so Unity's float Random.Range is used, and the result
		// is truncated to a whole number.
		BigInteger damage = (BigInteger)(long)UnityEngine.Random.Range(attack_minDmg, attack_maxDmg);

		if (sDM.ItemAttackPowerUpX2 || sDM.ItemAttackPowerUpX5) {
			damage = BigIntBigDamage(damage, gm.IntFloat(gm.m_xInt));
		}

		// The int Random.Range gives 0 to 99, so an mCritical of 25 lands a critical hit 25
		// percent of the time.
		float ckritical = UnityEngine.Random.Range(0, 100);
		bool jock = false;
		if (ckritical < GameDatabase.GetInstance().gInfoValue.mCritical) {
			// 크리티컬 명중
			damage *= 2;
			damage = BigIntBigDamage(damage, IntFloat(GameDatabase.GetInstance().gInfoValue.mCriticalDmg));
			damage = BigIntBigDamage(damage, IntFloat(GameDatabase.GetInstance().gInfoValue.Jewelry4_Ability()));
			jock = true;

			if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0) {
				SoundMgr.GetInstance.attackCritical[atk_snd_Crinum].Play();
			}

			// Sound sources are cycled through a pool of 20 so overlapping hits can play at once.
			atk_snd_Crinum++;
			if (atk_snd_Crinum >= 20) {
				atk_snd_Crinum = 0;
			}
		}
		else {
			if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0) {
				SoundMgr.GetInstance.attack[atk_snd_num].Play();
			}

			atk_snd_num++;
			if (atk_snd_num >= 20) {
				atk_snd_num = 0;
			}
		}

		// The current monster number is stored whenever it differs, so MonsterEnemyInit can resume
		// the same target.
		if (gType == GameType.BasicGame && now_MonsterObjMng.enemy_num != int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 2))) {
			GameDatabase.GetInstance().DictionarySetData("userData1", 2, now_MonsterObjMng.enemy_num.ToString());
		}

		if (now_MonsterObjMng.enemy_hp >= 0) {
			SwordAttackEffect();
			MonsterAttackDamage(damage, "sword", jock);
			// HP is saved after each hit; MonsterEnemyInit reads it back from key 3.
			GameDatabase.GetInstance().DictionarySetData("userData1", 3, now_MonsterObjMng.enemy_hp.ToString());
		}

		if (tch_type == 0) {
			AttackTimeReset();
		}
	}

	/// <summary>
	/// Uses the next effect slot only if it is idle. Otherwise the effect is skipped for this tap
	/// and the index does not move.
	/// </summary>
	private void SwordAttackEffect() {
		if (!spr_AttackEffect[attack_eff_num].enabled) {
			trn_AttackEffect[attack_eff_num].localPosition = attackEffPos[UnityEngine.Random.Range(0, attackEffPos.Length)];
			AttackCoin(trn_AttackEffect[attack_eff_num].localPosition);
			spr_AttackEffect[attack_eff_num].enabled = true;
			attack_eff_num++;
			if (attack_eff_num >= trn_AttackEffect.Length) {
				attack_eff_num = 0;
			}
		}
	}

	private void AttackCoin(Vector2 v2temp) {
		// The coin or bird effect runs only when ETC_GAMEOBJECT[27] is active and the mode is not
		// the day dungeon, using pooled tween objects in round-robin order.
		if (ETC_GAMEOBJECT[27].activeSelf && gType != GameType.DayDungeon) {			// 따라가는 각종
			// 터치시 황금비둘기 날림 & 핑크빛 돼지저금통 코인
			if (!objITween[day_dg_tweenNum].gameObject.activeSelf) {
				objITween[day_dg_tweenNum].startPos = v2temp;
				NGUITools.SetActive(objITween[day_dg_tweenNum].gameObject, true);

				day_dg_tweenNum++;
				if (day_dg_tweenNum >= objITween.Length) {
					day_dg_tweenNum = 0;
				}
			}
		}
	}

	public void DamageAttackText(string attack_damage, bool crital_bool = false) {
		// Damage numbers appear only when ETC_GAMEOBJECT[25] is active. Critical hits are red at
		// depth 100 with scale 2, and normal hits are white at depth 101 with scale 1.
		if (ETC_GAMEOBJECT[25].activeSelf) {			// 타격 숫자 뜨는 곳
			if (crital_bool) {
				damage_tween_label[dmg_tweenNum].depth = 100;
				damage_tween_label[dmg_tweenNum].color = Color.red;
				damage_tween_label[dmg_tweenNum].text = ConvertMoneyKorJpToString(attack_damage.ToString());
				attacoDamageAction[dmg_tweenNum].DamageTweenScale(2);
			}
			else {
				damage_tween_label[dmg_tweenNum].depth = 101;
				damage_tween_label[dmg_tweenNum].color = Color.white;
				damage_tween_label[dmg_tweenNum].text = ConvertMoneyKorJpToString(attack_damage.ToString());
				attacoDamageAction[dmg_tweenNum].DamageTweenScale(1);
			}

			// Labels are reused in round-robin order, so the next one is overwritten even if it is
			// still animating.
			dmg_tweenNum++;
			if (dmg_tweenNum >= damage_tween_label.Length) {
				dmg_tweenNum = 0;
			}
		}
	}


}
