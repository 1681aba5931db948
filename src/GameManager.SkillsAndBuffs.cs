/*
 * Runs the two sword skills, the timed attack-speed and x2/x5 attack-power buffs, the monster HP
 * bar and name label, and several popup openers on the shared GameManager. Both skill methods
 * first check their cooldown, ActionPauseCheck and the current monster's HP. They then play
 * animations, write damage labels and store per-hit amounts in list_skill1_coin or
 * list_skill2_coin, which SetSkillTwooHpAtcion and SetSkillTwooMoney later apply. Each buff entry
 * point either toggles an auto-use flag while the buff runs or starts it, reading its duration
 * from game data and extending it by a relic bonus. Cooldown and buff timers are plain float
 * fields, and CorutineAllStop sets them all to -1.
 */
using UnityEngine;
using System;
using System.Linq;
using ScottGarland;

public partial class GameManager : MonoBehaviour {
	#region Skill
	#endregion

	/// <summary>
	/// Fires only when the cooldown has run out, the action isn't paused, the monster's HP isn't
	/// negative, mGetSwordLevel is at least 10 and K_s is OFF; it then sets K_s to ON, so it stays
	/// blocked until K_s is OFF again.
	/// </summary>
	public void SkillOneAttack() {
		// 재빠른 베기
		if (timeSkillOne > 0) {
			return;
		}
		if (ActionPauseCheck()) {
			return;
		}
		// Negative HP marks the monster board as finished; exactly 0 still passes.
		if (now_MonsterObjMng.enemy_hp < 0) { // 몬스터판 종료
			return;
		}

		if (mGetSwordLevel >= 10 && K_s == KANGTA_State.OFF) {
			animation_Player.Play("P_attack4");
			K_s = KANGTA_State.ON;

			BigInteger p_attack = 0;
			p_attack = SkillDamage(0);

			// The stored value at index 29 of userData0 picks the variant: 0 and 1 share the
			// single-hit case, 2 splits into two hits, and any other value skips the switch but
			// still gets the cooldown below.
			int skill_one_id = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29));

			bool active_Bool = false;
			// When Active_IDX_35 is true, the labels show the monster's remaining HP instead of
			// the computed damage.
			if (aFamilyDatabase.Active_IDX_35()) {
				active_Bool = true;
			}

			switch (skill_one_id) {
				case 0: case 1:		//재빠른 베기 적용치
					ETC_ANIMATION [1].Play("skill_one_action_01");
					ETC_ANIMATION [1]["skill_one_action_01"].speed = 0.8f;
					if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0) {
						SoundMgr.GetInstance.etc_effect [1].Play();
					}
					if (active_Bool) {
						BigInteger b_number = now_MonsterObjMng.enemy_hp;
						label_skillOne.text = ConvertMoneyKorJpToString(string.Format("{0}",b_number));
					}
					else {
						list_skill1_coin = p_attack;
						label_skillOne.text = ConvertMoneyKorJpToString(string.Format("{0}",p_attack));
					}
					break;
				case 2:		// 재빠른 베기 적용치*2
					ETC_ANIMATION [5].Play("skill_one_action_2");
					ETC_ANIMATION [5]["skill_one_action_2"].speed = 1f;

					// Each of the two hits gets half the damage by integer division, e.g. p_attack
					// 101 gives 50 per hit; list_skill1_coin is set whether or not active_Bool is
					// true.
					list_skill1_coin = p_attack / 2;

