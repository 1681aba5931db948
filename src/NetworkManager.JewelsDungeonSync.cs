/*
 * Keeps the player's sword jewels, jewel shop, daily dungeons and item records in step with the
 * server, as part of the network manager. Each sender builds a JSON request with "CMDG"/"CMD" keys
 * and sends it through a NetworkBase object created with the matching receive method as its
 * callback. Each receiver checks "result" == 1, writes into GameDatabase or the static jewel
 * tables, and may start the next request, with the scene ("Intro" or "Game") choosing what comes
 * next. The item, illustration and consumable list senders raise InsertCount, and their replies
 * lower it through RecvCnt, which closes the Game scene's loading screen once it reaches zero.
 */
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine.SceneManagement;
using TReceiveJson = NetworkBase.TReceiveJson;

public partial class NetworkManager : MonoBehaviour {

    /// <summary>
    /// For each old jewel record, every sword state row is checked. The first NewJewelryDataBase
    /// sword entry with the row's ss_level is found. Then any of that row's slots 1 to 5 whose
    /// value equals the jewel's si_idx gets the jewel's s_idx and level written into the matching
    /// slot of that entry.
    /// </summary>
    void OldSwordSlotJewelryOn(JSONArray SwordState) //status에서 기존 있던 보석을 찍어냄 
    {
        for(int i = 0; i < temp_old_sword_jInfo.Length; i++)
        {
            // The jewel's si_idx is parsed once here and compared against the slot values of every
            // sword row below.
            int tSi_idx=int.Parse(temp_old_sword_jInfo[i].Obj["si_idx"].Str);
            for (int s = 0; s < SwordState.Length; s++)
            {
                JSONObject tObj = SwordState[s].Obj;
                // GameDatabase.sb is one shared StringBuilder, so it is emptied before each key is
                // built; otherwise Append would tack the new key onto the previous one.
                GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                string sLevel = GameDatabase.sb.Append("ss_level").ToString();
                int swLevel = int.Parse(tObj[sLevel].Str);

                JSONObject jObj = new JSONObject();

                int sIndex = 0;
                // The break keeps the first entry whose ss_level matches the row's level.
                for(int j=0;j< NewJewelryDataBase.nJewelryData_Sword.Length; j++)
                {
                    int nsLevel = int.Parse(NewJewelryDataBase.nJewelryData_Sword[j].Obj["ss_level"].Str);
                    if(nsLevel == swLevel)
                    {
                        sIndex = j;
                        jObj = NewJewelryDataBase.nJewelryData_Sword[j].Obj;
                        break;
                    }
                }

                for(int n=1;n<=5;n++)
                {
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string si_idxS = GameDatabase.sb.Append("ss_slot").Append(n).ToString();
                    int si_idxI = int.Parse(tObj[si_idxS].Str);

                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    // This builds the same "ss_slotN" key as si_idxS above. One is read from the
                    // server row and the other is written into the local entry.
                    string SslotN = GameDatabase.sb.Append("ss_slot").Append(n).ToString();
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string SslotN_level = GameDatabase.sb.Append("ss_level").Append(n).ToString();
                    // Example: if the jewel's si_idx is 7 and the row's ss_slot3 is "7", then
                    // ss_slot3 and ss_level3 of the matching entry are overwritten.
                    if(tSi_idx==si_idxI)
                    {
                        int sNum= int.Parse(temp_old_sword_jInfo[i].Obj["s_idx"].Str);
                        // The stored level is one above si_level, so an si_level of "2" is written
                        // as "3".
                        int sLv = int.Parse(temp_old_sword_jInfo[i].Obj["si_level"].Str) + 1;

                        NewJewelryDataBase.nJewelryData_Sword[sIndex].Obj[SslotN] = sNum.ToString(); //장착 번호
                        NewJewelryDataBase.nJewelryData_Sword[sIndex].Obj[SslotN_level] = sLv.ToString(); //장착 레벨
                    }
                 }

            }
        }

    }

