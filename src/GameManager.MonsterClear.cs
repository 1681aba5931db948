using System.Collections.Generic;
using UnityEngine;
using System;
using ScottGarland;

public partial class GameManager : MonoBehaviour
{
  #region 일일던전
  /// <summary>
  /// 일일던전 몬스터가 죽었는지 확인
  /// </summary>
  private void GameTypeDayDungeonClear()
  {
    day_dungeon_killCount++;                          // 필드에서 죽인 몬스터, 일일던전 킬 카운트
    day_dg_monster_num++;                             // 일일던전 몬스터 번호 증가

    // The type is read before the queue changes because it builds the sprite names below.
    int tempDayDgType = day_DglevelInit.DayDg_Type;

    MonsterObjectMng tempObjectMng = now_MonsterObjList[0];       // 배열 0번 순번의 클래스 참조
    now_MonsterObjMng.transform.localPosition = fntMonsterBackPos;
    now_MonsterObjMng = null;

    now_MonsterObjList.RemoveAt(0);                  // 배열에서 선두 몬스터 제거
    now_MonsterObjMng = now_MonsterObjList[0];        // 배열 0번 턴 할당
    now_MonsterObjList.Add(tempObjectMng);           // 제거한 배열을 맨 뒤로 보낸다.

    // Clearing returns before the queue is repositioned or moved, so nothing runs after the last
    // kill.
    if (day_dungeon_killCount >= DayMonsterHp.Count)
    {
      animation_Player.Play("bosssuccess");           // 보스 승리 애니
      DayDungeonEndPopUp(true);                       // 클리어
      return;
    }
    else if (day_dungeon_killCount == 5)
    {
      if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)// 보스머리일때 보스카운트 증가
      {
        MainKangtaGrigiButtonImage(1);
      }

      now_MonsterObjMng.BossHeadCostume();
    }

    for (int i = 0; i < now_MonsterObjList.Count; i++)
    {
      now_MonsterObjList[i].moveposNum = i;          // 현재 몬스터 타겟을 변경 한다.
    }

    // Only the first kills refill the recycled slot. At a kill count of 2 it becomes the boss,
    // number 20. From 3 on it is hidden with sprite "No".
    if (day_dungeon_killCount < 3)
    {
      BigInteger dgHp = DayMonsterHp[day_dungeon_killCount];
      if (day_dungeon_killCount == 2)
      {
        StringBuilderRemove();
        tempObjectMng.EnemySprite(sb.Append("day_monster_").Append(tempDayDgType).ToString());
        tempObjectMng.BossHeadCostume();
        tempObjectMng.enemy_num = 20;
      }
      else
      {
        StringBuilderRemove();
        tempObjectMng.EnemySprite(sb.Append("monster_").Append(tempDayDgType).Append("_").Append(day_dg_monster_num).ToString());        // 배열 0번 = 가운데 스퍼트 변경
        tempObjectMng.enemy_num = day_dg_monster_num;
      }

      tempObjectMng.defalt_hp = dgHp;
      tempObjectMng.enemy_hp = dgHp;
      tempObjectMng.treasure_type = -1;         // 보물상자가 아님
      tempObjectMng.mapNum = tempDayDgType;
      tempObjectMng = null;
    }
    else
    {
      tempObjectMng.enemy_spr.spriteName = "No";      // 스프라이트 강제 없음 처리
    }