					if (active_Bool) {
						BigInteger b_number = now_MonsterObjMng.enemy_hp / 2;
						label_skillOne2[0].text = ConvertMoneyKorJpToString(string.Format("{0}",b_number));
						label_skillOne2[1].text = ConvertMoneyKorJpToString(string.Format("{0}",b_number));
					}
					else {
						label_skillOne2[0].text = ConvertMoneyKorJpToString(string.Format("{0}",list_skill1_coin));
						label_skillOne2[1].text = ConvertMoneyKorJpToString(string.Format("{0}",list_skill1_coin));
					}
					break;
			}

			// Quest counter 15 goes up on each use; the second skill uses 16.
			GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(15);

			int skillNumOne = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 4));
			// The cooldown is the equipSkill_delay entry at the index stored in slot 4 of
			// userData4; the same value primes progress bar 1, so the bar and timeSkillOne start
			// together.
			timeSkillOne = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_delay")[skillNumOne]);
			attacktime = 0;
			updateProgBar[1].mTime = timeSkillOne;
			NGUITools.SetActive(uProgressBar[1].gameObject, true);
		}
	}

	/// <summary>
	/// nHp is cast to BigInteger, so it must hold one. Values below long.MaxValue go through
	/// ToString and long.Parse to a long ratio; larger values are scaled down first so that parse
	/// can succeed.
	/// </summary>
	public void SetMonsterHp(System.Object nHp, BigInteger dHp) {
		// nHp = 현재, dHp = 최대
		if ((BigInteger)nHp < 0 || dHp < 0) {
			// A negative current or max HP empties the bar, but the label is still set from nHp at
			// the end.
			prog_MonsterHp.value = 0;
		}
		else if ((BigInteger)nHp < (BigInteger)long.MaxValue
		         && dHp < (BigInteger)long.MaxValue) {
			long nowint = long.Parse(nHp.ToString());
			long dNumint = long.Parse(dHp.ToString()); 

			if (nowPopup) {
				// While a popup is open, a current HP of exactly 10 leaves the bar and label
				// untouched.
				if (nowint == 10) {
					return;
				}
			}

			// Negatives are already handled above, so this catches 0; it writes "0" and returns
			// before the formatted label write.
			if (nowint <= 0) {
				prog_MonsterHp.value = 0;
				label_MonsterHp.text = "0";
				return;
			}

			// Both sides are scaled by the same 0.1f, so the ratio holds: 500 of 1000 gives about
			// 50 / 100 = 0.5.
			double after = nowint * 0.1f;
			double dmc = dNumint * 0.1f;
			prog_MonsterHp.value = (float)(after / dmc);
		}
		else {
			// For values too large for a long, an open popup skips the whole update.
			if (nowPopup) {
				return;
			} 

			if ((BigInteger)nHp <= 0) {
				prog_MonsterHp.value = 0;
				label_MonsterHp.text = "0";
				return;
			}

			// Both values are divided by 10^9 together until each is below long.MaxValue; e.g.
			// 5e27 of 1e28 becomes 5e18 of 1e19, then 5e9 of 1e10, which keeps the ratio at 0.5.
			BigInteger nowV = (BigInteger)nHp / 1000000000;
			BigInteger dmaxV = dHp / 1000000000;
			while (nowV >= long.MaxValue || dmaxV >= long.MaxValue) {
				nowV = nowV / 1000000000;
				dmaxV = dmaxV / 1000000000;
			}

			double after = long.Parse(nowV.ToString()) * 0.1f;
			double dmc = long.Parse(dmaxV.ToString()) * 0.1f;

			prog_MonsterHp.value = (float)(after / dmc);
		}
		// The label shows the unscaled nHp, even when the bar was computed from scaled values.
		label_MonsterHp.text = ConvertMoneyToString(string.Format("{0}", nHp));
	}

	/// <summary>
	/// Sets the name label by game type from monster_name_map_&lt;n&gt; text tables, building each
	/// key in the shared sb after StringBuilderRemove is called.
	/// </summary>
	public void SetMonsterName() {
		if (gType == GameType.General) {

			now_MonsterObjMng.enemy_aAlpha.alpha = 1f;

			if (!now_MonsterObjMng.fiverMonster) {
				// The map number stored at the NowMap slot of userData1 completes the table name.
				int a = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", (int)ClearMapList.NowMap));

				// When enemy_num equals the stored ClearStatus value, entry 19 is shown instead of
				// the entry for enemy_num.
				if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", (int)ClearMapList.ClearStatus)) ==
				    now_MonsterObjMng.enemy_num) {
					StringBuilderRemove();
					label_MonsterName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_")
							.Append(a).ToString())[19];
				}
				else {
					StringBuilderRemove();
					label_MonsterName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_")
							.Append(a).ToString())[now_MonsterObjMng.enemy_num];

					// Enemy 20 gets the boss head costume unless mBossAttackStart is set, and any
					// other number resets it; with 20 and mBossAttackStart true, neither call
					// runs.
					if (now_MonsterObjMng.enemy_num != 20) {
						now_MonsterObjMng.BossHeadCostumeReset();
					}
					else if (now_MonsterObjMng.enemy_num == 20 && !mBossAttackStart) {
						now_MonsterObjMng.BossHeadCostume();
					}
				}
			}
			else {
				// A fiverMonster shows the fixed etc_string entry 469 instead of a map name.
				label_MonsterName.text = GameDatabase.EtcStringLoad("etc_string", 469);
			}
		}
		else if (gType == GameType.BossDungeon) {
			StringBuilderRemove();
			// The boss dungeon always shows entry 20 of its map's name table.
			label_MonsterName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_")
				                     .Append(now_MonsterObjMng.mapNum).ToString())[20];
		}
		else if (gType == GameType.DayDungeon) {
			StringBuilderRemove();
			// Before the fifth kill the name is entry enemy_num + 1; at exactly 5 it becomes
			// "Lv<number>, <name>" from the DayDg data, e.g. level 3 and name X gives "Lv3, X".
			if (day_dungeon_killCount != 5) {
				label_MonsterName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_")
					.Append(now_MonsterObjMng.mapNum).ToString())[now_MonsterObjMng.enemy_num + 1];
			}
			else if (day_dungeon_killCount == 5) {
				string tmpName = GameDatabase.GetInstance().gInfoValue.DayDg_DataText(day_DglevelInit.DayDg_Type, "name");
				StringBuilderRemove();
				label_MonsterName.text = sb.Append("Lv").Append(day_DglevelInit.DayDg_LvNumber).Append(", ").Append(tmpName).ToString();
			}
		}
	}

	/// <summary>
	/// Clamps negative HP to 0 on every listed monster, and on the first pass refreshes the HP bar
	/// from now_MonsterObjMng; an empty list does no refresh.
	/// </summary>
	public void MonsterListHpZeroCheck() {
		for (int i = 0; i < now_MonsterObjList.Count; i++) {
			if (now_MonsterObjList[i].enemy_hp < 0) {
				now_MonsterObjList[i].enemy_hp = 0;
			}

			if (i == 0) {
				SetMonsterHp(now_MonsterObjMng.enemy_hp, now_MonsterObjMng.defalt_hp);
			}
		}
	}

	/// <summary>
	/// Applies the first stored hit as "skill" damage; an empty list, as after the active-mode
	/// branch of SkillTwooAttack, does nothing.
	/// </summary>
	public void SetSkillTwooHpAtcion() {
		if (list_skill2_coin.Count == 0) {
			return;
		}
		
		MonsterAttackDamage(list_skill2_coin[0], "skill");
	}

	/// <summary>
	/// Pays list_skill2_coin[nn] through CalculationMoneySave with mode 1; paying index 2 clears
	/// the list, so later calls do nothing until SkillTwooAttack refills it.
	/// </summary>
	public void SetSkillTwooMoney(int nn) {
		if (list_skill2_coin.Count > 0) {
			CalculationMoneySave(string.Format("{0}", list_skill2_coin[nn]), 1);
			
			if (nn == 2) {
				list_skill2_coin.Clear();
			}
		}
	}

	public void SkillTwooClick() {
		SkillTwooAttack();
	}

	public void SkillTwooAttack() {
		if (timeSkillTwoo > 0) {
			return;
		}
		if (ActionPauseCheck()) {
			return;
		}
		if (now_MonsterObjMng.enemy_hp < 0) { // 몬스터판 종료
			return;
		}

		// Same gating as the first skill, but it needs mGetSwordLevel of at least 55 and G_s OFF,
		// and it sets G_s to ON.
		if (mGetSwordLevel >= 55 && G_s == GRIGI_State.OFF) {
			animation_Player.Play("P_attack1");
			G_s = GRIGI_State.ON;
			
			BigInteger p_attack = 0;
			p_attack = SkillDamage(2);
			
			// The value at index 30 of userData0 picks the variant: 0 and 1 give one slash per
			// monster, and 2 splits the damage into thirds.
			int skill_two_id = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 30));
			
			// Clearing first makes this use's amounts start at index 0 for SetSkillTwooHpAtcion
			// and SetSkillTwooMoney.
			list_skill2_coin.Clear();

			bool active_Bool = false;
			if (aFamilyDatabase.Active_IDX_36()) {
				active_Bool = true;
			}
			
			switch (skill_two_id) {
				case 0: case 1:
					ETC_ANIMATION [2].Play("skill_twoo_action_01");
					ETC_ANIMATION [2]["skill_twoo_action_01"].speed = 0.8f;
					if (!active_Bool) {
						// Covers every monster but the last; outside the day dungeon, a monster
						// with enemy_num 0 gets a 0 entry and no label, which keeps list indexes
						// aligned with monster positions.
						for(int i = 0; i < now_MonsterObjList.Count - 1; i++) {
							if (now_MonsterObjList[i].enemy_num != 0) {
								label_skillTwoo[i].text = ConvertMoneyKorJpToString(string.Format("{0}", p_attack));
								list_skill2_coin.Add(p_attack);
							}
							else {
								if (gType != GameType.DayDungeon) {
									list_skill2_coin.Add(0);
								}
								else {
									label_skillTwoo[i].text = ConvertMoneyKorJpToString(string.Format("{0}", p_attack));
									list_skill2_coin.Add(p_attack);
								}
							}
						}
					}
					else {
						// This branch adds nothing to list_skill2_coin, so the later hit and money
						// calls have nothing to apply.
						label_skillTwoo[0].text = ConvertMoneyKorJpToString(string.Format("{0}", now_MonsterObjList[0].enemy_hp));
						label_skillTwoo[1].text = ConvertMoneyKorJpToString(string.Format("{0}", now_MonsterObjList[1].enemy_hp));
						label_skillTwoo[2].text = ConvertMoneyKorJpToString(string.Format("{0}", now_MonsterObjList[2].enemy_hp));
					}
					break;
				case 2:			// 신검 그리기*3
					ETC_ANIMATION [6].Play("skill_twoo_action_2");
					ETC_ANIMATION [6]["skill_twoo_action_2"].speed = 0.5f;

					if (!active_Bool) {
						// Integer division drops the remainder, e.g. 1000 gives 333 per hit.
						BigInteger dmg = p_attack / 3;
						// One amount is stored per label_skillTwoo2 entry before the per-monster
						// loop appends more.
						for(int i = 0; i < label_skillTwoo2.Length; i++) {
							label_skillTwoo2[i].text = ConvertMoneyKorJpToString(string.Format("{0}", dmg));
							list_skill2_coin.Add(dmg);
						}

						for(int i = 0; i < now_MonsterObjList.Count - 1; i++) {
							if (now_MonsterObjList[i].enemy_num != 0) {
								if (now_MonsterObjList[i].enemy_num != 0) {
									label_skillTwoo[i].text = ConvertMoneyKorJpToString(string.Format("{0}", dmg));
								}
							}
							else {
								if (gm.gType != GameType.DayDungeon) {
									list_skill2_coin.Add(0);
								}
								else {
									label_skillTwoo[i].text = ConvertMoneyKorJpToString(string.Format("{0}", p_attack));
									list_skill2_coin.Add(p_attack);
								}
							}
						}
					}
					else {
						// Each of the first three monsters shows a third of its HP on three
						// consecutive labels.
						BigInteger a_num = now_MonsterObjList[0].enemy_hp / 3;
						BigInteger b_num = now_MonsterObjList[1].enemy_hp / 3;
						BigInteger c_num = now_MonsterObjList[2].enemy_hp / 3;

						label_skillTwoo2[0].text = ConvertMoneyKorJpToString(a_num.ToString());
						label_skillTwoo2[1].text = ConvertMoneyKorJpToString(a_num.ToString());
						label_skillTwoo2[2].text = ConvertMoneyKorJpToString(a_num.ToString());
						label_skillTwoo2[3].text = ConvertMoneyKorJpToString(b_num.ToString());
						label_skillTwoo2[4].text = ConvertMoneyKorJpToString(b_num.ToString());
						label_skillTwoo2[5].text = ConvertMoneyKorJpToString(b_num.ToString());
						label_skillTwoo2[6].text = ConvertMoneyKorJpToString(c_num.ToString());
						label_skillTwoo2[7].text = ConvertMoneyKorJpToString(c_num.ToString());
						label_skillTwoo2[8].text = ConvertMoneyKorJpToString(c_num.ToString());
					}
					break;
				}
			
			GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(16);
			
			int skillNumTwoo = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 6));
			// The cooldown index comes from slot 6 of userData4, and progress bar 3 gets the same
			// delay parsed again.
			timeSkillTwoo = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_delay")[skillNumTwoo]);
			attacktime = 0;
			updateProgBar[3].mTime = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_delay")[skillNumTwoo]);
			NGUITools.SetActive(uProgressBar[3].gameObject, true);
		}
	}

	/// <summary>
	/// While the buff runs and the value at index 3 of userData0 is at least 1, a press flips
	/// AutoSkillAtSpdUp between 0 and 1; when the buff is off, the same check gates starting it.
	/// </summary>
	public void ItemAttackSpdUp() {
		int lvcheck = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));

		if (sDM.ItemAttackSpdUp) {
			if (lvcheck >= 1) {
				if (GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp == 0) {
					GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp = 1;
				}
				else {
					GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp = 0;
				}
				AutoSkillBottomOnOffText ();
			}
		}
		else {
			if (lvcheck < 1) {
				return;
			}
			AttackSpeedUp();
		}
	}

	public void AttackSpeedUp() {
		int lvcheck = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
		// With the value below 1 and the buff running, the auto flag is cleared and
		// ProgressBarSpeedUp runs instead of a restart; every other case starts the buff.
		if (lvcheck < 1 && sDM.ItemAttackSpdUp) {
			if (GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp == 1) {
				GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp = 0;
				AutoSkillBottomOnOffText ();
			}
			ProgressBarSpeedUp();
		}
		else {
			// 신검편지
			if (GameDatabase.GetInstance().DictionaryGetData("userData6", 1) == "0") {
				IllustType("spdup", true);
			}

			// The duration starts at ItemAttackSpeedTime and grows by relic 4's rebrithValue
			// fraction when that relic is active, e.g. 60 with 0.5 becomes 90.
			itemAttackSpd = GameDatabase.GetInstance().gInfoValue.ItemAttackSpeedTime;
			if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(4) == false) {
			}
			else {
				itemAttackSpd += (itemAttackSpd * GameDatabase.GetInstance().rDataReturn.rebrithValue[4]);
			}
			// The first argument identifies the buff: 1 here, and 2 and 5 for the power buffs.
			GameDatabase.GetInstance().gInfoValue.PSD_Counsume(1, 0, 0, 0, false);
			SwordPotionPlusPercentCheck("refresh");

			// Setting the flag sends the next press of ItemAttackSpdUp to the toggle branch.
			sDM.ItemAttackSpdUp = true;
			attacktime = 0;
			updateProgBar [0].mTime = itemAttackSpd;
			NGUITools.SetActive(uProgressBar [0].gameObject, true);
			NGUITools.SetActive(ItemButtonEffect [1], true);
			ItemButtonEffect [1].GetComponent<ItemAttackPowerUp> ().ItemFpoStart ();

			// Skill, pet and family damage are recalculated after the flag is set.
			GameDatabase.GetInstance().gInfoValue.SkillData();
			GameDatabase.GetInstance().pDataReturn.SettingPetDamage();
			GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
		}
	}

	/// <summary>
	/// Same toggle-or-start flow as ItemAttackSpdUp, with a threshold of 2 and AutoSkillAtPwrX2.
	/// </summary>
	public void ItemAttackPowerX2() {
		int lvcheck = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
		if (sDM.ItemAttackPowerUpX2) {
			if (lvcheck >= 2) {
				if (GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2 == 0) {
					GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2 = 1;
				}
				else {
					GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2 = 0;
				}
				AutoSkillBottomOnOffText ();
			}
		}
		else {
			if (lvcheck < 2) {
				return;
			}
			ItemAttackX2 ();
		}
	}

	/// <summary>
	/// When sk_stop is true, only AutoSkillAtPwrX2 is cleared and progress bar 2's time is zeroed;
	/// sDM.ItemAttackPowerUpX2 is not changed.
	/// </summary>
	public void ItemAttackX2(bool sk_stop = false) {
		if (sk_stop == false) {
			int lvcheck = int.Parse (GameDatabase.GetInstance ().DictionaryGetData ("userData0", 3));
			if (lvcheck < 2 && sDM.ItemAttackPowerUpX2) {
				if (GameDatabase.GetInstance ().gInfoValue.AutoSkillAtPwrX2 == 1) {
					GameDatabase.GetInstance ().gInfoValue.AutoSkillAtPwrX2 = 0;
					AutoSkillBottomOnOffText ();
				}
				ProgressBarX2 ();
			} else {
				// The duration starts at ItemAttackPowerTime and is extended by relic 6 the same
				// way as the speed buff.
				itemAttackPowerX2 = GameDatabase.GetInstance ().gInfoValue.ItemAttackPowerTime;
				if (GameDatabase.GetInstance ().rDataReturn.GetRelicsBoolCheck (6) == true) {
					itemAttackPowerX2 += (itemAttackPowerX2 * GameDatabase.GetInstance ().rDataReturn.rebrithValue [6]);
				}
				GameDatabase.GetInstance ().gInfoValue.PSD_Counsume (2, 0, 0, 0, false);
				SwordPotionPlusPercentCheck ("refresh");

				sDM.ItemAttackPowerUpX2 = true;
				updateProgBar [2].mTime = itemAttackPowerX2;
				NGUITools.SetActive (uProgressBar [2].gameObject, true);
				NGUITools.SetActive (ItemButtonEffect [4], true);
				iAttackpowerUp.ItemAttackPowerUpStart ();
				AttackData ();
			}
		}
		else {
			GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2 = 0;
			updateProgBar [2].mTime = 0;
		}
	}

	/// <summary>
	/// Same toggle-or-start flow with a threshold of 5 and AutoSkillAtPwrX5.
	/// </summary>
	public void ItemAttackPowerX5() {
		int lvcheck = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
		if (sDM.ItemAttackPowerUpX5) {
			if (lvcheck >= 5) {
				if (GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5 == 0) {
					GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5 = 1;
				}
				else {
					GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5 = 0;
				}
				AutoSkillBottomOnOffText ();
			}
		}
		else {
			if (lvcheck < 5) {
				return;
			}
			ItemAttackX5 ();
		}
	}

	/// <summary>
	/// Mirrors ItemAttackX2 with a threshold of 5, progress bar 4 and first argument 5; both power
	/// buffs share relic 6, ItemButtonEffect 4 and iAttackpowerUp.
	/// </summary>
	public void ItemAttackX5(bool sk_stop = false) {
		if (sk_stop == false) {
			int lvcheck = int.Parse (GameDatabase.GetInstance ().DictionaryGetData ("userData0", 3));
			if (lvcheck < 5 && sDM.ItemAttackPowerUpX5) {
				if (GameDatabase.GetInstance ().gInfoValue.AutoSkillAtPwrX5 == 1) {
					GameDatabase.GetInstance ().gInfoValue.AutoSkillAtPwrX5 = 0;
					AutoSkillBottomOnOffText ();
				}
				ProgressBarX5 ();
			} else {
				itemAttackPowerX5 = GameDatabase.GetInstance ().gInfoValue.ItemAttackPowerTime;
				if (GameDatabase.GetInstance ().rDataReturn.GetRelicsBoolCheck (6) == true) {
					itemAttackPowerX5 += (itemAttackPowerX5 * GameDatabase.GetInstance ().rDataReturn.rebrithValue [6]);
				}
				GameDatabase.GetInstance ().gInfoValue.PSD_Counsume (5, 0, 0, 0, false);
				SwordPotionPlusPercentCheck ("refresh");

				sDM.ItemAttackPowerUpX5 = true;
				updateProgBar [4].mTime = itemAttackPowerX5;
				NGUITools.SetActive (uProgressBar [4].gameObject, true);
				NGUITools.SetActive (ItemButtonEffect [4], true);
				iAttackpowerUp.ItemAttackPowerUpStart ();
				AttackData ();
			}
		}
		else {
			GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5 = 0;
			updateProgBar [4].mTime = 0;
		}
	}

	public string SwordRatingText(int nn) {
		return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("ratingStr")[nn];
	}

	/// <summary>
	/// Sets all five timers to -1, and the skill methods only block on values above 0, so both
	/// skills can fire again.
	/// </summary>
	private void CorutineAllStop() {
		timeSkillOne = -1;
		timeSkillTwoo = -1;
		itemAttackSpd = -1;
		itemAttackPowerX2 = -1;
		itemAttackPowerX5 = -1;
	}

	public Vector3 BossTapInfoPos(int n) {
		return bInfoV3[n];
	}

	public void PlayerDetailPopUpOpen() {
		POPUP_TapList_OPEN(object_playerDetailInfo);
	}

	/// <summary>
	/// Creates the illustration tab once under swordUiBoxPnt and caches it with its
	/// IllustrationInit; later calls reuse it.
	/// </summary>
	public void IllustratorTapCreate() {
		if (illustListTap == null) {
			GameObject t = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("tap_illustration_list"));
			t.transform.parent = swordUiBoxPnt.transform;
			
			PrefabCreatePRSDefalt(t);

			illustListTap = t;

			illust_init = t.GetComponentInChildren<IllustrationInit>();
		}
	}

	public void IllustrationTapOpen() {
		IllustratorTapCreate();
		POPUP_TapList_OPEN(illustListTap);
	}

	public void QuestListTapOpen() {
		POPUP_TapList_OPEN(popup_quest);
		NGUITools.SetActive(popup_quest, true);
	}

	public void ADSVideoTapOpen() {
		POPUP_TapList_OPEN(object_PopUpAds);
	}

	public void EquipTapOpen() {
		etc_sprEffect [3].enabled = false;
		ETC_SPRITE [3].alpha = 0;
		POPUP_TapList_OPEN(equipTapObject);
	}

	public void EquipTapClose() {
		// EquipTapNotice runs before the family and everl open flags are cleared and the tab
		// closes.
		EquipTapNotice();
		equipInit_family.et_FamilyOpenBool = false;
		equipInit_everl.et_everlOpenBool = false;
		POPUP_TapList_CLOSE(equipTapObject);
	}

	/// <summary>
	/// True when the value at index 0 of userData0 is at least the Th option of JuvenInfo(-1) minus
	/// 10; e.g. Th 50 gives 40, so 40 passes and 39 fails.
	/// </summary>
	private bool RecoveryStateCheck() {
			int risk = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		int th_value = GameDatabase.GetInstance().gInfoValue.JuvenInfo(-1)[(int)ChracterOption.Th] - 10;
		if (risk >= th_value) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sends user info and closes an open upgrade result popup; only in General mode with
	/// RecoveryStateCheck true does it open the recovery popup, creating it on first use.
	/// </summary>
	public void RecoveryConfirmPopUp() {
		NetworkManager.Instance.UserInfoSender();
		if (obj_upgradeResultPop.activeSelf) {
			POPUP_CLOSE(obj_upgradeResultPop);
		}

		if (RecoveryStateCheck() && gType == GameType.General) {
			if (rebConfPopUp == null) {
				GameObject o;
				o = Instantiate(GameDatabase.LoadResourcesPrefab("popup_Recovery_confirm")) as GameObject;
				o.transform.parent = swordUIBoxPopUpParent.transform;
				
				PrefabCreatePRSDefalt(o);
				
				rebConfPopUp = o;

				// Children are matched by exact object name; a child whose name matches none
				// leaves its field unassigned.
				Transform [] childs = o.GetComponentsInChildren<Transform>();

				foreach (Transform child in childs) {
					if (child.name == "Label_rbt_pnt0") {
						rbt_reward_pnt[0] = child.GetComponent<UILabel>();
					}

					if (child.name == "Label_rbt_pnt1") {
						rbt_reward_pnt[1] = child.GetComponent<UILabel>();
					}
					
					if (child.name == "Label_rbt_pnt2") {
						rbt_reward_pnt[2] = child.GetComponent<UILabel>();
					}

					if (child.name == "Label_rbt_pnt3") {
						rbt_reward_pnt[3] = child.GetComponent<UILabel>();
					}

					if (child.name == "Label_rbt_pnt4") {
						rbt_reward_pnt[4] = child.GetComponent<UILabel>();
					}

					// meter deco
					if (child.name == "Label_meter_deco_pnt0") {
						rbt_reward_deco_nt[0] = child.GetComponent<UILabel>();
					}

					if (child.name == "Label_meter_deco_pnt1") {
						rbt_reward_deco_nt[1] = child.GetComponent<UILabel>();
					}

					if (child.name == "Label_meter_deco_pnt2") {
						rbt_reward_deco_nt[2] = child.GetComponent<UILabel>();
					}

					if (child.name == "Label_meter_deco_pnt3") {
						rbt_reward_deco_nt[3] = child.GetComponent<UILabel>();
					}

					if (child.name == "Label_meter_deco_pnt4") {
						rbt_reward_deco_nt[4] = child.GetComponent<UILabel>();
					}

					if (child.name == "Label_meter_deco_pnt5") {
						rbt_reward_deco_nt[5] = child.GetComponent<UILabel>();
					}

					if (child.name == "Label_meter_deco_pnt6") {
						rbt_reward_deco_nt[6] = child.GetComponent<UILabel>();
					}

					if (child.name == "Label_meter_city1_onOff") {
						label_City1OnOff = child.GetComponent<UILabel>();
					}

					// ok button
					if (child.name == "Button-Roulette") {
						rbt_roulette_ok = child.GetComponent<ButtonMng>();
					}

					if (child.name == "rbt_roulette_ok_icon") {
						rbt_roulette_ok_icon = child.GetComponent<UISprite>();
					}

					if (child.name == "rbt_roulette_ok_bg") {
						rbt_roulette_ok_bg = child.GetComponent<UISprite>();
					}
				}
			}
			
			POPUP_OPEN(rebConfPopUp);
			// RecoveryInfo runs after the popup opens and relies on the fields cached on creation.
			RecoveryInfo();
		}
	}
}