    /// <summary>
    /// For each sword state row, every local entry with the same ss_level has its slot number and
    /// slot level set to "0" wherever the row's ss_slotN is 0. There is no break, so all matching
    /// entries are visited. Slots the row marks as occupied are left unchanged here.
    /// </summary>
    void OldSwordSlotOn(JSONArray SwordState) //status에서 기존 검에 있던 보석 정보를 넣어줌
    {
        for (int s = 0; s < SwordState.Length; s++)
        {
            JSONObject tObj = SwordState[s].Obj;

            int swLevel = int.Parse(tObj["ss_level"].Str);

            for(int i = 0; i < NewJewelryDataBase.nJewelryData_Sword.Length; i++)
            {
                int nsLevel= int.Parse(NewJewelryDataBase.nJewelryData_Sword[i].Obj["ss_level"].Str);
                if(swLevel == nsLevel)
                {
                    for (int n = 1; n <= 5; n++)
                    {
                        GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                        string sSlot = GameDatabase.sb.Append("ss_slot").Append(n).ToString();
                        GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                        string sSlot_level = GameDatabase.sb.Append("ss_level").Append(n).ToString();

                        GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                        // Same key as sSlot, rebuilt to read the server row's value.
                        string ss_slotS = GameDatabase.sb.Append("ss_slot").Append(n).ToString();

                        int ss_slotI = int.Parse(tObj[ss_slotS].Str);

                        if (ss_slotI == 0)
                        {
                            NewJewelryDataBase.nJewelryData_Sword[i].Obj[sSlot] = "0"; //장착 번호
                            NewJewelryDataBase.nJewelryData_Sword[i].Obj[sSlot_level] = "0"; //장착 레벨
                        }
                    }
                }
            }
        }
    }

    #region SWORD_JEWELRY_DATABASE_UPDATE

    /// <summary>
    /// Sends one sword level's five slot numbers and five slot levels, taken from every local entry
    /// whose ss_level equals sw_lv_idx. If no entry matches, the method returns before SendData,
    /// although the NetworkBase object has already been created. The reply goes to
    /// NewJewelrySwordUpdateRecv.
    /// </summary>
    public void NewJewelrySwordUpdateSender(int sw_lv_idx)
    {
        NetworkBase network = NetworkBase.create(new TReceiveJson(NewJewelrySwordUpdateRecv), this);
        JSONObject js = new JSONObject();
        bool isRreak = false;
        js.Add("CMDG", "nsword");
        js.Add("CMD", "SwordUpdate");

        // The level goes out as a string here, whereas the dungeon senders add numbers as doubles.
        js.Add("ss_level", sw_lv_idx.ToString());

        for (int i=0;i< NewJewelryDataBase.nJewelryData_Sword.Length; i++)
        {
            int nsLevel = int.Parse(NewJewelryDataBase.nJewelryData_Sword[i].Obj["ss_level"].Str);
            
            if(nsLevel== sw_lv_idx)
            {
                // Example: n = 2 adds "ss_slot2" and "ss_level2". Each value is parsed to int and
                // turned back into a string, so a non-numeric stored value throws FormatException
                // before anything is sent.
                for (int n = 1; n <= 5; n++)
                {
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string ss_slotS = GameDatabase.sb.Append("ss_slot").Append(n).ToString();
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string ss_slotS_level = GameDatabase.sb.Append("ss_level").Append(n).ToString();

                    int ss_slot = int.Parse(NewJewelryDataBase.nJewelryData_Sword[i].Obj[ss_slotS].Str);
                    int ss_slot_level = int.Parse(NewJewelryDataBase.nJewelryData_Sword[i].Obj[ss_slotS_level].Str);

                    js.Add(ss_slotS, ss_slot.ToString());
                    js.Add(ss_slotS_level, ss_slot_level.ToString());
                }

                isRreak = true;
            }
        }
        if (isRreak==false) return;

        network.SendData(js);
    }

