/*
 * Synchronizes the player's saved game data with the game server. Each request is a JSON object
 * tagged with a CMDG group and a CMD name, sent through NetworkBase.create with a callback that
 * receives the server's reply. Local state lives in GameDatabase's string tables (userData0,
 * userData4, userData16 and others), addressed by slot index. Senders read those tables, and
 * receivers merge server values back, mostly keeping whichever number is higher. Save batches such
 * as FirstUserInfoAllSender and UserAllDataSaveRecv fire many requests at once without waiting for
 * replies; most of those senders raise InsertCount, and their receivers call RecvCnt on success.
 * In the Intro scene, some list receivers start the next list request, so loading runs as a chain:
 * skills lead to day items, stats to consumables, and quests to today quests and then the boss
 * collection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System.Reflection;

public partial class NetworkManager : MonoBehaviour {

    /// <summary>
    /// Copies a fixed set of memberData string fields from the reply into the userData0 slots with
    /// matching names, then loads the touch counter from slot SAVE_DATA_NUMBER_25. That slot is not
    /// among the copied fields, so the counter is parsed from whatever the local table already
    /// holds. int.Parse throws if that text is not an integer. The reply is expected to carry
    /// memberData with every listed key as a string.
    /// </summary>
    void UserDataSetDic(JSONObject obj)
    {
        //도감
        string svData15 = obj["memberData"].Obj["data15"].Str;
        // Each server key goes to the slot of the same number name, one to one, so adding a field
        // means adding both the read and the slot write.
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_15, svData15);
        //도감 전체 세팅완료 체크
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_17, "1");


        string svData16 = obj["memberData"].Obj["data16"].Str;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_16, svData16);
        // Slot SAVE_DATA_NUMBER_18 gets the same fixed "1" after slot 16 that slot 17 gets after
        // slot 15; these two are flags set locally, not server data.
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_18, "1");


        string svData35 = obj["memberData"].Obj["data35"].Str;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_35, svData35);



        //유물신
        string svData3 = obj["memberData"].Obj["data3"].Str;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_3, svData3);
        //오라
        string svData4 = obj["memberData"].Obj["data4"].Str;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_4, svData4);

        //빠른시작
        string svData26 = obj["memberData"].Obj["data26"].Str;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_26, svData26);
        //클라우드 정보
        string svData44 = obj["memberData"].Obj["data44"].Str;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_44, svData44);
        //zem
        string svData1 = obj["memberData"].Obj["data1"].Str;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_1, svData1);
        //잠재조각
        string svData22 = obj["memberData"].Obj["data22"].Str;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_22, svData22);
        //클릭데미지업그레이드수치
        string svData28 = obj["memberData"].Obj["data28"].Str;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_28, svData28);


        //클릭 터치 카운트 불러오기
        GameDatabase.GetInstance().gInfoValue.myTouchCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_25));
    }

    //이벤트
    public void EventSender()
    {
        // Fire-and-forget request: no loading screen and no InsertCount change, so it takes no
        // part in the save or load counting.
        NetworkBase network = NetworkBase.create(EventRecv, this);
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "event");
        obj.Add("CMD", "EventAccess");
        network.SendData(obj);
    }
    void EventRecv(JSONObject obj)
    {
        string funcName = MethodBase.GetCurrentMethod().Name;
        RecvLog(funcName, obj);

        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            // Only a non-empty eventCheck array sends the Event_Login analytics event, and the
            // array's contents are never read. A failed result does nothing.
            int arrayLength = obj["eventCheck"].Array.Length;
            if (arrayLength != 0)
            {
                GameDatabase.GetInstance().AnalyticsCustomEvent("Event_Login");
            }
        }
        else
        {
            //fail
        }
    }

    //추천인 입력
    public void IntroducerSender(string chuchun)
    {
        // Without a connection it returns silently before the duplicate check, so the player gets
        // no result in that case.
        if (!InternetReachability()) { return; }

        //2번이상 입력했을경우 에러
        if (introducerBool)
        {
            // introducerBool is set only after a successful insert in the Game scene, so a second
            // entry in the same session is rejected locally with -85 and never reaches the server.
            GameManager.gm.RecommenderResult(-85);
            return;
        }
        // The loading screen opens before the send; IntroducerRecv does not call LoadingClose
        // itself and only reports the result through RecommenderResult.
        GameManager.gm.LoadingOpen("null");

        NetworkBase network = NetworkBase.create(IntroducerRecv, this);
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "member");
        obj.Add("CMD", "IntroducerInsert");
        obj.Add("m_introducer", chuchun);
        network.SendData(obj);
    }
    void IntroducerRecv(JSONObject obj)
    {
        string funcName = MethodBase.GetCurrentMethod().Name;
        RecvLog(funcName, obj);

        int return_value = (int)obj["result"].Number;
        // Results are reported only while the Game scene is active; in any other scene the reply
        // is dropped, and on success introducerBool also stays false.
        if (return_value == 1)
        {
            if(SceneManager.GetActiveScene().name == "Game")
            {
                GameManager.gm.RecommenderResult(1);
                introducerBool = true;
            }
        }
        else
        {
            if (SceneManager.GetActiveScene().name == "Game")
            {
                // Any non-1 code from the server is passed unchanged to RecommenderResult, the
                // same method that receives the local -85.
                GameManager.gm.RecommenderResult(return_value);
            }
        }
    }

    //////////////////////////////////////////////////////////
    
    public void FirstUserInfoAllSender()
    {
        //처음실행시에 팬서비스 코스튬 데이터를 동기화 하기 위해 퍼스트 유저인포 올 센더 (비동기)

        //유저 정보 업데이트
        UserInfoSender();
        //스킬업데이트
        SkillUpdateSender();
        //스탯업데이트
        StatUpdateSender();
        //맵획득정보업데이트
        MapInfoUpdateSender();
        //코스튬 업데이트
        int[] packCheck = new int[4];
        // The four requests above and every loop below go out immediately, one after another; none
        // waits for a previous reply. Slot 0 of each costume table, userData17 to userData20,
        // holds that set's pack flag, and item slots start at 1.
        packCheck[0] = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData17", 0));
        packCheck[1] = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData18", 0));
        packCheck[2] = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData19", 0));
        packCheck[3] = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData20", 0));
        // Sends each owned costume of the first set (slots 1 to 49, where owned means exactly 1)
        // as group 1. The third argument is 1 only when the pack flag is exactly 1, otherwise 0.
        // For example, slot 7 owned with pack flag 0 sends CostumeInsertSender(1, 7, 0).
        for (int i = 1; i <= 49; i++) //슈츠
        {
            int count = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData17", i));
            if (count == 1)
            {
                if (packCheck[0] == 1)
                {
                    CostumeInsertSender(1, i, 1);
                }
                else
                {
                    CostumeInsertSender(1, i, 0);
                }
            }
        }
        // Groups 2, 3 and 4 repeat the same rule over slots 1 to 30 of userData18, userData19 and
        // userData20, each with its own pack flag.
        for (int i = 1; i <= 30; i++) //데발
        {
            int count = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData18", i));
            if (count == 1)
            {
                if (packCheck[1] == 1)
                {
                    CostumeInsertSender(2, i, 1);
                }
                else
                {
                    CostumeInsertSender(2, i, 0);
                }
            }
        }
        for (int i = 1; i <= 30; i++) //파티
        {
            int count = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData19", i));
            if (count == 1)
            {
                if (packCheck[2] == 1)
                {
                    CostumeInsertSender(3, i, 1);
                }
                else
                {
                    CostumeInsertSender(3, i, 0);
                }
            }
        }
        for (int i = 1; i <= 30; i++) //핑거
        {
            int count = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData20", i));
            if (count == 1)
            {
                if (packCheck[3] == 1)
                {
                    CostumeInsertSender(4, i, 1);
                }
                else
                {
                    CostumeInsertSender(4, i, 0);
                }
            }
        }

        //일러스트 업데이트
        for (int i = 0; i < 152; i++)
        {
            // Illustration slots 0 to 151 come from userData5, userData6 and userData15, but the
            // illust_rating table is read at i + 1, one entry ahead of the slot.
            int count = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", i));
            // All four values are parsed for every slot, including those skipped below, so a
            // non-numeric entry throws regardless of count.
            int illustrator_rating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[i + 1]);
            int click = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData6", i));
            int battleCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData15", i));
            // Only illustrations with a positive count are sent, and the fourth argument is count
            // times rating; for example, count 3 with rating 20 sends 60.
            if (count > 0)
            {
                IllustratorInsertSender(i, count, count * illustrator_rating, click, battleCount);
            }
        }
        //퀘스트 업데이트 (현재 만렙 고려안하고 보냄)
        int qListCnt = GameDatabase.GetInstance().gInfoValue.QuestAllCnt;
        // The quest count comes from QuestAllCnt here, while QuestAllUpdate uses a fixed 21. Both
        // read the level from userData10 and the progress text from userData11 at the same index.
        for (int q = 0; q < qListCnt; q++)
        {
            string qValue = GameDatabase.GetInstance().DictionaryGetData("userData11", q);
            int qLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData10", q));
            if (qLevel >= int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("quest_MaxLv")[q]))
            {
                qLevel = qLevel;
            }
            // Every quest is inserted with reward 0, including those at or above the quest_MaxLv
            // limit, whose level is sent as stored.
            QuestInsertSender(q, qValue, 0, qLevel);
        }
        //유물신업데이트
        for (int i = 0; i < 40; i++)
        {
            // All 40 relic levels are inserted, including level 0, whereas the save path in
            // UserAllDataSaveRecv sends updates only for levels above 0.
            int _level = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i));
            RelicInsertSender(i, _level);
        }
        //가문의 영광 초기화
        for (int f = 0; f < 37; f++)
        {
            // Family entries 0 to 36 are always inserted as 0, whatever is stored locally.
            FamilyInsertSender(f, 0);
        }
        //소비템
        for (int i = 0; i < 4; i++)
        {
            // Consumable slots 0 to 3 here, and field item slots 0 to 24 below, go out only when
            // their count is positive; field counts are parsed as long.
            int count = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", i));
            if (count > 0)
            {
                ConsumeItemInsertSender(i, count);
            }
        }

        //우라
        for (int i = 0; i <= 24; i++)
        {
            long count = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", i));
            if (count > 0)
            {
                FieldItemInsertSender(i, count);
            }
        }

        // These two GameDatabase calls run after every other request here has been sent and before
        // the aurora values are read from userData12.
        GameDatabase.GetInstance().MakingCountRefresh();
        GameDatabase.GetInstance().OoraMakingValueDicIn();

        for (int i = 0; i < 4; i++)
        {
            //오라업그레이드
            string value = GameDatabase.GetInstance().DictionaryGetData("userData12", i);
            // Each of the four aurora slots is sent as its stored text with 0 as the third
            // argument, whatever that text holds.
            AuroraInsertSender(i, value, 0);
        }
    }

    /// <summary>
    /// Builds the SigninId request shared by OnApplicationForground, RecoveryDataSend and
    /// UserInfoAllSender; the three differ only in what their callbacks do after the sign-in reply.
    /// </summary>
    JSONObject GetMemberInfo_JSONOBJECT()
    {
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "member");
        obj.Add("CMD", "SigninId");

        obj.Add("m_id", UserId());// 유저 id
        obj.Add("m_push_os", "A");//os체크
        // The push key is sent only when the option_push preference is exactly 1. Any other value,
        // including an unset preference, which PlayerPrefs reads as 0, sends an empty string.
        int pushBool = PlayerPrefs.GetInt("option_push");//상단알림 체크bool
        if (pushBool == 1)
        {
            obj.Add("m_push_key", PlayerPrefs.GetString("registrationId"));//푸시등록키
        }
        else
        {
            obj.Add("m_push_key", string.Empty);//푸시등록키
        }

        // Only KR and JP map to their own lowercase codes; every other value, including an empty
        // one, is sent as en.
        string nowCountry = AppCountry();
        switch (nowCountry)
        {
            case "KR":
                obj.Add("m_country", "kr");
                break;
            case "JP":
                obj.Add("m_country", "jp");
                break;
            default:
                obj.Add("m_country", "en");
                break;
        }
        // m_device_id carries the literal text "null", not a JSON null.
        obj.Add("m_device_id", "null");

        return obj;
    }



    //앱 재실행
    public void OnApplicationForground()
    {
        // Sign-in runs first, and only its success reloads member data, the jewelry list and the
        // city list.
        NetworkBase network = NetworkBase.create(OnApplicationForgroundRecv, this);
        JSONObject obj = GetMemberInfo_JSONOBJECT();
        network.SendData(obj);
    }

    void OnApplicationForgroundRecv(JSONObject obj)
    {
        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            NetworkManager.Instance.GetMemberData();
            NetworkManager.Instance.JewelryBuyListSender(1);
            NetworkManager.Instance.CityListSender();
            // LoadingClose runs right after the three requests are sent, not after their replies
            // arrive; the failure branch runs nothing.
            GameManager.gm.LoadingClose();
        }
        else
        {
            //fail
        }
    }
    //복구
    public void RecoveryDataSend()
    {
        // Reuses the sign-in request; success calls Juvenescence, and failure only closes the
        // loading screen.
        NetworkBase network = NetworkBase.create(RecoveryDataRecv, this);
        JSONObject obj = GetMemberInfo_JSONOBJECT();
        network.SendData(obj);
        

    }

    void RecoveryDataRecv(JSONObject obj)
    {
        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            GameManager.gm.Juvenescence();
        }
        else
        {
            GameManager.gm.LoadingClose();
        }
        

    }
    //게임 종료시
    public void UserInfoAllSender()
    {
        // Sign-in comes first, and the full save in UserAllDataSaveRecv goes out only after that
        // reply returns 1.
        NetworkBase network = NetworkBase.create(UserAllDataSaveRecv, this);
        JSONObject obj = GetMemberInfo_JSONOBJECT();
        network.SendData(obj);
    }

    void UserAllDataSaveRecv(JSONObject obj)
    {
        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            // InsertCount is reset before the batch so that it counts only requests from this
            // save; each sender that raises it adds one as it sends.
            InsertCount = 0;
            UserInfoSender();
            ConsumeItemListSenderInserUpdateDelete();
            SkillUpdateSender();
            StatUpdateSender();
            // Relic updates are sent only for levels above 0, unlike the first-run path, which
            // inserts all 40.
            for (int i = 0; i < 40; i++)
            {
                int level = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i));
                if (level > 0)
                {
                    RelicUpdateSender(i, level);
                }
            }
            CostumeAllDataSender();
            FieldItemListSenderInsertUpdateDelete();
            IllustListSenderInsertUpdateDelete();
            MapInfoUpdateSender();
            QuestAllUpdate();
            AuroraAllDataSave();
        }
        else
        {
            //fail
        }
    }

    /// <summary>
    /// Updates quests 0 to 20 with reward 0, reading level and progress from userData10 and
    /// userData11; quest_MaxLv must have an entry for each of these indexes.
    /// </summary>
    public void QuestAllUpdate()
    {
        //퀘스트 저장 부분
        //현재 퀘스트 갯수 21개 이부분 수정시 서버 패킷, 관련 부분 처리 필요함
        for (int q = 0; q < 21; q++)
        {
            string qValue = GameDatabase.GetInstance().DictionaryGetData("userData11", q);
            int qLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData10", q));
            if (qLevel >= int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("quest_MaxLv")[q]))
            {
                qLevel = qLevel;
            }
            QuestUpdateSender(q, qValue, 0, qLevel);
        }
    }

    void GameSceneLoadClose()
    {
        GameManager.gm.LoadingClose();
    }
    //1-----------------------------------------
    public void UserInfoSender()
    {
        // Sends the profile counters and all 46 userData0 slots in a single ProfileChange request.
        NetworkBase network = NetworkBase.create(UserInfoRecv, this);
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "member");
        obj.Add("CMD", "ProfileChange");
        // jry_invenLv is raised to at least 2 and written back to the field, so the raised value
        // also stays locally; for example, 1 becomes 2, and 5 stays 5.
        if (jry_invenLv <= 2)
        {
            jry_invenLv = 2;
        }
        obj.Add("mi_sword_item_slot", jry_invenLv.ToString());
        obj.Add("mi_roulette", DecoRouletteX.ToString());
        obj.Add("mi_meter", mi_meter.ToString());
        obj.Add("mi_cho_sword", mi_cho_sword.ToString());
        obj.Add("mi_dia_box", mi_dia_box.ToString());
        // The mi_box_num key carries the value of mi_jry_box.
        obj.Add("mi_box_num", mi_jry_box.ToString());
        obj.Add("mi_f_raffle1", mi_f_raffle1.ToString());
        obj.Add("mi_mat_box_c", mi_mat_box_c.ToString());
        obj.Add("mi_mat_box_b", mi_mat_box_b.ToString());
        obj.Add("mi_mat_box_a", mi_mat_box_a.ToString());
        obj.Add("mi_mat_box_s", mi_mat_box_s.ToString());
        obj.Add("mi_mat_box_ss", mi_mat_box_ss.ToString());
        obj.Add("mi_fmy_ticket_b", mi_fmy_ticket_b.ToString());
        obj.Add("mi_fmy_ticket_p", mi_fmy_ticket_p.ToString());
        obj.Add("mi_rejuvenation_check", mi_rejuvenation_check.ToString());


        // Every send also stores the current mi_meter as the myHighMeter preference, overwriting
        // any earlier value.
        PlayerPrefs.SetInt("myHighMeter", mi_meter);
        
        obj.Add("mi_sword_limit", GameDatabase.GetInstance().gInfoValue.mySwordReinforce);
        // Sends slots 0 to 45 as data0 to data45. The slot numbered SAVE_DATA_NUMBER_25 is
        // replaced by the live myTouchCount, which UserDataSetDic loads from that same slot, so
        // the touch counter round-trips through it.
        for (int i = 0; i < 46; i++)
        {

            switch (i)
            {
                case (int)GameEnum.data0.SAVE_DATA_NUMBER_25:
                    obj.Add("data" + i, GameDatabase.GetInstance().gInfoValue.myTouchCount.ToString());
                    break;
                default:
                    string joinData = GameDatabase.GetInstance().DictionaryGetData("userData0", i);
                    obj.Add("data" + i, joinData);
                    break;
            }
        }

        // The counter rises before the send, so InsertCount includes this request even if its
        // reply never arrives.
        InsertCount++;
        network.SendData(obj);
    }
    //1 result-----------------------------------------
    void UserInfoRecv(JSONObject obj)
    {
        string funcName = MethodBase.GetCurrentMethod().Name;
        RecvLog(funcName, obj);
        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            // RecvCnt runs only on result 1; a failed reply is logged but not counted.
            RecvCnt(funcName);
        }
        else
        {
            //fail
        }
    }
    //2-----------------------------------------
    public void SkillUpdateSender()
    {
        NetworkBase network = NetworkBase.create(SkillUpdateRecv, this);
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "member");
        obj.Add("CMD", "SkillUpdate");
        // Sends skill slots 0 to 12. Negative stored values go out as "0" but stay unchanged in
        // userData4, and int.Parse throws on any non-numeric slot.
        for (int i = 0; i < 13; i++)
        {
            string joinData = GameDatabase.GetInstance().DictionaryGetData("userData4", i);
            if (int.Parse(joinData) < 0)
            {
                joinData = "0";
            }

            obj.Add("data" + i, joinData);
        }
        InsertCount++;
        network.SendData(obj);
    }
    //2 result-----------------------------------------
    void SkillUpdateRecv(JSONObject obj)
    {
        string funcName = MethodBase.GetCurrentMethod().Name;
        RecvLog(funcName, obj);
        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            RecvCnt(funcName);
        }
        else
        {
            //fail
        }
    }
    //3-----------------------------------------
    public void SkillInfoListSender()
    {
        // Only asks for the server's skill values; the merge happens in SkillInfoRecv.
        NetworkBase network = NetworkBase.create(SkillInfoRecv, this);
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "member");
        obj.Add("CMD", "SkillInfo");
        InsertCount++;
        network.SendData(obj);
    }
    //3 result-----------------------------------------
    void SkillInfoRecv(JSONObject obj)
    {
        string funcName = MethodBase.GetCurrentMethod().Name;
        RecvLog(funcName, obj);
        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            for (int i = 0; i < 13; i++)
            {
                GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                string name = GameDatabase.sb.Append("data").Append(i).ToString();
                string serverData = obj["SkillInfo"].Obj[name].Str;
                int clientData = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", i));
                // Keeps the higher number per slot: client 3 against server 5 stores "5", while
                // client 7 against server 5 keeps 7. The server text is stored as it arrived.
                if (clientData < int.Parse(serverData))// 서버 저장값 이 높으면 게임디비에 대입
                {
                    GameDatabase.GetInstance().DictionarySetData("userData4", i, serverData);
                }
            }

            //인트로 씬 시에는 밑에 리스트를 돌림
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                // Only in Intro does the reply continue the loading chain with the day item list,
                // started before RecvCnt.
                DayItemListSender();
            }
            RecvCnt(funcName);
        }
        else
        {
            //fail
        }
    }
    //4-----------------------------------------
    public void StatUpdateSender()
    {
        NetworkBase network = NetworkBase.create(StatUpdateRecv, this);
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "member");
        obj.Add("CMD", "StatUpdate");
        // Sends stat slots 0 to 8 from userData16 as stored, with no clamping.
        for (int i = 0; i < 9; i++)
        {
            string joinData = GameDatabase.GetInstance().DictionaryGetData("userData16", i);
            obj.Add("data" + i, joinData);
        }
        InsertCount++;
        network.SendData(obj);
    }
    //4 result-----------------------------------------
    void StatUpdateRecv(JSONObject obj)
    {
        string funcName = MethodBase.GetCurrentMethod().Name;
        RecvLog(funcName, obj);
        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            RecvCnt(funcName);
        }
        else
        {
            //fail
        }
    }
    //5-----------------------------------------
    public void StatInfoListSender()
    {
        NetworkBase network = NetworkBase.create(StatInfoRecv, this);
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "member");
        obj.Add("CMD", "StatInfo");
        InsertCount++;
        network.SendData(obj);
    }
    //5 result-----------------------------------------
    void StatInfoRecv(JSONObject obj)
    {
        string funcName = MethodBase.GetCurrentMethod().Name;
        RecvLog(funcName, obj);
        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            for (int i = 0; i < 9; i++)
            {
                // Slots 4 and 5 are skipped entirely, neither merged nor reset. The stat values
                // are read from the reply's SkillInfo object.
                if (i != 4 && i != 5)
                {
                    // A present key is max-merged like the skills, with slot 7 raised from "0" to
                    // "1" first; for example, server "0" against client 0 stores "1".
                    if (obj["SkillInfo"].Obj["data" + i] != null)
                    {
                        string serverData = obj["SkillInfo"].Obj["data" + i].Str;
                        if (i == 7 && serverData == "0")
                        {
                            serverData = "1";
                        }
                        int clientData = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", i));
                        if (clientData < int.Parse(serverData))// 서버 저장값 이 높으면 게임디비에 대입
                        {
                            GameDatabase.GetInstance().DictionarySetData("userData16", i, serverData);
                        }
                    }
                    //db에 없으면 기본값으로 세팅
                    else if (obj["SkillInfo"].Obj["data" + i] == null)
                    {
                        // An absent key overwrites the local slot with a default, "0" or "1" for
                        // slot 7, even when the client value was higher; client 4 with no server
                        // key becomes "0".
                        string serverData = "0";
                        switch (i)
                        {
                            case 7:
                                serverData = "1";
                                break;
                        }
                        GameDatabase.GetInstance().DictionarySetData("userData16", i, serverData);
                    }
                }
            }

            //인트로 씬 시에는 밑에 리스트를 돌림
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                // In Intro the chain continues with the consumable item list.
                ConsumeItemListSender();
            }
            RecvCnt(funcName);
        }
        else
        {
            //fail
        }
    }
    //6-----------------------------------------
    //Boss
    public void BossDungeonReset()
    {
        // Sets six userData0 boss slots to fixed values, then pushes the whole profile, so the
        // reset reaches the server through the same ProfileChange request.
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_37, "3"); ;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_40, "0"); ;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_41, "0"); ;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_42, "654815"); ;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_43, "0"); ;
        GameDatabase.GetInstance().DictionarySetData("userData0", (int)GameEnum.data0.SAVE_DATA_NUMBER_45, "0"); ;
        UserInfoSender();
    }

    public void LevelInfoSender()
    {
        // LevelInfo is not counted in InsertCount, and its receiver hands the whole reply to
        // VideoBoxPercent.
        NetworkBase network = NetworkBase.create(LevelInfoRecv, this);
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "level");
        obj.Add("CMD", "LevelInfo");
        network.SendData(obj);
    }
    //6 result-----------------------------------------
    void LevelInfoRecv(JSONObject obj)
    {
        string funcName = MethodBase.GetCurrentMethod().Name;
        RecvLog(funcName, obj);
        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            GameDatabase.GetInstance().VideoBoxPercent(obj);
        }
        else
        {
            //fail
        }
    }
    //-----------------------------------------
    public void QuestInsertSender(int qIdx, string qVal, int isreward, int qLevel)
    {
        // The callback copies this call's arguments into the shared q_ fields just before calling
        // QuestInsertRecv, which receives only the JSON and needs those values to fall back to an
        // update.
        NetworkBase network = NetworkBase.create((JSONObject res) =>
        {
            q_qIdx = qIdx;
            q_qVal = qVal;
            q_isreward = isreward;
            q_qLevel = qLevel;
            QuestInsertRecv(res);
        }, this);
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "quest");
        obj.Add("CMD", "QuestInsert");
        obj.Add("q_idx", qIdx.ToString());
        // The insert sends every field as a string, whereas QuestUpdateSender adds the numbers
        // directly.
        obj.Add("q_value", qVal.ToString());
        obj.Add("q_reward", isreward.ToString());
        obj.Add("q_level", qLevel.ToString());
        InsertCount++;
        network.SendData(obj);
    }
    //-----------------------------------------
    public void QuestInsertRecv(JSONObject obj)
    {
        string funcName = MethodBase.GetCurrentMethod().Name;
        RecvLog(funcName, obj);
        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            RecvCnt(funcName);
        }
        else
        {
            // Only result 0 triggers the update fallback; any other failure code skips it and is
            // only counted off.
            if (return_value == 0)
            {
                // A result of 0 falls back to an update with the q_ fields, which the sender's
                // callback has just set to this request's values, and they
                // are cleared after the resend. RecvCnt runs on both branches, so the failed
                // insert is still counted off; the fallback update adds its own InsertCount and
                // RecvCnt pair.
                QuestUpdateSender(q_qIdx, q_qVal, q_isreward, q_qLevel);
                q_qIdx = default(int);
                q_qVal = "0";
                q_isreward = default(int);
                q_qLevel = default(int);
            }
            RecvCnt(funcName);
        }
    }
    //-----------------------------------------
    public void QuestUpdateSender(int qIdx, string qVal, int isReward, int qLevel)
    {
        // Called by QuestAllUpdate on each save, and as the fallback when an insert returns 0.
        NetworkBase network = NetworkBase.create(QuestUpdateRecv, this);
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "quest");
        obj.Add("CMD", "QuestUpdate");
        obj.Add("q_idx", qIdx);
        obj.Add("q_value", qVal);
        obj.Add("q_reward", isReward);
        obj.Add("q_level", qLevel);
        InsertCount++;
        network.SendData(obj);
    }
    //-----------------------------------------
    public void QuestUpdateRecv(JSONObject obj)
    {
        string funcName = MethodBase.GetCurrentMethod().Name;
        RecvLog(funcName, obj);
        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            RecvCnt(funcName);
        }
        else
        {
            //fail
        }
    }
    //-----------------------------------------
    public void QuestListSender()
    {
        NetworkBase network = NetworkBase.create(QuestListRecv, this);
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "quest");
        obj.Add("CMD", "QuestList");
        InsertCount++;
        network.SendData(obj);
    }
    //-----------------------------------------
    public void QuestListRecv(JSONObject obj)
    {
        string funcName = MethodBase.GetCurrentMethod().Name;
        RecvLog(funcName, obj);
        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            // Each server entry carries its own q_idx, so entries may come in any order, and only
            // listed quests are touched.
            JSONArray jsonarray = obj["QuestList"].Array;
            for (int i = 0; i < jsonarray.Length; i++)
            {
                int serverIdx = int.Parse(jsonarray[i].Obj["q_idx"].Str);
                string serverLevel = jsonarray[i].Obj["q_level"].Str;
                string serverValue = jsonarray[i].Obj["q_value"].Str;
                //만렙보다 높게 세팅후 넣을시 만렙으로 수정
                int maxLevel = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("quest_MaxLv")[serverIdx]);
                // Server levels at or above the quest_MaxLv entry are capped, and their progress
                // is forced to "0"; for example, max 10 with server level 12 and value 40 becomes
                // level "10" and value "0".
                if (int.Parse(serverLevel) >= maxLevel)
                {
                    serverLevel = maxLevel.ToString();
                    serverValue = "0";
                }

                int clientLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData10", serverIdx));
                int clientValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData11", serverIdx));

                // Level and progress are max-merged separately, so a capped server value of "0"
                // never lowers client progress. With the capped entry above, client level 8 and
                // value 5 become level 10 with value 5.
                if (clientLevel < int.Parse(serverLevel))// 서버 저장값 이 높으면 게임디비에 대입
                {
                    GameDatabase.GetInstance().DictionarySetData("userData10", serverIdx, serverLevel);
                }
                if (clientValue < int.Parse(serverValue))
                {
                    GameDatabase.GetInstance().DictionarySetData("userData11", serverIdx, serverValue);
                }
            }

            //인트로 씬 시에는 밑에 리스트를 돌림
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                // In Intro the chain continues with today's quests.
                ToDayQuestListSender();
            }
            RecvCnt(funcName);
        }
        else
        {
            //fail
        }
    }
    //투데이퀘스트 리스트
    public void ToDayQuestListSender()
    {
        // Same QuestList command as QuestListSender, told apart by CMDGSUB today.
        NetworkBase network = NetworkBase.create(ToDayQuestListRecv, this);
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "quest");
        obj.Add("CMDGSUB", "today");
        obj.Add("CMD", "QuestList");
        InsertCount++;
        network.SendData(obj);
    }
    //-----------------------------------------
    void ToDayQuestListRecv(JSONObject obj)
    {
        string funcName = MethodBase.GetCurrentMethod().Name;
        RecvLog(funcName, obj);
        int return_value = (int)obj["result"].Number;
        // In Intro the reply sets today's quest data, starts the boss collection list and then
        // calls RecvCnt. In the Game scene, or on a failed result, nothing is done and nothing is
        // counted.
        if (return_value == 1)
        {
            //인트로 씬 시에는 밑에 리스트를 돌림
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                JSONArray jsonarray = obj["QuestList"].Array;
                //투데이 퀘스트 데이터 세팅
                ToDayQuestClass.SetQuestData(jsonarray, "set");
                //다음단계로 BossCollectionListSender
                BossCollectionListSender();
                RecvCnt(funcName);
            }
            else if (SceneManager.GetActiveScene().name == "Game")
            {
            }
        }
        else
        {
            //fail
        }
    }
    //투데이퀘스트 인서트 (다이아보상용)
    public void ToDayQuestInsert(int qIdx, int qValue, int qReward, int qLevel)
    {
        // The reply goes to ToDayQuestListRecv, so what follows this insert depends on the active
        // scene; this request does not raise InsertCount.
        NetworkBase network = NetworkBase.create(ToDayQuestListRecv, this);
        JSONObject obj = new JSONObject();
        obj.Add("CMDG", "quest");
        obj.Add("CMDGSUB", "today");
        obj.Add("CMD", "QuestInsert");
        obj.Add("q_idx", qIdx.ToString());
        obj.Add("q_value", qValue.ToString());
        obj.Add("q_reward", qReward.ToString());
        obj.Add("q_level", qLevel.ToString());
        network.SendData(obj);
    }
    //-----------------------------------------
    void ToDayQuestInsertRecv(JSONObject obj)
    {
        string funcName = MethodBase.GetCurrentMethod().Name;
        RecvLog(funcName, obj);
        int return_value = (int)obj["result"].Number;
        if (return_value == 1)
        {
            //맞음
        }
        else
        {
            //틀림


        }
    }

}
