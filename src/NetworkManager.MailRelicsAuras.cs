/*
 * Builds JSON request objects for several server command groups (daily quests, boss collection,
 * mail box, relics, auras, field items and ingredient items) and handles each reply in a paired
 * Recv callback that NetworkBase.create binds to the request. Every reply is logged first, and its
 * integer "result" is read; only 1 is treated as success in most handlers. Some list replies merge
 * server values into GameDatabase slots, keeping the larger of the local and server value. In the
 * "Intro" scene, list replies start the next request in a chain (field items → auras → map info,
 * relics → quests, ingredient items → aFamilyListSender). Request context that a reply needs is
 * kept in NetworkManager fields between send and receive.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System.Reflection;

public partial class NetworkManager : MonoBehaviour {

  #region To Day Quest
  /// <summary>
  /// Sends one daily-quest row with all four values as strings under the "quest"/"today" command
  /// group; ToDayQuestUpdateRecv handles the reply.
  /// </summary>
  public void ToDayQuestUpdate(int qIdx, int qValue, int qReward, int qLevel) {
    NetworkBase myNB = NetworkBase.create(ToDayQuestUpdateRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "quest");
    myJson.Add("CMDGSUB", "today");
    myJson.Add("CMD", "QuestUpdate");
    myJson.Add("q_idx", qIdx.ToString());
    myJson.Add("q_value", qValue.ToString());
    myJson.Add("q_reward", qReward.ToString());
    myJson.Add("q_level", qLevel.ToString());
    myNB.SendData(myJson);
  }
  private void ToDayQuestUpdateRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      // The reward notice is shown only when the reply arrives while the Game scene is active; in
      // other scenes a success reply has no local effect here.
      if (SceneManager.GetActiveScene().name == "Game") {
        ToDayQuestClass.CompleteRewardNotic();
      }
    }
    else {
      //Result ERROR
    }
  }

  /// <summary>
  /// Walks exactly seven daily-quest entries, so MyDayQuestState() must return at least seven, each
  /// with string fields "q_reward" and "q_value". Only rows whose q_reward parses to 0 are re-sent,
  /// with their current value and reward and level forced to 0; each such row becomes a separate
  /// request.
  /// </summary>
  public void ToDayQuestAllUpdate() {
    for (int i = 0; i < 7; i++) {
      int rewardCheck = int.Parse(ToDayQuestClass.MyDayQuestState()[i].Obj["q_reward"].Str);
      if (rewardCheck == 0) {
        int myValue = int.Parse(ToDayQuestClass.MyDayQuestState()[i].Obj["q_value"].Str);
        ToDayQuestUpdate(i, myValue, 0, 0);
      }
    }
  }
  #endregion

  #region Boss Collection
  /// <summary>
  /// Requests the boss map list and raises InsertCount; only the success path of
  /// BossCollectionListRecv calls RecvCnt.
  /// </summary>
  private void BossCollectionListSender() {
    NetworkBase myNB = NetworkBase.create(BossCollectionListRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "boss");
    myJson.Add("CMD", "MapList");
    InsertCount++;
    myNB.SendData(myJson);
  }
  private void BossCollectionListRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      // Replaces the whole boss collection array in MonsterClass with the server copy, then chains
      // straight into the illustrator list request regardless of scene.
      MonsterClass.jry_mnsBosClc = obj["BossMapList"].Array;
      IllustratorListSender();
      RecvCnt(MethodBase.GetCurrentMethod().Name);
    }
    else {
      //Result ERROR
    }
  }

  /// <summary>
  /// Copies map_idx and map_num0 through map_num4 as strings from the caller's object; each key
  /// must be present in addJSon. BossCollectionUpdate sends the same six fields under "MapUpdate".
  /// </summary>
  public void BossCollectionInsert(JSONObject addJSon) {
    NetworkBase myNB = NetworkBase.create(BossCollectionInsertRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "boss");
    myJson.Add("CMD", "MapInsert");
    myJson.Add("map_idx", addJSon["map_idx"].Str);
    myJson.Add("map_num0", addJSon["map_num0"].Str);
    myJson.Add("map_num1", addJSon["map_num1"].Str);
    myJson.Add("map_num2", addJSon["map_num2"].Str);
    myJson.Add("map_num3", addJSon["map_num3"].Str);
    myJson.Add("map_num4", addJSon["map_num4"].Str);
    myNB.SendData(myJson);
  }
  /// <summary>
  /// A reply is logged, but neither outcome changes local state.
  /// </summary>
  private void BossCollectionInsertRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      //Result OK
    }
    else {
      //Result ERROR
    }
  }

  public void BossCollectionUpdate(JSONObject addJSon) {
    NetworkBase myNB = NetworkBase.create(BossCollectionUpdateRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "boss");
    myJson.Add("CMD", "MapUpdate");
    myJson.Add("map_idx", addJSon["map_idx"].Str);
    myJson.Add("map_num0", addJSon["map_num0"].Str);
    myJson.Add("map_num1", addJSon["map_num1"].Str);
    myJson.Add("map_num2", addJSon["map_num2"].Str);
    myJson.Add("map_num3", addJSon["map_num3"].Str);
    myJson.Add("map_num4", addJSon["map_num4"].Str);
    myNB.SendData(myJson);
  }
  private void BossCollectionUpdateRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      //Result OK
    }
    else {
      //Result ERROR
    }
  }
  #endregion


  #region Mail Box List
  /// <summary>
  /// Asks for the mail box list; on success the whole reply object is passed to the MailBoxList
  /// singleton.
  /// </summary>
  public void MailBoxListSender() {
    NetworkBase myNB = NetworkBase.create(MailBoxListRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "receive");
    myJson.Add("CMD", "ReceiveList");
    myNB.SendData(myJson);
  }
  public void MailBoxListRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      MailBoxList.getInstance().SetMailBoxList(obj);
    }
    else {
      //Result ERROR
    }
  }
  /// <summary>
  /// Stores the requested index in mGetIdx so the reply can remove that entry locally. A second
  /// call before the first reply arrives overwrites it, so the reply acts on the most recent index.
  /// </summary>
  public void GetMailBoxSender(int mIdx) {
    NetworkBase myNB = NetworkBase.create(GetMailBoxRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "receive");
    myJson.Add("CMD", "ReceiveGet");
    myJson.Add("r_idx", mIdx);
    mGetIdx = mIdx;
    myNB.SendData(myJson);
  }
  public void GetMailBoxRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      // A negative mGetIdx skips the local removal even when the server reports success.
      if (mGetIdx >= 0) {
        MailBoxList.getInstance().SetMailBoxDelete(mGetIdx);
      }
    }
    else {
      //Result ERROR
    }
  }
  #endregion


  #region Relic
  /// <summary>
  /// Sends a relic index and level and raises InsertCount. While the Game scene is active, the
  /// reply reloads the full relic list. RecvCnt is called on both success and failure.
  /// </summary>
  public void RelicInsertSender(int rIdx, int rlevel) {
    NetworkBase myNB = NetworkBase.create(RelicInsertRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "relic");
    myJson.Add("CMD", "RelicInsert");
    myJson.Add("r_idx", rIdx.ToString());
    myJson.Add("r_level", rlevel.ToString());
    InsertCount++;
    myNB.SendData(myJson);
  }
  private void RelicInsertRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      if (SceneManager.GetActiveScene().name == "Game") {
        RelicListSender();
      }
      RecvCnt(MethodBase.GetCurrentMethod().Name);
    }
    else {
      //Result ERROR
      RecvCnt(MethodBase.GetCurrentMethod().Name);
    }
  }

  /// <summary>
  /// Sends a new level for an existing relic. Only the success path of RelicUpdateRecv calls
  /// RecvCnt.
  /// </summary>
  public void RelicUpdateSender(int rIdx, int rlevel) {
    NetworkBase myNB = NetworkBase.create(RelicUpdateRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "relic");
    myJson.Add("CMD", "RelicUpdate");
    myJson.Add("r_idx", rIdx.ToString());
    myJson.Add("r_level", rlevel.ToString());
    InsertCount++;
    myNB.SendData(myJson);
  }
  private void RelicUpdateRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      RecvCnt(MethodBase.GetCurrentMethod().Name);
    }
    else {
      //Result ERROR
    }
  }


  /// <summary>
  /// Saves the four arguments in dt_* fields before sending, because the refund is applied only
  /// when the reply arrives. The request is an ordinary "RelicUpdate" with level "0", and
  /// InsertCount is not raised for it.
  /// </summary>
  public void RelicDeleteSender(int rel_number, int nowLevel, int sell_ston_cnt, int all_ston) {
    dt_rel_num = rel_number;
    dt_nowLevel = nowLevel;
    dt_sell_ston_cnt = sell_ston_cnt;
    dt_all_ston = all_ston;
    NetworkBase myNB = NetworkBase.create(RelicDeleteRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "relic");
    myJson.Add("CMD", "RelicUpdate");
    myJson.Add("r_idx", rel_number.ToString());
    myJson.Add("r_level", "0");
    myNB.SendData(myJson);
  }
  private void RelicDeleteRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      //Result OK
      if (dt_rel_num != -1) {

        // Adds the refund for the old level to the value in userData0 slot 1, parsed as long.
        // Example: refund 500 and stored "1200" give "1700".
        long _gold = GameDatabase.GetInstance().rDataReturn.RebirthRefound(dt_nowLevel);
        long _info_gold = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));
        GameDatabase.GetInstance().DictionarySetData("userData0", 1, (_gold + _info_gold).ToString());

        // Slot 4 becomes the stored total minus the sold count; e.g. dt_all_ston 10 and
        // dt_sell_ston_cnt 3 store "7". It is an overwrite, not an addition to the current value.
        int sell_ston_result = dt_all_ston - dt_sell_ston_cnt;
        GameDatabase.GetInstance().DictionarySetData("userData0", 4, sell_ston_result.ToString());

        // Clears the relic's level to "0" locally, then RelicsIn is called after the new value is
        // in place.
        GameDatabase.GetInstance().DictionarySetData("userData3", dt_rel_num, "0");
        GameDatabase.GetInstance().rDataReturn.RelicsIn();

        GameManager.gm.ViewInfoRefresh();
        GameManager.equipInit_relic.RebirthPopOnRefresh();

        // Pushes the changed user info to the server and closes the loading screen; these run only
        // when delete context was present.
        NetworkManager.Instance.UserInfoSender();
        GameManager.gm.LoadingClose();
      }
      // All four fields go back to -1 after any success reply, so a repeated reply can't apply the
      // refund twice.
      dt_rel_num = -1;
      dt_nowLevel = -1;
      dt_sell_ston_cnt = -1;
      dt_all_ston = -1;
    }
    else {
      //Result ERROR
    }
  }

  public void RelicListSender() {
    NetworkBase myNB = NetworkBase.create(RelicListRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "relic");
    myJson.Add("CMD", "RelicList");
    InsertCount++;
    myNB.SendData(myJson);
  }
  /// <summary>
  /// Merges each server relic into userData3 by r_idx, keeping the higher level. Example: local 3
  /// and server 5 store "5"; local 7 and server 5 leave 7. Levels are compared as ints, but the
  /// server string is what gets stored.
  /// </summary>
  private void RelicListRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      JSONArray jry = obj["RelicList"].Array;
      for (int i = 0; i < jry.Length; i++) {
        int RlidIdx = int.Parse(jry[i].Obj["r_idx"].Str);
        string RlidLv = jry[i].Obj["r_level"].Str;
        int local_relicLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", RlidIdx));
        if (local_relicLv < int.Parse(RlidLv)) {
          GameDatabase.GetInstance().DictionarySetData("userData3", RlidIdx, RlidLv);
        }
      }

      // GameManager.gm may be null here, as in Intro where no game manager exists yet, so it is
      // checked before closing the loading screen.
      if (GameManager.gm != null) {
        GameManager.gm.LoadingClose();
      }
      // In Intro, the relic list reply starts the quest list request as the next step of the load
      // chain.
      if (SceneManager.GetActiveScene().name == "Intro") {
        QuestListSender();
      }
      RecvCnt(MethodBase.GetCurrentMethod().Name);
    }
    else {
      //Result ERROR
    }
  }
  #endregion

  #region Aura
  /// <summary>
  /// Requests the aura list; its reply merges into userData12 and, in Intro, continues to the map
  /// info request.
  /// </summary>
  public void AuroraListSender() {
    NetworkBase myNB = NetworkBase.create(AuroraListRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "aurora");
    myJson.Add("CMD", "AuroraList");
    InsertCount++;
    myNB.SendData(myJson);
  }
  /// <summary>
  /// Each aura value is a comma-separated string in which field 0 is compared as a grade and field
  /// 1 as a level. The local copy is raised field by field toward the server copy, then written
  /// back to userData12.
  /// </summary>
  private void AuroraListRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      JSONArray jry = obj["AuroraList"].Array;
      for (int i = 0; i < jry.Length; i++) {
        int AidIdx = int.Parse(jry[i].Obj["a_idx"].Str);
        string AidLv = jry[i].Obj["a_value"].Str;

        string local_auraUserData = GameDatabase.GetInstance().DictionaryGetData("userData12", AidIdx);
        // Both the local and server strings must hold at least two comma-separated integer fields,
        // or the parse and [1] index below throw.
        int local_auraUserGradeData = int.Parse(local_auraUserData.Split(',')[0]);
        int log_auraUserGradeData = int.Parse(AidLv.Split(',')[0]);

        if (local_auraUserGradeData < log_auraUserGradeData) {
          var idxSplit = local_auraUserData.Split(',');
          idxSplit[0] = log_auraUserGradeData.ToString();
          string connect2 = string.Empty;
          // Rejoins all but the last split element, each followed by a comma. When the stored
          // string ends with a comma, for example "3,5,3,", the split gives four parts with an
          // empty last one, and the result is again "3,5,3,". GameDatabase.sb is cleared before
          // each use because it is shared.
          for (int j = 0; j < idxSplit.Length - 1; j++) {
            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
            connect2 += GameDatabase.sb.Append(idxSplit[j].ToString()).Append(",").ToString();
          }
          local_auraUserData = string.Empty;
          local_auraUserData = connect2;
        }

        // Reads field 1 from the string that may already carry the raised grade, so the grade step
        // must run first.
        int local_auraUserLvData = int.Parse(local_auraUserData.Split(',')[1]);
        int log_auraUserLvData = int.Parse(AidLv.Split(',')[1]);

        if (local_auraUserLvData < log_auraUserLvData) {
          var idxSplit = local_auraUserData.Split(',');
          idxSplit[1] = log_auraUserLvData.ToString();

          // For every aura except index 0, field 2 is overwritten with field 0 (the grade)
          // whenever the level is raised; index 0 keeps its own field 2.
          if (AidIdx != 0) {
            idxSplit[2] = idxSplit[0].ToString();
          }

          string connect = string.Empty;
          for (int j = 0; j < idxSplit.Length - 1; j++) {
            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
            connect += GameDatabase.sb.Append(idxSplit[j].ToString()).Append(",").ToString();
          }

          local_auraUserData = string.Empty;
          local_auraUserData = connect;
        }

        // Written back even when neither field changed, and PlayerPrefs "AuraDataFirstSave"+index
        // is reset to 0 for every listed aura.
        GameDatabase.GetInstance().DictionarySetData("userData12", AidIdx, local_auraUserData);

        PlayerPrefs.SetInt("AuraDataFirstSave" + AidIdx, 0);
      }

      if (SceneManager.GetActiveScene().name == "Intro") {
        MapInfoListSender();
      }
      RecvCnt(MethodBase.GetCurrentMethod().Name);
    }
    else {
      //Result ERROR
    }
  }

  /// <summary>
  /// sTypeCnt selects which making-popup refresh runs after the reply (0, 1 or 2). The index and
  /// value are kept in auraSender_* so a failed insert can be retried as an update. PlayerPrefs
  /// "AuraDataFirstSave"+index is set to 1 before sending.
  /// </summary>
  public void AuroraInsertSender(int aIdx, string avalue, int sTypeCnt = 0) {
    if (SceneManager.GetActiveScene().name == "Game") {
      // The loading screen is opened only in the Game scene; each reply branch that closes it is
      // also limited to that scene.
      GameManager.gm.LoadingOpen("null");
    }
    NetworkBase myNB = NetworkBase.create(AuroraInsertRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "aurora");
    myJson.Add("CMD", "AuroraInsert");
    myJson.Add("a_idx", aIdx);
    myJson.Add("a_value", avalue);
    PlayerPrefs.SetInt("AuraDataFirstSave" + aIdx, 1);
    auraSender_idx = aIdx;
    auraSender_value = avalue;
    senderTypeCnt = sTypeCnt;
    InsertCount++;
    myNB.SendData(myJson);
  }
  private void AuroraInsertRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      if (SceneManager.GetActiveScene().name == "Game") {
        // Types 0 and 2 refresh the item list and close loading. Type 1 refreshes the list and
        // calls MakingSuccessIn2 without closing loading here.
        if (senderTypeCnt == 0) {
          GameManager.making_popup.m_init.making_sm.MakingImteList();
          GameManager.gm.LoadingClose();
        }
        else if (senderTypeCnt == 1) {
          GameManager.making_popup.m_init.making_sm.MakingImteList();
          GameManager.gm.making_InDt.MakingSuccessIn2();
        }
        else if (senderTypeCnt == 2) {
          GameManager.making_popup.m_init.making_sm.MakingImteList();
          GameManager.gm.LoadingClose();
        }
      }
      RecvCnt(MethodBase.GetCurrentMethod().Name);
    }
    else {
      //Result ERROR
      RecvCnt(MethodBase.GetCurrentMethod().Name);
      // On any non-1 result, the insert is re-sent as an update with the saved index and value.
      // senderTypeCnt is left as it was, so AuroraUpdateRecv takes the same branch choice.
      AuroraUpdateSender(auraSender_idx, auraSender_value);
    }
  }

  /// <summary>
  /// Sends an aura update and raises InsertCount; RecvCnt is called in the reply whether or not it
  /// succeeds.
  /// </summary>
  public void AuroraUpdateSender(int aidx, string avalue) {
    NetworkBase myNB = NetworkBase.create(AuroraUpdateRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "aurora");
    myJson.Add("CMD", "AuroraUpdate");
    myJson.Add("a_idx", aidx);
    myJson.Add("a_value", avalue);

    InsertCount++;

    myNB.SendData(myJson);
  }
  private void AuroraUpdateRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      if (SceneManager.GetActiveScene().name == "Game") {
        // Types 0 and 2 clear the saved retry context (index -1, empty value). Type 1 leaves it in
        // place.
        if (senderTypeCnt == 0) {
          auraSender_idx = -1;
          auraSender_value = string.Empty;
          GameManager.gm.LoadingClose();
        }
        else if (senderTypeCnt == 1) {
          GameManager.making_popup.m_init.making_sm.MakingImteList();
          GameManager.gm.making_InDt.MakingSuccessIn2();
        }
        else if (senderTypeCnt == 2) {
          auraSender_idx = -1;
          auraSender_value = string.Empty;
          // Type 2 restarts the making list, refreshes items, completes the pending making step
          // and closes loading, in that order.
          GameManager.making_popup.m_init.MakingListStart();
          GameManager.making_popup.m_init.making_sm.MakingImteList();
          GameManager.gm.making_InDt.MakingPastComplete();
          GameManager.gm.LoadingClose();
        }
      }
      RecvCnt(MethodBase.GetCurrentMethod().Name);
    }
    else {
      //Result ERROR
      RecvCnt(MethodBase.GetCurrentMethod().Name);
    }
  }
  #endregion

  #region Item
  /// <summary>
  /// Sends a field item index and a long count. After success, the list is reloaded only while the
  /// Game scene is active.
  /// </summary>
  public void FieldItemInsertSender(int iIdx, long iNum) {
    NetworkBase myNB = NetworkBase.create(FieldItemInsertRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "item");
    myJson.Add("CMD", "ItemInsert");
    myJson.Add("i_idx", iIdx);
    myJson.Add("i_num", iNum);
    InsertCount++;
    myNB.SendData(myJson);
  }
  private void FieldItemInsertRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      if (SceneManager.GetActiveScene().name == "Game") {
        FieldItemListSender();
      }
      RecvCnt(MethodBase.GetCurrentMethod().Name);
    }
    else {
      //Result ERROR
    }
  }

  /// <summary>
  /// Same payload as the insert but under "ItemUpdate". Its reply reloads the list only in the
  /// Intro scene.
  /// </summary>
  public void FieldItemUpdateSender(int iIdx, long iNum) {
    NetworkBase myNB = NetworkBase.create(FieldItemUpdateRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "item");
    myJson.Add("CMD", "ItemUpdate");
    myJson.Add("i_idx", iIdx);
    myJson.Add("i_num", iNum);
    InsertCount++;
    myNB.SendData(myJson);
  }
  private void FieldItemUpdateRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      if (SceneManager.GetActiveScene().name == "Intro") {
        FieldItemListSender();
      }
      RecvCnt(MethodBase.GetCurrentMethod().Name);
    }
    else {
      //Result ERROR
    }
  }

  /// <summary>
  /// Only the item index is sent; a successful reply always reloads the field item list, whatever
  /// the scene.
  /// </summary>
  public void FieldItemDeleteSender(int iIdx) {
    NetworkBase myNB = NetworkBase.create(FieldItemDeleteRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "item");
    myJson.Add("CMD", "ItemDelete");
    myJson.Add("i_idx", iIdx);

    InsertCount++;
    myNB.SendData(myJson);
  }
  private void FieldItemDeleteRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      FieldItemListSender();
      RecvCnt(MethodBase.GetCurrentMethod().Name);
    }
    else {
      //Result ERROR
    }
  }
  #endregion

  #region Item Insert,Update,Delete
  /* DayDungeon Item */
  /* InserSender(int idx) // item add , request item cnt */
  public void DayItemInsert(int idx, string cnt) {
    // The index and count are kept so that a duplicate-index reply can resend the same item as an
    // update.
    daydg_inIdx = idx; //->Update 시 idx 매칭 실패 재귀적 처리 용
    daydg_inCnt = int.Parse(cnt);

    // The 25-slot flag array is created on the first insert only. An index of 25 or more would
    // throw when a duplicate reply marks it.
    if (quriArrFailCnt == null) {
      quriArrFailCnt = new bool[25];
    }

    NetworkBase myNB = NetworkBase.create(DayItemInsertRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "item");
    myJson.Add("CMDGSUB", "ingredient");
    myJson.Add("CMD", "ItemInsert");
    myJson.Add("i_idx", idx);
    myJson.Add("i_num", cnt);
    myNB.SendData(myJson);
  }
  private void DayItemInsertRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    switch (myResult) {
      case 1: {
          //Result OK
          break;
        }
      // Result 0 marks the index in quriArrFailCnt and resends the saved index and count as an
      // ingredient update. The saved fields are read for that call before being zeroed.
      case 0: { //Duplication I_IDX
          quriArrFailCnt[daydg_inIdx] = true;
          NetworkManager.Instance.DayItemUpdateSender(daydg_inIdx, daydg_inCnt.ToString());
          daydg_inIdx = 0;
          daydg_inCnt = 0;
          //Result ERROR, Duplication idx Update!
          break;
        }
      default: {
          //Result ERROR DB,null,any
          break;
        }
    }
  }

  /* UpdateSender(int idx) // item upDate , request item cnt */
  public void DayItemUpdateSender(int idx, string cnt) {
    // Sends an ingredient count update; the reply is logged, but no outcome changes local state.
    NetworkBase myNB = NetworkBase.create(DayItemUpdateRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "item");
    myJson.Add("CMDGSUB", "ingredient");
    myJson.Add("CMD", "ItemUpdate");
    myJson.Add("i_idx", idx);
    myJson.Add("i_num", cnt);
    myNB.SendData(myJson);
  }
  private void DayItemUpdateRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    switch (myResult) {
      case 1: {
          //Result OK
          break;
        }
      default: {
          //Result ERROR DB,null,any
          break;
        }
    }
  }
  /* DeleteSender(int idx) */
  public void DayItemDeleteSender(int idx) {
    // Asks the server to delete an ingredient item by index; no local state changes on either
    // reply.
    NetworkBase myNB = NetworkBase.create(DayItemDeleteRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "item");
    myJson.Add("CMDGSUB", "ingredient");
    myJson.Add("CMD", "ItemDelete");
    myJson.Add("i_idx", idx);
    myNB.SendData(myJson);
  }
  private void DayItemDeleteRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    switch (myResult) {
      case 1: {
          //Result OK
          break;
        }
      default: {
          //Result ERROR DB,null,any
          break;
        }
    }
  }
  /* ListSender(void) */
  public void DayItemListSender() {
    // Requests the ingredient item list and raises InsertCount; only a success reply calls
    // RecvCnt.
    NetworkBase myNB = NetworkBase.create(DayItemListRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "item");
    myJson.Add("CMDGSUB", "ingredient");
    myJson.Add("CMD", "ItemList");
    InsertCount++;
    myNB.SendData(myJson);
  }
  private void DayItemListRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    switch (myResult) {
      case 1: {
          //Result Ok
          if (SceneManager.GetActiveScene().name == "Intro") {
            /* Update */
            int r_length = obj["ItemList"].Array.Length;
            // In Intro, each server item is matched by i_idx against every DayDungeonItem entry,
            // and every match gets the server i_num string as its i_cnt. Entries with no match
            // keep their values.
            for (int i = 0; i < r_length; i++) {
              int rlIdx = int.Parse(obj["ItemList"].Array[i].Obj["i_idx"].Str);
              string rlNum = obj["ItemList"].Array[i].Obj["i_num"].Str;

              int getDayItemObj_Count = GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array.Length;
              for (int m = 0; m < getDayItemObj_Count; m++) {
                int checkidx = (int)GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[m].Obj["i_idx"].Number;
                if (checkidx == rlIdx) {
                  GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[m].Obj["i_cnt"] = rlNum;
                }
              }
            }
          }
          // The day-dungeon item data is saved on every success reply, including outside Intro,
          // where the loop above did not change anything.
          GPGServiceDataManager.DayDungeonItemClaSave();
          if (SceneManager.GetActiveScene().name == "Intro") {
            aFamilyListSender();
          }
          RecvCnt(MethodBase.GetCurrentMethod().Name);
          break;
        }
      default: {
          //Result ERROR
          break;
        }
    }
  }

  /// <summary>
  /// Requests the field item list and raises InsertCount. The reply merges counts into userData13
  /// and, in Intro, refreshes making counts and requests the aura list.
  /// </summary>
  public void FieldItemListSender() {
    NetworkBase myNB = NetworkBase.create(FieldItemListRecv, this);
    JSONObject myJson = new JSONObject();
    myJson.Add("CMDG", "item");
    myJson.Add("CMD", "ItemList");
    InsertCount++;
    myNB.SendData(myJson);
  }
  private void FieldItemListRecv(JSONObject obj) {
    RecvLog(MethodBase.GetCurrentMethod().Name, obj);
    int myResult = (int)obj["result"].Number;
    if (myResult == 1) {
      if (SceneManager.GetActiveScene().name == "Intro") {
        JSONArray jry = obj["ItemList"].Array;
        for (int i = 0; i < jry.Length; i++) {
          int RlidIdx = int.Parse(jry[i].Obj["i_idx"].Str);
          string RlidLv = jry[i].Obj["i_num"].Str;
          // Counts are compared as long, and only a larger server count replaces the local one.
          // Example: local 40 and server 100 store "100"; local 150 and server 100 leave 150.
          long local_relicLv = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", RlidIdx));
          if (local_relicLv < long.Parse(RlidLv)) {
            // 해당 평가치와 비교하여 기존 평가치가 더 작을 시 --;;,
            GameDatabase.GetInstance().DictionarySetData("userData13", RlidIdx, RlidLv);
          }
        }
      }
      // MakingCountRefresh runs after the merge so it sees the merged counts; the aura list
      // request then continues the Intro load chain.
      if (SceneManager.GetActiveScene().name == "Intro") {
        GameDatabase.GetInstance().MakingCountRefresh();
        AuroraListSender();
      }
      RecvCnt(MethodBase.GetCurrentMethod().Name);
    }
    else {
      //Result ERROR
    }
  }

  #endregion
}