    /// <summary>
    /// new_jrySwordInsert counts outstanding sword updates. The costume list is requested only once
    /// the count drops to zero or below. A failed result also lowers the count.
    /// </summary>
    public void NewJewelrySwordUpdateRecv(JSONObject obj)
    {
        new_jrySwordInsert--;

        if (new_jrySwordInsert <= 0)
        {
            // This is called each time the counter is at or below zero, so a reply that arrives
            // after it has already reached zero calls CostumeListSender again.
            CostumeListSender();
        }
    }
    #endregion

    #region JEWELRY_LIST

    /// <summary>
    /// Creates newJewelry on the first call, so callers never receive null, and hands back the same
    /// dictionary each time after that.
    /// </summary>
    public Dictionary<int, int[]> returnNewJewelry()
    {
        if (newJewelry == null)
            newJewelry = new Dictionary<int, int[]>();

        return newJewelry;
    }

    #endregion

    /// <summary>
    /// When there is no connection, this returns without sending, so JewelryListRecv and the
    /// OldJewelryListSender call it makes do not run.
    /// </summary>
    public void JewelryListSender() // 이전 보석 리스트
    {
        if (InternetReachability() == false) return;

        NetworkBase network = NetworkBase.create(new TReceiveJson(JewelryListRecv), this);

        JSONObject js = new JSONObject();
        js.Add("CMDG", "sword");
        js.Add("CMD", "ItemList");

        network.SendData(js);
    }

    void JewelryListRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;

        if (res == 1)
        {
            JSONArray jInfo = obj["SwordItemList"].Array;

            // An empty list leaves OldJewelryData as it was instead of replacing it with an empty
            // array.
            if (jInfo.Length > 0)
            {
                OldJewelryData = jInfo;
            }
        }
        else
        {
            
        }

