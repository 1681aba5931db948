/*
 * Runs a poison aura against the current monster. When re-enabled for the poison aura numbers, it
 * reads a damage percent and starts a looping coroutine that tints monsters, deals one aura hit
 * per pass and stops after a set number of counted hits. CompareTo orders instances by onNum,
 * which is also the number passed to OoraOffActive when the aura finishes.
 */
using UnityEngine;
using System.Collections;
using ScottGarland;

public class OoraPropertyApply : MonoBehaviour, System.IComparable<OoraPropertyApply>
{
	int atnCnt;
	[SerializeField] Transform this_trn;
	public UISprite AuraSpr;
	public int AurasNum;
	public int onNum;
	#region 0 1 2 3

	[SerializeField] TweenPosition tp_oora_posion;
	
	Vector3 tpV3_oora_posion_To = new Vector3(3f, 0f);
	
	Auras0123Posion Auras0123;
	#endregion

	bool frist;

	public int mAtnCnt
	{
		get{ return atnCnt;}
		set{ atnCnt = value;}
	}

	public int CompareTo(OoraPropertyApply other)
	{
		return onNum.CompareTo(other.onNum);
	}

	void OnEnable()
	{
		this_trn.localPosition = Vector3.zero;
		// frist is false on the first enable, so the aura starts only from the second enable
		// onward.
		if(frist)
		{
			mAtnCnt = GameManager.ZERO;

			// AurasNum minus ONE picks both the case and the mk_atvPerc row. The ZERO to THREE
			// cases start the poison, and the FOUR to SEVEN cases do nothing here.
			switch (AurasNum - GameManager.ONE) 
			{
			case GameManager.ZERO:
			case GameManager.ONE:
			case GameManager.TWO:
			case GameManager.THREE:  // 0 1 2 3 
				Auras0123.DmgPercent = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_atvPerc")[AurasNum - GameManager.ONE]);
				StartCoroutine(AuraActionPoison());

				if(GameManager.gm.now_MonsterObjMng != null)
				{
					GameManager.gm.now_MonsterObjMng.SpriteColorAurasPosion();
				}
				break;
			case GameManager.FOUR:
			case GameManager.FIVE:
			case GameManager.SIX:
			case GameManager.SEVEN:
				break;
			}//end switch
		}
		frist = true;
	}

	void PoisonEffect()
	{
		for (int i = 0; i < GameManager.gm.now_MonsterObjList.Count; i++) 
		{
			// Only monsters at moveposNum ZERO get the poison tint, and only while the map is not
			// moving; every other monster gets the default color.
			if(GameManager.gm.now_MonsterObjList[i].moveposNum == GameManager.ZERO)
			{
				if (!GameManager.gm.MapMove) 
				{
					GameManager.gm.now_MonsterObjList[i].SpriteColorAurasPosion();
				}
				else
				{
					GameManager.gm.now_MonsterObjList[i].SpriteColorAurasPosionDefalt();
				}
			}
			else
			{
				GameManager.gm.now_MonsterObjList[i].SpriteColorAurasPosionDefalt();
			}
		}

		if(GameManager.gm.MapMove)
		{
			NGUITools.SetActive(GameManager.gm.making_InDt.oora_OnEffect[0],false);
		}
		else
		{
			NGUITools.SetActive(GameManager.gm.making_InDt.oora_OnEffect[0],true);
		}

	}

	void OoraPoisonAttackTweenPos()
	{
		tp_oora_posion.ResetToBeginning();
		tp_oora_posion.from = Vector3.zero;
		tp_oora_posion.to = tpV3_oora_posion_To;
		tp_oora_posion.enabled = true;
	}

	private IEnumerator AuraActionPoison()
	{
		PoisonEffect();
		yield return new WaitForSeconds(0.3f);
		PoisonEffect();

		yield return new WaitForSeconds(0.3f);

		// Each pass waits 0.3 + 0.3 seconds. Then, unless the action is paused, it plays the
		// tween, waits 0.1 seconds, subtracts the aura damage from the current monster's HP and
		// saves that HP.
		if(!GameManager.gm.ActionPauseCheck())
		{
			OoraPoisonAttackTweenPos();
			yield return new WaitForSeconds(0.1f);

			BigInteger _criDmg = AttackDps.DpsAuroraDamage();
			if(GameManager.gm.now_MonsterObjMng != null)
			{
				GameManager.gm.now_MonsterObjMng.enemy_hp -= _criDmg;
				GameManager.gm.SetMonsterHp(GameManager.gm.now_MonsterObjMng.enemy_hp, GameManager.gm.now_MonsterObjMng.defalt_hp);
			}
			if(GameManager.gm.ETC_GAMEOBJECT[25].activeSelf)
			{

				GameManager.gm.damage_tween_label[GameManager.gm.dmg_tweenNum].depth = 102;
				GameManager.gm.damage_tween_label[GameManager.gm.dmg_tweenNum].color = Color.green;
				GameManager.gm.damage_tween_label[GameManager.gm.dmg_tweenNum].text = GameManager.ConvertMoneyKorJpToString(_criDmg.ToString());
				GameManager.gm.attacoDamageAction[ GameManager.gm.dmg_tweenNum].DamageTweenScale(0);
				GameManager.gm.dmg_tweenNum ++;
				// dmg_tweenNum walks the shared damage-label pool and wraps to 0 at its length.
				if(GameManager.gm.dmg_tweenNum >= GameManager.gm.damage_tween_label.Length)
				{
					GameManager.gm.dmg_tweenNum = 0;
				}
			}
			
			if(GameManager.gm.now_MonsterObjMng != null)
			{
				GameDatabase.GetInstance().DictionarySetData("userData1", GameManager.THREE, GameManager.gm.now_MonsterObjMng.enemy_hp.ToString());
			}
			if(!GameManager.gm.MapMove)
			{
				// Hits landed while the map is moving are not counted.
				mAtnCnt ++;
			}
		}
		
		
		PoisonEffect();
		yield return new WaitForSeconds(0.3f);

		// Once the counted hits reach ONE * TEN, the tint is reset, the aura is switched off by
		// onNum, this object is disabled and the counter is reset. Otherwise the coroutine starts
		// a new copy of itself.
		if(mAtnCnt >= (GameManager.ONE * GameManager.TEN))
		{
			if(GameManager.gm.now_MonsterObjMng != null)
			{
				GameManager.gm.now_MonsterObjMng.SpriteColorAurasPosionDefalt();
			}
			GameManager.gm.making_InDt.OoraOffActive(onNum);
			
			NGUITools.SetActive(gameObject, false);
			
			mAtnCnt = GameManager.ZERO;
		}
		else
		{
			StartCoroutine(AuraActionPoison());
		}
	}
}