    MapMove = true;                     // 몬스터가 죽으면 이동 시작
    MonsterKillPlayerRun();             // 캐릭터 달리기 작동
    // Movement starts before attacks are paused, and the delayed attack resumes combat.
    DelayInvokeAttack();                // 1초 뒤 몬스터 어택 작동(무조건 지연시킨다)
    updateActionPause = true;           // 강제로 공격을 멈추게 한다.
  }

  #endregion

  #region 보스던전
  /// <summary>
  /// 보스던전 몬스터 체력 등록
  /// </summary>
  private void GameTypeBossDungeonMonsteClear()
  {
    // This is read before the reset further down, so the rotation rises once per full cycle of
    // five monsters.
    if (bd_killCntEnd4 >= 5)
    {
      bd_StartMapRotate++;
    }

    // mapNum 0 to 4 maps to 0.2 to 1.0, e.g. mapNum 2 gives 0.6.
    uProg_bdInReward.value = (now_MonsterObjMng.mapNum + 1) * 0.2f; // 1,2,3,4,5 인덱스 값임
    // now_MonsterObjMng is still the dying monster here. Its mapNum of 4 closes a 0 to 4 cycle and
    // pays the reward.
    if (now_MonsterObjMng.mapNum == 4)                              // 몬스터 번호 4번,5번 이 넘으면 맵을 초기화
    {
      NGUITools.SetActive(ETC_GAMEOBJECT[(int)ENUM_ETC_OBJ.DecoCoinStonParticle], true);
      // The rotation is kept at 1 or more because nData - 1 indexes the reward tables.
      if (bd_StartMapRotate <= 0)
      {
        bd_StartMapRotate = 1;
      }

      // The reward tables are indexed 0 to 101. A rotation of 150 reads index 101.
      int nData = Mathf.Clamp(bd_StartMapRotate, 1, 102); // 난이도 102까지 하드 코딩된 보상치

      int nRewardCoin = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("bd_deco_reward")[nData - 1]);
      int nRewardRelic = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("bd_reli_reward")[nData - 1]);
      bd_reward_deco[0].text = string.Format("{0:n0}", nRewardCoin);
      bd_reward_rel[0].text = string.Format("{0:n0}", nRewardRelic);

      bd_nowPointKip[0] += nRewardCoin;
      bd_nowPointKip[1] += nRewardRelic;

      GameDatabase.GetInstance().gInfoValue.BossDungeonSetRewardKip(nRewardCoin, nRewardRelic);
      bd_GetKipReward = GameDatabase.GetInstance().gInfoValue.BossDungeonRewardKipValue();
      bd_reward_deco[1].text = string.Format("{0:n0}", bd_GetKipReward[0]);
      bd_reward_rel[1].text = string.Format("{0:n0}", bd_GetKipReward[1]);
      NGUITools.SetActive(bd_reward_close, false);
      // The game is paused before the popup coroutine starts, but the rest of this method still
      // advances the queue.
      gType = GameType.GamePause;
      StartCoroutine(BossDungeonRewardPopUp());
    }

    bd_StartMapRotate = GameDatabase.GetInstance().gInfoValue.BossDungeonMapRotateCount(bd_StartMapRotate);

    MonsterObjectMng tempObjectMng = now_MonsterObjList[0];       // 배열 0번 순번의 클래스 참조
    now_MonsterObjMng.transform.localPosition = fntMonsterBackPos;
    now_MonsterObjMng = null;

    // This starts at 1 to skip the dying head. Remaining monsters with negative HP are shown as 0.
    for (int i = 1; i < now_MonsterObjList.Count; i++)           // 몬스터 체력이 마이너스 값이면 표시하지 않는 기능  
    {
      if (now_MonsterObjList[i].enemy_hp < 0)
      {
        now_MonsterObjList[i].enemy_hp = 0;                      // 몬스터 체력 전에 불피료한 체력 0으로 강제 설정
      }
    }

    now_MonsterObjList.RemoveAt(0);                  // 배열에서 선두 몬스터 제거
    now_MonsterObjMng = now_MonsterObjList[0];        // 배열 0번 턴 할당
    now_MonsterObjList.Add(tempObjectMng);           // 제거한 배열을 맨 뒤로 보낸다.

    for (int i = 0; i < now_MonsterObjList.Count; i++)
    {
      now_MonsterObjList[i].moveposNum = i;          // 현재 몬스터 타겟을 변경 한다.
    }

    // The sprite, mapNum and HP key below therefore cycle through 0 to 4. The increment at the end
    // leaves 5 for the next kill to detect.
    if (bd_killCntEnd4 >= 5)
    {
      bd_killCntEnd4 = 0;
    }

    StringBuilderRemove();
    string monsterHpString = sb.Append("hp_monster_").Append(bd_StartMapRotate).Append("_").Append(bd_killCntEnd4).ToString();
    BigInteger monsterHp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(monsterHpString, 20);

    StringBuilderRemove();
    tempObjectMng.EnemySprite(sb.Append("monster_").Append(bd_killCntEnd4).Append("_").Append(20).ToString());        // 배열 0번 = 가운데 스퍼트 변경
    tempObjectMng.map_rotateCnt = bd_StartMapRotate;                           // 보스던전 필드 순환 횟수 기록
    tempObjectMng.defalt_hp = monsterHp;                                        // 다음 몬스터 체력 수정
    tempObjectMng.enemy_hp = monsterHp;                                         // 다음 몬스터 체력 수정
    tempObjectMng.enemy_num = 20;                                   // 마지막 몬스터 다음은 20번 몬스터 고정
    tempObjectMng.treasure_type = -1;                               // 보물상자가 아님
    tempObjectMng.mapNum = bd_killCntEnd4;                          // 맵의 번호 역시 여기서 민든다.
    tempObjectMng.BossHeadCostume();                                // 보스 몬스터 여부 확인
    tempObjectMng = null;

    // The meter rises by one per boss dungeon kill and is saved right away.
    bd_inMeter++;
    StringBuilderRemove();
    label_SwordView[9].text = sb.Append(bd_inMeter).Append("m").ToString();
    GameDatabase.GetInstance().DictionarySetData("userData0", (int)ENUM_DATA_USERDATA0.BossDungeonInMeter, bd_inMeter.ToString());       // 미터 저장

    MapMove = true;                     // 몬스터가 죽으면 이동 시작
    MonsterKillPlayerRun();             // 캐릭터 달리기 작동
    DelayInvokeAttack();                // 1초 뒤 몬스터 어택 작동(무조건 지연시킨다)
    // The increment comes after the slot was configured, so the next kill sees this value.
    bd_killCntEnd4++;

    // This runs again over the whole queue after the recycled slot got its new HP.
    for (int i = 0; i < now_MonsterObjList.Count; i++)           // 몬스터 체력이 마이너스 값이면 표시하지 않는 기능  
    {
      if (now_MonsterObjList[i].enemy_hp < 0)
      {
        now_MonsterObjList[i].enemy_hp = 0;
      }
    }

    updateActionPause = true;           // 강제로 공격을 멈추게 한다.
  }
  #endregion

  #region 일반 몬스터
  /// <summary>
  /// 몬스터가 죽었을 때 나오는 효과와 아이템 기본 처리
  /// </summary>
  private void GameTypeBasicMonsterClear()
  {
    updateActionPause = true;
    bossCheck = false;
    label_MonsterHp.text = "0";          // 몬스터 죽었을 때 체력 0 일 시에만 라벨 갱신 하도록

    int tempNumMon = tempNowFourMonster[0];      // tempNowFourMonster =  tempNowFourMonster에 [몬스터 번호 0,1,2,3] 4마리 연속된 번호가 순차적으로 들어감

    int tempPetCnt = 0;
    if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2"))
    {
      tempPetCnt = GameDatabase.GetInstance().UserDicCount("userData2");
    }

    bool jacknpotBoxCheck = false;
    if (tempNumMon == 20)
    {
      bossCheck = true;
    }

    int swordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

    // The fiver state is copied, and fivers are spawned, only while the sword level is below 260.
    if (swordLv < 260)
    {
      GameDatabase.GetInstance().NowFiver = now_MonsterObjMng.fiverMonster;
    }

    int tempNowMonEnemyNumber = now_MonsterObjMng.enemy_num;      // 보물 상자 정보도 같이 출력해야 한다. 4번이 등장 안한 상태에서 정보 등록

    int tempBtnTreaType = 0;
    // Slot 4 of userData1 holds the number of the monster carrying the field box. A match means
    // this kill collects the box.
    if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 4)) == tempNumMon)
    {
      jacknpotBoxCheck = true;        // 필드에서 보물상자 발생

      if (v3_dropPSG == Vector3.zero)
      {
        v3_dropPSG = new Vector3(55.0f, 450.0f, 0);
      }

      tempBtnTreaType = now_MonsterObjMng.treasure_type;
      // Writing 100 keeps the box from matching again until a new box number is stored.
      GameDatabase.GetInstance().DictionarySetData("userData1", 4, "100");        // 보물 상자가 여러번 발생하지 않도록 새로운 몬스터 100 번 호출 
      m_FieldSaveTreasureBoxRating = 0;           // 필드 보물상자 초기화
    }
    else
    {
      jacknpotBoxCheck = false;           // 필드에서 보물상자 없음
      tempBtnTreaType = -1;
    }

    if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2"))
    {
      // Only keys 0 to 99 are scanned, and only the first entry whose value equals the dead
      // monster's number is removed.
      for (int i = 0; i < 100; i++)
      {
        if (GameDatabase.GetInstance().userDicData["userData2"].ContainsKey(i))
        {
          if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData2", i)) == tempNumMon)
          {
            GameDatabase.GetInstance().userDicData["userData2"].Remove(i);
            break;
          }
        }
      }
      GameDatabase.GetInstance().gInfoValue.DicDataPrefSave("userData2");
    }

    tempNowFourMonster.RemoveAt(0);
    now_MonsterObjMng.transform.localPosition = fntMonsterBackPos;

    MonsterObjectMng tempObjectMng = now_MonsterObjList[0];       // 배열 0번 순번의 클래스 참조

    // The new head is taken before the killed object is appended, and the killed object is reused
    // as the last slot. This needs at least two entries; with one, index 0 is out of range after
    // the removal.
    now_MonsterObjList.RemoveAt(0);                  // 배열에서 선두 몬스터 제거
    now_MonsterObjMng = now_MonsterObjList[0];        // 배열 0번 턴 할당
    now_MonsterObjList.Add(tempObjectMng);           // 제거한 배열을 맨 뒤로 보낸다.

    for (int i = 0; i < now_MonsterObjList.Count; i++)           // 몬스터 체력이 마이너스 값이면 표시하지 않는 기능  
    {
      if (now_MonsterObjList[i].enemy_hp < 0)
      {
        now_MonsterObjList[i].enemy_hp = 0;                      // 몬스터 체력 전에 불피료한 체력 0으로 강제 설정
      }

      now_MonsterObjList[i].moveposNum = i;          // 현재 몬스터 타겟을 변경 한다.
    }

    int nowStageMonNumber = returnMonsterNumber(0, "play");         // 몬스터 랜덤 0,9,19,20
    int tempSavePlay = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));    // 저장된 플레이 몬스터 번호
    int tempRotate = GameDatabase.GetInstance().gInfoValue.MapRotateCount();   // 순환 필드 확인
    BigInteger tempOpTopObj = 0;
    string tempOpObj = string.Empty;

    if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2"))
    {
      // The count is read again after the matching pet entry was removed, so the branch below
      // depends on the count after this kill.
      tempPetCnt = GameDatabase.GetInstance().UserDicCount("userData2");
    }
    if (tempPetCnt > 3)           // 펫 활성화 돼있으면 
    {
      bool treasureActive = false;      // 보물상자가 3개면 보물상자 발생은 체크 안함
      for (int i = 0; i < now_MonsterObjList.Count; i++)
      {
        if (now_MonsterObjList[i].treasure_type != -1)
        {
          treasureActive = true;
          break;
        }
      }

      float temcount = bossfail_momlineBox_min;         // 패펫 활성화후 보물상자가 3개 이상이면 나올 일이 잘 없다.

      int ranMomLine = UnityEngine.Random.Range(0, 100);     // 확률로서 보물상자 출력 ... 보정기능 있음

      // A box can be forced onto the new monster only at this exact pet count, when no queued slot
      // already holds a box, and when a roll of 0 to 99 falls below the threshold. A threshold of
      // 15 gives a 15 percent chance.
      if (tempPetCnt == (int)ENUM_PET_COUNT.BossCollectionFail && !treasureActive && ranMomLine < temcount)
      {
        GameDatabase.GetInstance().DictionarySetData("userData1", 4, nowStageMonNumber.ToString());
      }

      if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 4)) == nowStageMonNumber && !treasureActive)
      {
        int tempBoxrating = GameDatabase.GetInstance().gInfoValue.TreasureRating(tempRotate, 0);   // txt 파일 필드 보물상자 등급 정보를 받아온다. 
        int ranTreaBox = UnityEngine.Random.Range(0, 100);
        // The rolled rating is kept only when the roll is at most m_vbox and a video ad is
        // available. Otherwise it drops to 0. An m_vbox of 30 keeps it for 31 of the 100 rolls.
        if (ranTreaBox > GameDatabase.GetInstance().gInfoValue.m_vbox)           // 5번 째 몬스터는 필드 보물상자 출력 확률
        {
          tempBoxrating = 0;
        }
        else
        {
          if (!Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck())       // 무료 광고 사용 횟수
          {
            tempBoxrating = 0;
          }
        }

        // The first rating is remembered until the box is collected, where it is reset to 0. While
        // ads are available, later rolls reuse it, so the box does not change grade between
        // spawns.
        if (m_FieldSaveTreasureBoxRating == 0)        // 폣드 보물상자 세이브 0이면 새로운 상자 체크
        {
          m_FieldSaveTreasureBoxRating = tempBoxrating;       // 나온 상자 결과 임시 세이브
        }
        else
        {
          if (Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck())     // 만약 임시 세이브가 True 일 때(보물상자  등급 발생)
          {
            tempBoxrating = m_FieldSaveTreasureBoxRating;               // 필드 보물상자 등급정보 가져온다.
          }
        }

        // Index 3 is the recycled object appended above, so this assumes the queue holds exactly
        // four monsters.
        now_MonsterObjList[3].fiverMonster = false;                 // 필드 보물상자 출력시 오방몬 스킬 무력화
        now_MonsterObjList[3].treasure_type = tempBoxrating;          // 보물상자 등급 세이브

        StringBuilderRemove();
        now_MonsterObjList[3].EnemySprite(sb.Append("TreasureBox_").Append(tempBoxrating).ToString());
        StringBuilderRemove();

        tempOpObj = sb.Append("hp_monster_").Append(tempRotate).Append("_").Append(tempSavePlay).ToString();
        tempOpTopObj = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(tempOpObj, (int)ENUM_MONSTER_NUM.MimeLorig1);  // 예외 처리 : 미믹 몬스터 교체     
      }
      else
      {
        bool fiveCheck = GameDatabase.GetInstance().FiverMonsterRandom();
        if (fiveCheck && swordLv < 260)
        {
          now_MonsterObjList[3].fiverMonster = true;
          now_MonsterObjList[3].treasure_type = -1;
          now_MonsterObjList[3].EnemySprite("fiver_monster");
          StringBuilderRemove();
          tempOpObj = sb.Append("hp_monster_").Append(tempRotate).Append("_").Append(tempSavePlay).ToString();

          tempOpTopObj = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(tempOpObj, nowStageMonNumber);  // 예외 처리 : 미믹 몬스터 교체 
          // Fiver monsters get twice the table HP, e.g. 5000 becomes 10000.
          tempOpTopObj = tempOpTopObj * 2;    // 오방몬 강화
        }
        else
        {
          now_MonsterObjList[3].fiverMonster = false;
          now_MonsterObjList[3].treasure_type = -1;
          StringBuilderRemove();
          now_MonsterObjList[3].EnemySprite(sb.Append("monster_").Append(tempSavePlay).Append("_").Append(nowStageMonNumber).ToString());
          StringBuilderRemove();
          tempOpObj = sb.Append("hp_monster_").Append(tempRotate).Append("_").Append(tempSavePlay).ToString();

          tempOpTopObj = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(tempOpObj, nowStageMonNumber);  // 예외 처리 : 미믹 몬스터 교체 
        }
      }

      // Every branch adds one number after one was removed above, so tempNowFourMonster stays the
      // same length as the object queue and in the same order.
      tempNowFourMonster.Add(nowStageMonNumber);
    }
    else if (tempPetCnt == 3)      // 펫 활성화 안 됬을 때는 항상 20번 몬스터
    {
      StringBuilderRemove();
      tempOpObj = sb.Append("hp_monster_").Append(tempRotate).Append("_").Append(tempSavePlay).ToString();
      tempOpTopObj = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(tempOpObj, (int)ENUM_MONSTER_NUM.BossMonster);      // 예외 처리 : 미믹 몬스터 교체     
      nowStageMonNumber = (int)ENUM_MONSTER_NUM.BossMonster;

      tempNowFourMonster.Add(nowStageMonNumber);
      StringBuilderRemove();
      now_MonsterObjList[3].EnemySprite(sb.Append("monster_").Append(tempSavePlay).Append("_").Append(nowStageMonNumber).ToString());
      now_MonsterObjList[3].treasure_type = -1;
      now_MonsterObjList[3].fiverMonster = false;
    }
    else if (tempPetCnt < 3)
    {
      // 이펙트 없는 몬스터 체력 표시 안되게 수정
      tempOpTopObj = 0;
      StringBuilderRemove();
      now_MonsterObjList[3].EnemySprite(sb.Append("monster_").Append(tempSavePlay).Append("_").Append(nowStageMonNumber).ToString());
      now_MonsterObjList[3].treasure_type = -1;
      now_MonsterObjList[3].fiverMonster = false;
      tempNowFourMonster.Add(nowStageMonNumber);
    }

    // All three branches above leave tempOpTopObj and nowStageMonNumber set. These lines apply
    // them to the recycled tail.
    now_MonsterObjList[3].enemy_hp = tempOpTopObj;      // 예외 처리 : 미믹 몬스터 교체 
    now_MonsterObjList[3].defalt_hp = tempOpTopObj;    // 다음 몬스터 체력 수정
    now_MonsterObjList[3].enemy_num = nowStageMonNumber;      // 환경에 따른 몬스터 판단후 부활

    // Normal drops and pet rewards are given only when this kill did not collect a field box.
    if (!jacknpotBoxCheck)      // 보물상자가 없을 때만 일반 보상 및 Pet 보상
    {
      int tempsaveMetter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();   // 미리 순환 횟수, map 번호, 몇 미터에서 나오는 몬스턴지 저장 
      int tempNowKill = GameDatabase.GetInstance().pDataReturn.mDefaltCnt;
      int tempBossKill = GameDatabase.GetInstance().pDataReturn.mPetBossCnt;
      int tempPetDefaltMaxLevel = GameDatabase.GetInstance().pDataReturn.mPetDefaltLevel;
      int tempPetBossMaxLevel = GameDatabase.GetInstance().pDataReturn.mPetBossLevel;

      StringBuilderRemove();
      // This is the key of the dead monster, e.g. play 2 and enemy 7 give "2_7". It is stored per
      // pet level and used as the pocket sprite suffix.
      string tempOpValue = sb.Append(tempSavePlay).Append("_").Append(tempNowMonEnemyNumber).ToString();

      if (bossCheck)  // 보스 몬스터를 처치하면 보상 그대로 나가고 펫 강화 횟수 증가
      {
        if (tempObjectMng.bossKillCollectionUpdate == true)
        {
          MonsterClass.BossCollectionUpdate(tempRotate, tempSavePlay);
        }
        MakingItemDrop(true, tempSavePlay);
        ToDayQuestClass.SetValueQuest("4");
      }
      else
      {
        MakingItemDrop(false, -1);
        ToDayQuestClass.SetValueQuest("3");
      }

      if (!bossCheck)                          // 보스 몬스터가 아닐 때 보상
      {
        MonsterKillPotionStonDrop();
        if (tempsaveMetter >= 1000)
        {
          // Random.Range with ints returns 0 to 99, so below 20 is a 20 percent chance of a high
          // stone past 1000 m.
          float ranCount = UnityEngine.Random.Range(0, 100);
          if (ranCount < 20)
          {
            HighStonMakingItemDropItem("h1ston");
          }
        }

        GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(5);          // 일반 몬스터 잡는 Quest Count

        int BasicMonsterKillCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 20));
        GameDatabase.GetInstance().DictionarySetData("userData0", 20, (BasicMonsterKillCount + 1).ToString());

        if (tempNowKill < tempPetDefaltMaxLevel)
        {
          GameDatabase.GetInstance().DictionarySetData("userData0", (int)ENUM_DATA_USERDATA0.mDefaltCount, (tempNowKill + 1).ToString());     // 펫 강화 횟수를 증가시킨다. 
          GameDatabase.GetInstance().pDataReturn.SettingPetDamage();    // 클래스 불러온다.  

          // Save slots and pocket icons exist only for the first 30 levels. The counter itself
          // still rises up to the max level.
          if (tempNowKill < 30)
          {
            GameDatabase.GetInstance().DictionarySetData("userData8", tempNowKill, tempOpValue);      // 보상 받은 몬스터 번호 저장 
            CreatePetPocketIn("pocket_defalt", tempNowKill);         // 주머니 아이콘 생성.  
          }
        }

        // This tests the count read before the increment above. If all four pocket slots are
        // already active, no icon is shown.
        if (tempNowKill < tempPetDefaltMaxLevel)    // 펫 강화 갯수만큼 한번만(펫 강화 횟수) 보상 주머니 출력
        {
          for (int i = 0; i <= 3; i++)
          {
            if (!object_pocketin[i].activeSelf)
            {
              NGUITools.SetActive(object_pocketin[i], true);
              StringBuilderRemove();
              sprite_pocketin[i].spriteName = sb.Append("monster_").Append(tempOpValue).ToString();
              break;
            }
          }
        }
      }
      else
      {
        for (int i = 0; i < now_MonsterObjList.Count; i++)
        {
          now_MonsterObjList[i].bheadCost = (int)ENUM_COSTUME.Non;
        }


        if (tempBossKill < tempPetBossMaxLevel)
        {
          GameDatabase.GetInstance().DictionarySetData("userData0", (int)ENUM_DATA_USERDATA0.mBossCount, (tempBossKill + 1).ToString());     // 펫 강화 횟수를 증가시킨다. 
          GameDatabase.GetInstance().pDataReturn.SettingPetDamage();    // 클래스 불러온다.  

          // Boss save slots and pocket icons exist only for the first 10 levels.
          if (tempBossKill < 10)
          {
            GameDatabase.GetInstance().DictionarySetData("userData9", tempBossKill, tempOpValue);      // 보상 받은 몬스터 번호 저장 
            CreatePetPocketIn("pocket_boss", tempBossKill);         // 주머니 아이콘 생성.  
          }
        }

        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck((int)ENUM_RELIC_NAME.PetBossEffect))   // 유물 획득 여부 , 유물 2번
        {
          for (int i = 0; i < pocketboss_List.Count; i++)
          {
            if (!pocketboss_List[i].activeSelf)
            {
              NGUITools.SetActive(pocketboss_List[i], true);
              break;
            }
          }
          if (tempBossKill < tempPetBossMaxLevel)   // 펫 강화 횟수가 남아있으면 출력
          {
            NGUITools.SetActive(object_pocketin[4], true);
            StringBuilderRemove();
            sprite_pocketin[4].spriteName = sb.Append("monster_").Append(tempOpValue).ToString();
          }

        }
      }
    }
    else if (!bossCheck && !mBossAttackStart)           // 보물상자 
    {
      /////////       일반 몬스터 잡는 Quest Count  체력 10% 이하로 필드 보물상자 확인
      GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(18);

      for (int i = 0; i < pocketdefalt_List.Count; i++)
      {
        if (!pocketdefalt_List[i].activeSelf)
        {
          NGUITools.SetActive(pocketdefalt_List[i], true);
          break;
        }
      }

      if (tempBtnTreaType == 0)
      {
        BoxRewardFieldItween(tempBtnTreaType, v3_dropPSG);
      }
      else if (tempBtnTreaType > 0)
      {
        TreasureBox(tempBtnTreaType, string.Empty, true);
      }
    }

    // Non-positive entries in the number queue are renumbered upward from 100 in queue order, e.g.
    // [3, 0, -1, 5] becomes [3, 100, 101, 5]. A head of exactly 100 is what triggers the
    // new-monster branch below.
    int fourPlus = 100;
    for (int i = 0; i < tempNowFourMonster.Count; i++)
    {
      if (tempNowFourMonster[i] <= 0)
      {
        tempNowFourMonster[i] = fourPlus;
        fourPlus++;
      }
    }

    // A boss kill with bossAttackTime running goes to the success popup instead. The map does not
    // move, and the last monster is not saved here.
    if (bossCheck && bossAttackTime > 0.0f)    // 기존 선 공격 코루틴 무효화
    {
      BossKillSuccessPopUp(tempSavePlay, tempObjectMng.bossKillCollectionUpdate, tempRotate);
    }
    else
    {
      bool newStageBool = false;
      if (tempNowFourMonster[0] == 100)    // 신 몬스터 등장
      {
        // Play index 4 means the stage's fifth monster, so a new stage starts. Any other index
        // starts a new map. In both cases the field stays still.
        if (tempSavePlay == 4)  // 5번째몬스터일 때
        {
          newStageBool = true;
          NewStageMonterCreate("newStage");
        }
        else
        { // 전투 스테이지일 때
          newStageBool = true;
          NewStageMonterCreate("newMap");
        }

        int newMonsCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 13));
        GameDatabase.GetInstance().DictionarySetData("userData0", 13, (newMonsCount + 1).ToString());
      }
      /////////           신 몬스터 등장 전에는 필드가 이동하지 않음 ////////

      if (!newStageBool)
      {
        MapMove = true;                     // 몬스터 이동 활성화
        MonsterKillPlayerRun();             // 캐릭터 달리기 작동
      }

      // These are written after the rotation, so they describe the next monster, not the dead one.
      GameDatabase.GetInstance().DictionarySetData("userData1", 2, now_MonsterObjMng.enemy_num.ToString());    // 타이틀에서 마지막 플레이 몬스터 명칭 
      GameDatabase.GetInstance().DictionarySetData("userData1", 3, now_MonsterObjMng.enemy_hp.ToString());     // 타이틀에서 마지막 몬스터 체력 
      MeterCheck();                       // 필드 미터 4자리 확인 쿠킹.
      DelayInvokeAttack();                // 1초 뒤 몬스터 어택 작동(조건 걸어놔서 한번만)

      if (GameDatabase.GetInstance().NowFiver)// 오방몬 스킬 발동시 팝업이 나와도 강화버튼 누르도록 
      {
        POPUP_TapList_CLOSE(null);
        _notic.closeTime = 5;
        NotiTextPopUp(485, null, ButtonTag.InSwordFiverStart, true);
        gm.SowrdReinforceStart(true, false);
      }
    }
  }
  #endregion

  public void MonsterClear()        // 몬스터가 죽었음을 플레이어에게 알려준다.
  {
    if (ActionPauseCheck())          // 전투 일시 중단
    {
      return;
    }

    // With a popup open and a box at the head, the kill is not processed this call. The attack
    // timers are set to one second instead.
    if (nowPopup && now_MonsterObjMng.treasure_type > -1)           // 기타 팝업이 올라왔을 때
    {
      attacktime = 1.0f;
      petattacktime = 1.0f;
      return;
    }

    // Other game types do nothing here.
    if (gType == GameType.Field)
    {
      GameTypeBasicMonsterClear();
    }
    else if (gType == GameType.BossDungeon)
    {
      GameTypeBossDungeonMonsteClear();
    }
    else if (gType == GameType.DayDungeon)  // 일일던전
    {
      GameTypeDayDungeonClear();
    }
  }

  // 보물상자에 나온 보상 버튼 클릭 처리
  public void BoxRewardFieldItween(int rating, Vector3 onPos)
  {
    for (int i = 0; i < (int)ENUM_FIELD_REWARD_TEXT.IsActiveCheck; i++)
    {
      // Rewards are paid only when a free drop slot exists. If all are active, nothing is granted,
      // but the popup still closes.
      if (!object_field_touch_drop[i].gameObject.activeSelf)
      {
        string[] tmpTreaureString = GameDatabase.GetInstance().gInfoValue.TreasureRewardValue(rating);  // 보물상자 처리                    
        // Gold is the bonus times the table value, e.g. 1200 times 3 gives 3600.
        BigInteger tmpGold = RewardBonusGold() * int.Parse(tmpTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValueGold]);
        lab_drop_rwd_g[i].text = ConvertMoneyToString(tmpGold.ToString());
        StringBuilderRemove();

        lab_drop_rwd_p[i].text = sb.Append("x").Append(tmpTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValuePotion]).ToString();
        StringBuilderRemove();

        lab_drop_rwd_s[i].text = sb.Append("x").Append(tmpTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValueStone]).ToString();
        CalculationMoneySave(tmpGold.ToString(), (int)ENUM_CALCULATION.MODE_TITLE, false);                // 골드 저장
        /////////////             주머니 저장                            
        int tempPocketSaveCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", (int)(ENUM_DATA_USERDATA0.PocketItem)));   // 주머니 개수 변동 사항
        long tmplongPocket = tempPocketSaveCount + int.Parse(tmpTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValuePotion]);
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)ENUM_DATA_USERDATA0.PocketItem, tmplongPocket.ToString());
        /////////////             돌 저장

        int tempStonSaveCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", (int)(ENUM_DATA_USERDATA0.Stone)));  // 돌 개수 변동 사항
        int tmplongStone = tempStonSaveCount + int.Parse(tmpTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValueStone]);

        GameDatabase.GetInstance().DictionarySetData("userData0", (int)ENUM_DATA_USERDATA0.Stone, tmplongStone.ToString());
        /////////

        object_field_touch_drop[i].localPosition = onPos;  // 3개 까지 쌓인다.
        NGUITools.SetActive(object_field_touch_drop[i].gameObject, true);  // 활성화  
        break;
      }
    }
    POPUP_CLOSE(treasure_popup1[0], 0);
  }

  /// <summary>
  /// 보물상자를 선택하여 최종 정보를 기록한다.
  /// </summary>
  /// <param name="treasRating">보물상자 번호</param>
  /// <param name="title">팝업 제목 문구</param>
  public void TreasureBox(int treasRating, string title, bool boxType)    // true 일 때 , 광고활성화, fale일 때 광고비활성화
  {
    // 0 번 보물상자의 내용을 표시한다.
    string[] tmpDefaltTreaureString = GameDatabase.GetInstance().gInfoValue.TreasureRewardValue(0);  // 보물상자 처리
    BigInteger tmpDefaltGold = RewardBonusGold() * int.Parse(tmpDefaltTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValueGold]);
    label_treasure_reward_gold1[0].text = ConvertMoneyToString(tmpDefaltGold.ToString());
    StringBuilderRemove();

    label_treasure_reward_potion[0].text = sb.Append("x").Append(tmpDefaltTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValuePotion]).ToString();

    StringBuilderRemove();

    label_treasure_reward_ston[0].text = sb.Append("x").Append(tmpDefaltTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValueStone]).ToString();

    // 보물상자 등급에 맞는 보상을 텍스트 파일에서 받아와 표시한다.
    string[] tmpTreaureString = GameDatabase.GetInstance().gInfoValue.TreasureRewardValue(treasRating);  // 보물상자 처리
    BigInteger tmpGold = RewardBonusGold() * int.Parse(tmpTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValueGold]);
    label_treasure_reward_gold1[treasRating].text = ConvertMoneyToString(tmpGold.ToString());
    StringBuilderRemove();

    label_treasure_reward_potion[treasRating].text = sb.Append("x").Append(tmpTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValuePotion]).ToString();

    StringBuilderRemove();

    label_treasure_reward_ston[treasRating].text = sb.Append("x").Append(tmpTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValueStone]).ToString();

    // Rating popups other than the rolled one are hidden. Index 0 is the shared frame and is
    // skipped.
    for (int i = 1; i < GameDatabase.GetInstance().gInfoValue.TreasureCnt; i++)   // 보물상자 랭크 만큼 돌린다.
    {
      if (i != treasRating)
      {
        NGUITools.SetActive(treasure_popup1[i], false);
      }
      else
      {
        NGUITools.SetActive(treasure_video_box, true);
      }
    }

    string tmpString = title;
    // The grade title and ad layout appear only for ad boxes of rating 1 to 5 when an ad is
    // available. All other cases use the plain title with the ad box hidden.
    if (boxType && treasRating > 0)
    {
      if (Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck())
      {
        if (title == string.Empty)
        {
          switch (treasRating)
          {
            case 1: tmpString = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[(int)ENUM_ETC_STRING.EtcStr401]; break;
            case 2: tmpString = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[(int)ENUM_ETC_STRING.EtcStr402]; break;
            case 3: tmpString = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[(int)ENUM_ETC_STRING.EtcStr403]; break;
            case 4: tmpString = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[(int)ENUM_ETC_STRING.EtcStr404]; break;
            case 5: tmpString = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[(int)ENUM_ETC_STRING.EtcStr405]; break;
          }
        }

        string[] tmpTrueTreaureString = GameDatabase.GetInstance().gInfoValue.TreasureRewardValue(treasRating);  // 보물상자 처리
        BigInteger tmpTrueGold = RewardBonusGold() * int.Parse(tmpTrueTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValueGold]);
        label_treasure_reward_gold1[treasRating].text = ConvertMoneyToString(tmpTrueGold.ToString());
        StringBuilderRemove();

        label_treasure_reward_potion[treasRating].text = sb.Append("x").Append(tmpTrueTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValuePotion]).ToString();

        StringBuilderRemove();

        label_treasure_reward_ston[treasRating].text = sb.Append("x").Append(tmpTrueTreaureString[(int)ENUM_TREASUREBOX_INDEX.ValueStone]).ToString();

        NGUITools.SetActive(treasure_video_box, true);
        NGUITools.SetActive(treasure_popup1[treasRating], true);
        treasure_defalt_box.transform.localPosition = defaltBoxPos[0];       // 광고활성화, 주사위 ON
      }
      else
      {
        tmpString = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[(int)ENUM_ETC_STRING.EtcStr406];

        treasure_defalt_box.transform.localPosition = defaltBoxPos[0];       // 광고비활성화, 일주사위 ON
        NGUITools.SetActive(treasure_video_box, true);
        NGUITools.SetActive(treasure_popup1[treasRating], true);
      }
    }
    else
    {
      tmpString = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[(int)ENUM_ETC_STRING.EtcStr406];

      treasure_defalt_box.transform.localPosition = defaltBoxPos[1];       // 광고비활성화, 일주사위 OFF
      NGUITools.SetActive(treasure_video_box, false);
    }

    string addStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[(int)ENUM_ETC_STRING.TreasureAddTitle];
    StringBuilderRemove();
    label_treasure_reward_title1.text = sb.Append(tmpString).Append(addStr).ToString();

    POPUP_OPEN(treasure_popup1[0]);
  }
  #region 몬스터 킬 보상
  /// <summary>
  /// 몬스터 및 레벨업시 지급 보상 팝업에서 팝업 종료 없이 버튼 눌렀을 때
  /// </summary>
  /// <param name="xVal">팝업 종류(실버 1배, 골드 3배, 플래티넘 5배)</param>
  /// <param name="popup_close">타이틀 팝업 종료 유무</param>
  public void BossKillReward(int xVal, bool popup_close)
  {
    int tmpswordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", (int)ENUM_DATA_USERDATA0.SwordLevel));
    long tmpsPrice = GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(tmpswordLv);
    string tempFntype = bosskill_reward.type;
    int rwdValIndex = 0;

    int xRwdValP = 1;
    int xRwdValS = 1;
    if (tempFntype == "boss")
    {
      int tmpLenthPS = GameDatabase.GetInstance().gInfoValue.GetTextFieldValueLenth("boss_kill_reward_potion");

      // The table is indexed at five times the rotation, clamped to the last entry. A rotation of
      // 4 gives 20, and a table of 15 gives 14.
      rwdValIndex = GameDatabase.GetInstance().gInfoValue.MapRotateCount() * 5;
      if (rwdValIndex >= tmpLenthPS)
      {
        rwdValIndex = tmpLenthPS - 1;
      }

      xRwdValP = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("boss_kill_reward_potion")[rwdValIndex]);
      xRwdValS = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("boss_kill_reward_ston")[rwdValIndex]);
    }
    else if (tempFntype == "swordLvUp")
    {
      // After a ten-level jump, the reward is read for the level before the current one.
      if (LvJump10BoolReward)
      {
        tmpswordLv--;
      }

      xRwdValP = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sUp_rwdValp")[tmpswordLv]);
      xRwdValS = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sUp_rwdVals")[tmpswordLv]);
    }

    // Gold is the reinforce price times the multiplier, e.g. 2000 times 3 gives 6000. Other types
    // keep the potion and stone base at 1.
    BigInteger rwdValG = tmpsPrice * xVal;
    int rwdValP = xRwdValP * xVal;
    int rwdValS = xRwdValS * xVal;

    // Rewards are saved before a display slot is looked for, so they are granted even when no slot
    // is free.
    CalculationMoneySave(rwdValG.ToString(), (int)ENUM_CALCULATION.MODE_TITLE, false);     // 돈 타이틀 저장

    int tempPotionSaveCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", (int)(ENUM_DATA_USERDATA0.PocketItem)));   // 주머니 개수 변동 사항

    long tmplongPocket = tempPotionSaveCount + rwdValP;
    GameDatabase.GetInstance().DictionarySetData("userData0", (int)ENUM_DATA_USERDATA0.PocketItem, tmplongPocket.ToString());

    int tempStonSaveCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", (int)(ENUM_DATA_USERDATA0.Stone)));   // 돌 개수 변동 사항

    int tmplongStone = tempStonSaveCount + rwdValS;
    GameDatabase.GetInstance().DictionarySetData("userData0", (int)ENUM_DATA_USERDATA0.Stone, tmplongStone.ToString());

    for (int i = 0; i < (int)ENUM_FIELD_REWARD_TEXT.IsActiveCheck; i++)
    {
      if (!object_field_touch_drop[i].gameObject.activeSelf)
      {
        lab_drop_rwd_g[i].text = ConvertMoneyToString(rwdValG.ToString());
        StringBuilderRemove();

        lab_drop_rwd_p[i].text = sb.Append("x").Append(rwdValP).ToString();
        StringBuilderRemove();

        lab_drop_rwd_s[i].text = sb.Append("x").Append(rwdValS).ToString();        // 각 보상창 버튼 초기 포지션 
        object_field_touch_drop[i].localPosition = ETC_GAMEOBJECT[(int)ENUM_ETC_OBJ.ItemBagPosTarget].transform.localPosition;

        NGUITools.SetActive(object_field_touch_drop[i].gameObject, true);  // 활성화 
        break;
      }
    }

    POPUP_CLOSE(bosskill_reward.gameObject, 0);    // 몬스터, 레벨업 팝업 닫기
  }
  #endregion
  #region 보스 몬스터 체력 0일 때 별도의 팝업과 보상(랭킹 보상 포함)
  /// <summary>
  /// 보스 몬스터 체력이 0일 때
  /// </summary>
  private void BossKillSuccessPopUp(int map_Num, bool collect, int map_rot)
  {
    // This returns before counting, so a second call while the popup is open adds no quest or boss
    // kill.
    if (ETC_GAMEOBJECT[(int)ENUM_ETC_OBJ.BossKillRebPopGame].activeSelf)
    {
      return;
    }

    // This increments BossKill before it is read below, so the count is at least 1 and count - 1
    // is a valid index.
    QuestBossKillCountAdd(map_Num);      // 퀘스트 보스 킬 카운트 추가

    tempMapNum = map_Num;                // 보스 몬스터가 어느 맵 번호에 있었는지 확인

    mBossUpdate = false;                 // 보스 선타격 공격 코루틴 사용

    animation_Player.Play("bosssuccess");

    if (collect)  // 보스 처치 보상 단순 텍스트 처리(수집형 임시)
    {
      fieldBcSuccess.map_rot = map_rot;
      fieldBcSuccess.map_num = map_Num;
      NGUITools.SetActive(fieldBcSuccess.gameObject, true);
      NGUITools.SetActive(ETC_GAMEOBJECT[(int)ENUM_ETC_OBJ.BossKillBoxSuccess], false);
    }
    else
    {
      NGUITools.SetActive(fieldBcSuccess.gameObject, false);
      NGUITools.SetActive(ETC_GAMEOBJECT[(int)ENUM_ETC_OBJ.BossKillBoxSuccess], true);
      fieldBcSuccess.map_rot = -1;
      fieldBcSuccess.map_num = -1;
    }

    int tmpBossKillCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", (int)ENUM_DATA_USERDATA0.BossKill));
    int tmpRebPoint = 1;
    int tmpMaxCnt = GameDatabase.GetInstance().gInfoValue.BossKillRebPointMaxCnt;
    // Below the cap, the entry at count - 1 is used. At or past the cap, the entry at the cap is
    // used, so the table needs cap + 1 entries. A cap of 50 with 80 kills reads index 50.
    if (tmpBossKillCnt < tmpMaxCnt)
    {
      tmpRebPoint = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_boss_kill_Point")[tmpBossKillCnt - 1]);
    }
    else
    {
      tmpRebPoint = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_boss_kill_Point")[tmpMaxCnt]);
    }
    long tmpCntRebPoint = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", (int)ENUM_DATA_USERDATA0.RebPoint));

    string SstriginPoint = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[(int)ENUM_ETC_STRING.EtcStr395];
    string[] tmpStrC = { tmpRebPoint.ToString() };
    label_bosspopText[4].text = GameDatabase.GetInstance().StringChangeInput(SstriginPoint, tmpStrC);        // 보상 포인트 글씨
    GameDatabase.GetInstance().DictionarySetData("userData0", (int)ENUM_DATA_USERDATA0.RebPoint, (tmpCntRebPoint + tmpRebPoint).ToString());

    if (equipInit_relic.gameObject.activeSelf)     // 환생 상점이 활성화 된 상태에서 보스 몬스터를 잡았을 시 환생 상점의 체력을 갱신
    {
      equipInit_relic.RebirthSellCheck();
    }

    POPUP_OPEN(ETC_GAMEOBJECT[(int)ENUM_ETC_OBJ.BossKillRebPopGame]);
  }
  #endregion

  #region 보스 처치 횟수 퀘스트 갯수 증가
  public void QuestBossKillCountAdd(int mon_stage_num)
  {
    /////////       보스 몬스터 잡는 Quest Count

    switch (mon_stage_num)
    {
      // Maps 0 to 4 feed quests 6 to 10. Other numbers only raise the total.
      case 0: GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(6); break;       // 보스 1 stage
      case 1: GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(7); break;       // 보스 2 stage
      case 2: GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(8); break;       // 보스 3 stage
      case 3: GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(9); break;       // 보스 4 stage
      case 4: GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(10); break;      // 보스 5 stage
    }

    ////////      보스 몬스터 잡는 전체 카운트 추가
    int bossTotalCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", (int)ENUM_DATA_USERDATA0.BossKill));
    GameDatabase.GetInstance().DictionarySetData("userData0", (int)ENUM_DATA_USERDATA0.BossKill, (bossTotalCount + 1).ToString());
  }
  #endregion

  private void MonsterKillPlayerRun()
  {
    animation_Player.Play("P_run");
    ETC_ANIMATION[(int)ENUM_ETC_ANI.DrawsNPoketmonRoll].Play("poketball_roll");
    ETC_ANIMATION[(int)ENUM_ETC_ANI.DrawsNPoketmonRoll]["poketball_roll"].speed = 0.2f;
    // The run speed follows the road scroll rate, e.g. 0.25 times 8 times a time scale of 1 gives
    // 2.0.
    animation_Player["P_run"].speed = sMapping.uvAnimationRate_roadBg.x * (8.0f * Time.timeScale);
  }
}