        // The next request in the chain is sent whether or not the list had entries, and after a
        // failed list as after an empty one, so the loading chain is not left waiting.
        OldJewelryListSender();
    }

    #region JEWELRY_BUY_LIST


    /// <summary>
    /// The type is sent as a double, as JSON numbers are.
    /// </summary>
    public void JewelryBuyListSender(int type)
    {
        if (InternetReachability() == false) return;

        NetworkBase network = NetworkBase.create(new TReceiveJson(JewelryBuyListRecv), this);

        JSONObject js = new JSONObject();
        js.Add("CMDG", "sword");
        js.Add("CMD", "ItemChooseList");
        js.Add("type", (double)type);

        network.SendData(js);
    }

    /// <summary>
    /// On success, works out how long the offered list has left, clears the saved purchase flags
    /// when the list is fresh, and fills the five JewelryBuy slots. It then continues by scene. On
    /// failure, PSD_Fail is called.
    /// </summary>
    void JewelryBuyListRecv(JSONObject obj) //구매할 수 있는 보석 보여주기
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;

        if (res == 1)
        {
            // system_time arrives as a JSON number and is turned into a long through its string
            // form.
            long systemTime = long.Parse(obj["system_time"].Number.ToString());
            long jryCTime= long.Parse(obj["item_choose_list"].Obj["ic_change_time"].Str);

            mJryLimitTime = 1*60*60; // 3600초
            // The seconds left until the offered list changes, from the server's ic_change_time
            // minus its current time.
            m_JryRefreshTime = jryCTime-systemTime;

            // The flags are reset only when more than 3595 seconds remain. Example: with 3598
            // left, all five "jelewry_buy_slot" flags go to 0; with 3000 left, they are kept.
            if (m_JryRefreshTime > (mJryLimitTime - 5))
            {
                for (int i = 0; i < 5; i++)
                {
                    EncryptedPlayerPrefs.SetInt("jelewry_buy_slot" + i, 0); // 1이되있으면 구매한걸로 판단하는데 이제 없어짐
                }
            }

            for (int i = 0; i < 5; i++)
            {
                GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                string jelewry_setKey = GameDatabase.sb.Append("jewelryBuyList").Append(i).ToString();
                // A slot whose flag is 0 is filled from ic_idxN and ic_levelN, where N = i + 1;
                // for example, i = 0 reads ic_idx1 into key "jewelryBuyList0". A slot with a
                // nonzero flag gets -1 in all three fields.
                if (EncryptedPlayerPrefs.GetInt("jelewry_buy_slot" + i) == 0)
                {
                    GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jelewry_setKey].Obj["j_idx"] = (double)(int.Parse(obj["item_choose_list"].Obj["ic_idx" + (i + 1)].Str));
                    // The stored level is one below the server's, so an ic_level of "3" becomes
                    // 2.0.
                    GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jelewry_setKey].Obj["j_lv"] = (double)(int.Parse(obj["item_choose_list"].Obj["ic_level" + (i + 1)].Str) - 1);
                    GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jelewry_setKey].Obj["j_cnt"] = 1.0;
                }
                else
                {
                    GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jelewry_setKey].Obj["j_idx"] = -1.0f;
                    GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jelewry_setKey].Obj["j_lv"] = -1.0f;
                    GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jelewry_setKey].Obj["j_cnt"] = -1.0f;
                }
            }

            // In Intro, this updates the loading text and continues the load chain with
            // RelicListSender. In Game, it only refreshes the purchase panel, and only while the
            // jewelry tab is active.
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                Singleton<GPGSMng>.GetInstance.IntroLoadDataText(GameDatabase.GetInstance().IntroTextLoad((int)GPGSMng.ManufactureService.SWORD));
                RelicListSender();
            }
            else if (SceneManager.GetActiveScene().name == "Game")
            {
                if (GameManager.JryTap.activeSelf == true)
                {
                    GameManager.jryPurchaseInit.Refresh();
                } 
            }

        }
        else
        {
            GameDatabase.GetInstance().gInfoValue.PSD_Fail();
        }
    }
    #endregion

    public int first_svNowDay { get { return m_first_svNowDay; } set { m_first_svNowDay = value; } }

    // 2017.02.20 보상맵 갱신 리스트 불러오기
    public void DayDungeonInfo()
    {
        // The array is created before the connection check, so dg_enter_day exists even when the
        // request is skipped. Its five slots are indexed by dg_idx - 1.
        if (dg_enter_day == null)
            dg_enter_day = new string[5];

        if (InternetReachability() == false) return;
        NetworkBase network = NetworkBase.create(new TReceiveJson(DayDungeonInfoRecv), this);

        JSONObject js = new JSONObject();
        js.Add("CMDG", "dungeon");
        js.Add("CMD", "DungeonList");

        network.SendData(js);
    }

    void DayDungeonInfoRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;

        if (res == 1)
        {
            // Exactly five DungeonList entries are read. Example: dg_idx "3" gives idx 2 and key
            // "day2", and a dg_enter_level of "4" stores clear_level 3.0.
            for(int i = 0; i < 5; i++)
            {
                int idx = int.Parse(obj["DungeonList"].Array[i].Obj["dg_idx"].Str) - 1;
                dg_enter_day[idx] = obj["DungeonList"].Array[i].Obj["dg_enter_day"].Str;
                int dg_newEnter = int.Parse(obj["DungeonList"].Array[i].Obj["dg_enter_level"].Str);
                GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                string day = GameDatabase.sb.Append("day").Append(idx).ToString();

                GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent[day].Obj["clear_level"] = (double)(dg_newEnter - 1);
            }

            // In Game, member data is requested before the save; in Intro, after the save and the
            // loading-text update. DayDungeonCurrentClaSave runs in every scene on success.
            if (SceneManager.GetActiveScene().name == "Game")
            {
                GetMemberData();

            }
            GPGServiceDataManager.DayDungeonCurrentClaSave();  
            // UpdateMemberInfo, GetMemberInfo에서 용도때문에 다른 함수, 서버도 다른 함수임
            if(SceneManager.GetActiveScene().name == "Intro")
            {
                Singleton<GPGSMng>.GetInstance.IntroLoadDataText(GameDatabase.GetInstance().IntroTextLoad((int)GPGSMng.ManufactureService.DUNGEON));
                GetMemberData();
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Sends the dungeon index and the enter level as doubles. A successful reply triggers
    /// DayDungeonInfo, so local dungeon state is reloaded from the server rather than changed here.
    /// </summary>
    public void DayDungeonUpdateSender(int idx,int cLv, long nextTime=60*60*3)
    {
        if (InternetReachability() == false) return;

        NetworkBase network = NetworkBase.create(new TReceiveJson(DayDungeonUpdateRecv), this);

        JSONObject js = new JSONObject();
        js.Add("CMDG", "dungeon");
        js.Add("CMD", "DungeonUpdate");
        js.Add("dg_idx", (double)idx);
        js.Add("dg_enter_level", (double)cLv);

        network.SendData(js);
    }

    void DayDungeonUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;

        if (res == 1)
        {
            DayDungeonInfo(); // 업데이터 결과를 받은 후 다시 불러오자
        }
        else
        {

        }
    }

    // 2017.02.21 보상맵 입장

    public void DayDungeonIn(int idx)
    {
        if (InternetReachability() == false) return;

        NetworkBase network = NetworkBase.create(new TReceiveJson(DayDungeonInRecv), this);

        JSONObject js = new JSONObject();
        js.Add("CMDG", "dungeon");
        js.Add("CMD", "DungeonEnter");
        js.Add("dg_idx", (double)idx);

        network.SendData(js);
    }

    void DayDungeonInRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;

        // On success, member data is refreshed and the dungeon starts in "free" mode. On any
        // failure the loading screen is closed. Only -501 and -502 also report the error and
        // reload the five dungeons.
        if (res == 1)
        {
            Instance.GetMemberData();
            GameManager.gm.DayDungeonStart("free");
        }
        else
        {
            switch (res)
            {
                case -502:  // 오늘 들어간 덤전이 아니에요
                    GameManager.gm.DayDungeonInError(res);
                    DayDungeonInfo(); // 5개 다시 갱신
                    break;
                case -501:
                    GameManager.gm.DayDungeonInError(res);
                    DayDungeonInfo(); // 5개 다시 갱신
                    break;
            }
            GameManager.gm.LoadingClose();
        }
    }

    #region FIELD_ITEM
    /// <summary>
    /// InsertCount is raised before sending, so the RecvCnt call in the reply balances it.
    /// </summary>
    public void FieldItemListSenderInsertUpdateDelete()
    {
        NetworkBase network = NetworkBase.create(new TReceiveJson(FieldItemListSenderInsertUpdateDeleteRecv), this);
        JSONObject js = new JSONObject();
        js.Add("CMDG", "item");
        js.Add("CMD", "ItemList");

        InsertCount++;

        network.SendData(js);
    }
    void FieldItemListSenderInsertUpdateDeleteRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        // Both key lists are emptied at the start of each reply, so keys from an earlier reply do
        // not carry over.
        ItemInsertKey.Clear();
        ItemUpdateKey.Clear();

        int res = (int)obj["result"].Number;

        if (res == 1)
        {
            JSONArray jInfo = obj["ItemList"].Array;
            if (jInfo.Length == 0)
            {//제이 슨 배열 0개이면 모든 값 인서트 시키고 빠져나옴
                // There are 24 field item slots in userData13, indexes 0 to 23. With nothing on
                // the server, each slot with a positive count is inserted.
                for (int i = 0; i < 24; i++)
                {
                    long _num = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", i));
                    if(_num>0)
                        FieldItemInsertSender(i, _num);
                }
                RecvCnt(MethodBase.GetCurrentMethod().Name);
            }
            else
            {
                //jInfo.Length 전까지 Insert_Key에 add함 (DB에 저장된 i_idx값)
                for (int i = 0; i < jInfo.Length; i++)
                {
                    int i_idx = int.Parse(jInfo[i].Obj["i_idx"].Str);
                    ItemInsertKey.Add(i_idx);
                }
                //DB에 저장된 값 중에 24개 중에 들어온 값과 갯수를 판단해서 Insert or Update or Delete 수행
                for (int i = 0; i < 24; i++)
                {
                    long _num = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", i));
                    if (_num > 0)//갯수가 양수이면
                    {
                        if (ItemInsertKey.Contains(i))//업데이트
                        {
                            FieldItemUpdateSender(i, _num);
                        }
                        else//새로 인서트
                        {
                            FieldItemInsertSender(i, _num);
                        }
                    }
                    else
                    {
                        if (ItemInsertKey.Contains(i))
                        {
                            FieldItemDeleteSender(i);
                        }
                    }
                }
                // RecvCnt is also called for a failed reply, so InsertCount is lowered either way.
                RecvCnt(MethodBase.GetCurrentMethod().Name);
            }
        }
        else
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
    }
    #endregion
    
    #region ILLUSTATOR_ITEM
    /// <summary>
    /// The illustration sync raises InsertCount like the field item list. Each of the 152 indexes
    /// combines a count (userData5), a max (userData6), a collection value (userData15) and a
    /// rating read from "illust_rating" at offset i + 1.
    /// </summary>
    public void IllustListSenderInsertUpdateDelete()
    {
        NetworkBase network = NetworkBase.create(new TReceiveJson(IllustListSenderInsertUpdateDeleteRecv), this);
        JSONObject js = new JSONObject();
        js.Add("CMDG", "illustrator");
        js.Add("CMD", "IlluList");

        InsertCount++;

        network.SendData(js);
    }
    void IllustListSenderInsertUpdateDeleteRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        illustListtKey.Clear();

        int res = (int)obj["result"].Number;

        if (res == 1)
        {
            JSONArray jInfo = obj["IllustratorList"].Array;
            if (jInfo.Length == 0)
            {//제이 슨 배열 0개이면 모든 값 인서트 시키고 빠져나옴
                for (int i = 0; i < 152; i++)
                {
                    int _num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", i));
                    int _max = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData6", i));
                    int _coll = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData15", i));
                    int _pract = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[i + 1]);
                    // The sell value is rating × count; for example, a rating of 20 with a count
                    // of 3 gives 60.
                    int _sellr = _pract * _num;
                    if (_num > 0)
                    {
                        IllustratorInsertSender(i, _num, _sellr, _max, _coll);
                    }
                }
                RecvCnt(MethodBase.GetCurrentMethod().Name);
            }
            else
            {
                //jInfo.Length 전까지 illustlistKey에 i_idx:i_num 식으로 add함 (DB에 저장된 i_idx값)
                for (int i = 0; i < jInfo.Length; i++)
                {
                    int i_idx = int.Parse(jInfo[i].Obj["i_idx"].Str);
                    int i_num = int.Parse(jInfo[i].Obj["i_num"].Str);
                    // Dictionary.Add throws ArgumentException if the server list repeats an i_idx.
                    illustListtKey.Add(i_idx, i_num);
                }
                for (int i = 0; i < 152; i++)
                {
                    int _num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", i));
                    int _max = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData6", i));
                    int _coll = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData15", i));
                    int _pract = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[i + 1]);
                    int _sellr = _pract * _num;
                    if (_num > 0)//갯수가 양수이면
                    {
                        if (illustListtKey.ContainsKey(i) == true)//업데이트
                        {
                            // Only the count is compared, so a change in max, collection or sell
                            // value alone sends nothing while the count is the same.
                            if (illustListtKey[i] != _num)//두 값이 같으면 수행 안함
                            {
                                IllustratorUpdateSender(i, _num, _sellr, _max, _coll);
                            }
                        }
                        else//새로 인서트
                        {
                            IllustratorInsertSender(i, _num, _sellr, _max, _coll);
                        }
                    }
                    else
                    {
                        if (illustListtKey.ContainsKey(i) == true)
                        {
                            IllustratorDeleteSender(i);
                        }
                    }
                }
                RecvCnt(MethodBase.GetCurrentMethod().Name);
            }
        }
        else
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
    }
    #endregion

    /// <summary>
    /// Sends four aurora updates, one per userData12 index 0 to 3, each with its stored string.
    /// InsertCount is not touched here.
    /// </summary>
    public void AuroraAllDataSave() // 오로라 데이터
    {
        for (int i = 0; i < 4; i++)
        {
            string strCheck = GameDatabase.GetInstance().DictionaryGetData("userData12", i);
            Instance.AuroraUpdateSender(i, strCheck);
        }
    }

    #region CONSUME_ITEM
    /// <summary>
    /// Uses the same "ItemList" command as the field items, but adds CMDGSUB "use" to ask for
    /// consumables. This covers four slots stored in userData21.
    /// </summary>
    public void ConsumeItemListSenderInserUpdateDelete()
    {
        NetworkBase network = NetworkBase.create(new TReceiveJson(ConsumeItemListInserUpdateDeleteRecv), this);
        JSONObject js = new JSONObject();
        js.Add("CMDG", "item");
        js.Add("CMD", "ItemList");
        js.Add("CMDGSUB", "use");

        InsertCount++;

        network.SendData(js);
    }
    void ConsumeItemListInserUpdateDeleteRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        ConsumeListKey.Clear();

        int res = (int)obj["result"].Number;

        if (res == 1)
        {
            JSONArray jInfo = obj["ItemList"].Array;
            if (jInfo.Length == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    int _num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", i));
                    if(_num>0)
                    ConsumeItemInsertSender(i, _num);
                }
                RecvCnt(MethodBase.GetCurrentMethod().Name);
            }
            else
            {
                for (int i = 0; i < jInfo.Length; i++)
                {
                    int i_idx = int.Parse(jInfo[i].Obj["i_idx"].Str);
                    int i_num = int.Parse(jInfo[i].Obj["i_num"].Str);
                    ConsumeListKey.Add(i_idx, i_num);
                }
                for (int i = 0; i < 4; i++)
                {
                    int _num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", i));
                    if (_num > 0)
                    {
                        // As with illustrations, an index already on the server is updated only
                        // when its server count differs from the local count.
                        if (ConsumeListKey.ContainsKey(i) == true)//업데이트
                        {
                            if (ConsumeListKey[i] != _num)//두 값이 같으면 수행 안함
                            {
                                ConsumeItemUpdateSender(i, _num);
                            }
                        }
                        else//새로 인서트
                        {
                            ConsumeItemInsertSender(i, _num);
                        }
                    }
                    else
                    {
                        if (ConsumeListKey.ContainsKey(i) == true)
                        {
                            ConsumeItemDeleteSender(i);
                        }
                    }
                }
                RecvCnt(MethodBase.GetCurrentMethod().Name);
            }
        }
        else
        {
        }
    }
    #endregion

    /// <summary>
    /// Lowers the outstanding-list count. At zero or below in Game, GameSceneLoadClose is called
    /// through Invoke after 0.1 s; in Intro nothing is done. The count is then reset to 0. Example:
    /// three list requests raise it to 3, and the third reply brings it to 0 and closes the loading
    /// screen.
    /// </summary>
    public void RecvCnt(string recvName)
    {
        InsertCount--;
        if (InsertCount <= 0)
        {
            if (SceneManager.GetActiveScene().name == "Intro")
            {
            }
            else if (SceneManager.GetActiveScene().name == "Game")
            {
                Invoke("GameSceneLoadClose", 0.1f);
            }
            InsertCount = 0;
        }
    }

    public void RecvLog(string objName, JSONObject obj)
    {
    }
    
}
