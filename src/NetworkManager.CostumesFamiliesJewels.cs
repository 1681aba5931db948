/*
 * Builds JSON requests for costume, family, coupon and jewelry commands, routed by the "CMDG"
 * group and "CMD" name keys, and sends each through a NetworkBase created with its matching
 * receive handler, which treats a "result" of 1 as success. Several handlers start the next
 * request, so during the Intro scene the jewelry item list leads to sword state, then the costume
 * list and then JewelryBuyListSender, while the family list leads to FieldItemListSender. Shared
 * fields carry state from a sender to its handler: cho_chng_cType and cho_chng_cIdx hold the
 * costume to select after a release, and jFirstSenderCnt and new_j_Insert count outstanding
 * jewelry replies. Responses are stored in static arrays on CostumeData, FamilyClass and
 * NewJewelryDataBase.
 */
using Boomlagoon.JSON;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class NetworkManager : MonoBehaviour
{
    /// <summary>
    /// Releases the ability of costume (cType, cIdx) and then selects costume (cType, chng_cIdx) in
    /// two steps: this method sends the first CostumeUpdate and stores the target, and
    /// ChoCostumeAbilityUseReleaseRecv sends the selection only after the server accepts the
    /// release.
    /// </summary>
    public void ChoCostumeAbilityUseRelease(int cType, int cIdx, int chng_cIdx)
    {
        // A cIdx of -1 means there is nothing to release, so the target is selected at once with
        // no release round trip. The fields set here are not reset on this path.
        if(cIdx == -1)
        {
            // 코스튬 고유능력을 해제한다.
            cho_chng_cType = cType;
            cho_chng_cIdx = chng_cIdx;

            ChoCostumeAbilitySelectUpdateSender(cho_chng_cType, cho_chng_cIdx);
            return;
        }

        NetworkBase network = NetworkBase.create(ChoCostumeAbilityUseReleaseRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "costume");
        jsonObject.Add("CMD", "CostumeUpdate");

        // Uses the locally held record for the costume. If there is none, the method returns
        // before storing the target, so the handler never runs and nothing is selected.
        JSONObject c_info = CostumeData.ChoData(cType, cIdx);
        if(c_info == null)
        {
            return;
        }

        // The stored values are strings. The numeric ones are parsed and sent as ints, and
        // int.Parse throws a FormatException on an empty or non-numeric value. The option fields
        // and c_num are sent as strings unchanged.
        jsonObject.Add("c_type", (int.Parse(c_info["c_type"].Str)));
        jsonObject.Add("c_idx", (int.Parse(c_info["c_idx"].Str)));
        jsonObject.Add("c_use", (int.Parse(c_info["c_use"].Str)));
        jsonObject.Add("c_use_ability", int.Parse(c_info["c_use_ability"].Str));
        jsonObject.Add("c_tolerance", (int.Parse(c_info["c_tolerance"].Str)));
        jsonObject.Add("c_op1", c_info["c_op1"].Str);
        jsonObject.Add("c_op2", c_info["c_op2"].Str);
        jsonObject.Add("c_op3", c_info["c_op3"].Str);
        jsonObject.Add("c_op4", c_info["c_op4"].Str);
        jsonObject.Add("c_op5", c_info["c_op5"].Str);
        jsonObject.Add("c_num", c_info["c_num"].Str);

        // The target is stored only after the lookup succeeds, just before sending, because the
        // receive handler reads these fields to know which costume to select next.
        cho_chng_cType = cType;
        cho_chng_cIdx = chng_cIdx;

        network.SendData(jsonObject);
    }

    private void ChoCostumeAbilityUseReleaseRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        // On success the stored target is selected and the fields are reset to 0. On failure they
        // keep their values and nothing further is sent.
        int res = (int)obj["result"].Number;
        if (res == 1)
        {
            ChoCostumeAbilitySelectUpdateSender(cho_chng_cType, cho_chng_cIdx);

            cho_chng_cType = 0;
            cho_chng_cIdx = 0;
        }
        else
        {

        }
    }

    /// <summary>
    /// Sends the locally held record of (cType, cIdx) as a CostumeUpdate, with the same payload
    /// layout as the release request. It sends nothing if that record is missing.
    /// </summary>
    public void ChoCostumeAbilitySelectUpdateSender(int cType, int cIdx)
    {
        NetworkBase network = NetworkBase.create(ChoCostumeAbilityUseSelectRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "costume");
        jsonObject.Add("CMD", "CostumeUpdate");

        JSONObject c_info = CostumeData.ChoData(cType, cIdx);
        if (c_info == null)
        {
            return;
        }

        jsonObject.Add("c_type", (int.Parse(c_info["c_type"].Str)));
        jsonObject.Add("c_idx", (int.Parse(c_info["c_idx"].Str)));
        jsonObject.Add("c_use", (int.Parse(c_info["c_use"].Str)));
        jsonObject.Add("c_use_ability", int.Parse(c_info["c_use_ability"].Str));
        jsonObject.Add("c_tolerance", (int.Parse(c_info["c_tolerance"].Str)));
        jsonObject.Add("c_op1", c_info["c_op1"].Str);
        jsonObject.Add("c_op2", c_info["c_op2"].Str);
        jsonObject.Add("c_op3", c_info["c_op3"].Str);
        jsonObject.Add("c_op4", c_info["c_op4"].Str);
        jsonObject.Add("c_op5", c_info["c_op5"].Str);
        jsonObject.Add("c_num", c_info["c_num"].Str);

        network.SendData(jsonObject);
    }

    private void ChoCostumeAbilityUseSelectRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;
        if(res == 1)
        {
            // After a successful selection, calls CostumeData.ChoCostumeAbility(false), redraws
            // the costume background and switches the costume tab to TapArrowAbility.
            CostumeData.ChoCostumeAbility(false);
            GameManager.gm.mCostumeTapInfo.ChoCostumeBg();
            GameManager.gm.mCostumeTapInfo.cbt.CostumeButtonTapChange(CostumeTag.TapArrowAbility);
        }
        else
        {

        }
    }

    /// <summary>
    /// Requests the player's full costume list. InsertCount is raised before sending, and the
    /// success handler calls RecvCnt only outside the Intro scene.
    /// </summary>
    public void CostumeListSender()
    {
        NetworkBase network = NetworkBase.create(CostumeListRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "costume");
        jsonObject.Add("CMD", "CostumeList");

        InsertCount += 1;

        network.SendData(jsonObject);
    }

    private void CostumeListRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;
        if (res == 1)
        {
            // The received array is assigned to CostumeData.JAry_Costume before the loop, so both
            // names refer to the same array object, and the option patching below edits the stored
            // list in place.
            JSONArray j_costume = obj["CostumeList"].Array;

            CostumeData.JAry_Costume = j_costume;

            // Holds one flag per costume type, indexed by c_type - 1, so c_type is expected to be
            // 1 to 4. Any other type throws IndexOutOfRangeException.
            bool[] costume_arr = new bool[4];

            for(int i=0; i < j_costume.Length; i++)
            {
                int c_type = int.Parse(j_costume[i].Obj["c_type"].Str);
                int c_idx = int.Parse(j_costume[i].Obj["c_idx"].Str);
                int c_use = int.Parse(j_costume[i].Obj["c_use"].Str);

                // The returned array is used with element 1 as the name of a local dictionary and
                // element 0 as its slot count (see the second loop below).
                object[] cInfo = GameDatabase.GetInstance().gInfoValue.GetCostumeTypeCount(c_type);

                // Every listed costume, whether in use or not, has slot c_idx of its type's
                // dictionary set to "1".
                GameDatabase.GetInstance().DictionarySetData((string)cInfo[1], c_idx, "1");

                if (c_use == 0)
                {
                }
                else if(c_use == 1)
                {
                    // The first in-use costume of a type is recorded by writing its index into
                    // slot 0. Each later in-use costume of the same type is passed to
                    // CostumeUpdateSender with 0. Example: type 2 entries with idx 3 and then idx
                    // 5, both with c_use 1, store "3" in slot 0 and send (2, 5, 0).
                    if(costume_arr[(c_type - 1)] == false)
                    {
                        GameDatabase.GetInstance().DictionarySetData((string)cInfo[1], 0, c_idx.ToString());

                        costume_arr[(c_type - 1)] = true;
                    }            
                    else
                    {
                        CostumeUpdateSender(c_type, c_idx, 0);
                    }
                }

                // Checks option keys c_op1 to c_op5 on each entry and replaces an empty or null
                // option in the stored array with "0,0".
                for(int j = 1; j <= 5; j++)
                {
                    // 리턴 NUL 값이 null 값이 나오는 유저가 있어 공통으로 등록하도록 넣어 준다.
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    // GameDatabase.sb is a shared StringBuilder, so it is cleared before each key
                    // is built. Otherwise the previous key's text would remain in front of the new
                    // one.
                    string op_name = GameDatabase.sb.Append("c_op").Append(j).ToString();

                    string cOp = j_costume[i].Obj[op_name].Str;
                    if(cOp == string.Empty || cOp == null)
                    {
                        CostumeData.JAry_Costume[i].Obj[op_name] = "0,0";
                    }
                }    
            }

            for (int i = 0; i < 4; i++)
            {
                object[] cInfo = GameDatabase.GetInstance().gInfoValue.GetCostumeTypeCount(i + 1);

                for (int j = 0; j < (int)cInfo[0]; j++)
                {
                    string checkString = GameDatabase.GetInstance().DictionaryGetData((string)cInfo[1], j);

                    if (checkString != "1")
                    {
                        checkString = GameDatabase.GetInstance().DictionaryGetData((string)cInfo[1], j);
                    }
                }
            }

            // In the Intro scene the loading chain continues with the jewelry buy list. In any
            // other scene this reply is reported through RecvCnt instead.
            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Intro")
            {
                JewelryBuyListSender(1);
            }
            else
            {
                RecvCnt(MethodBase.GetCurrentMethod().Name);
            }

        }
        else
        {

        }
    }

    //-------------------------------------------------------------------------------------------
    // 가족 (팔라독)
    //-------------------------------------------------------------------------------------------
    public void aFamilyInsertSender(int f_idx, int f_p_level)
    {
        // Inserts a family member with f_level fixed at "1", f_count at "1" and f_use at "0". Only
        // the f_idx and f_p_level arguments reach the payload.
        NetworkBase network = NetworkBase.create(aFamilyInsertRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "family");
        jsonObject.Add("CMD", "FamilyInsert");
        jsonObject.Add("f_idx", f_idx.ToString());
        jsonObject.Add("f_level", 1.ToString());

        // When f_p_level is larger than the value decoded from the first string, it is replaced by
        // the value decoded from the second before it is sent. Both are decoded with
        // DecodeShakeString and parsed as ints.
        if(f_p_level > int.Parse(GameDatabase.DecodeShakeString("==gM")))
        {
            f_p_level = int.Parse(GameDatabase.DecodeShakeString("==QM"));
        }

        jsonObject.Add("f_p_level", f_p_level.ToString());

        jsonObject.Add("f_count", 1.ToString());
        jsonObject.Add("f_use", 0.ToString());

        InsertCount += 1;

        network.SendData(jsonObject);
    }

    private void aFamilyInsertRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;
        if (res == 1)
        {
            // In the Game scene a successful insert is followed by a fresh family list request, so
            // that FamilyClass holds the new member.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game")
            {
                aFamilyListSender();
            }

            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }
    }

    public void aFamilyUpdateSender(int f_idx, int f_p_level, int f_count, int f_use)
    {
        // Updates a family member, sending the caller's f_count and f_use but always sending
        // f_level "1".
        NetworkBase network = NetworkBase.create(aFamilyUpdateRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "family");
        jsonObject.Add("CMD", "FamilyUpdate");
        jsonObject.Add("f_idx", f_idx.ToString());
        jsonObject.Add("f_level", 1.ToString());

        // Caps f_p_level: a value above the decoded limit is sent as that limit.
        if(f_p_level > int.Parse(GameDatabase.DecodeShakeString("=ATM")))
        {
            f_p_level = int.Parse(GameDatabase.DecodeShakeString("=ATM"));
        }

        jsonObject.Add("f_p_level", f_p_level.ToString());
        jsonObject.Add("f_count", f_count.ToString());
        jsonObject.Add("f_use", f_use.ToString());

        InsertCount += 1;

        network.SendData(jsonObject);
    }

    private void aFamilyUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;
        if (res == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }
    }

    /// <summary>
    /// Requests the family list. The reply is filtered in Intro, stored in FamilyClass and then
    /// rewritten with local money levels.
    /// </summary>
    public void aFamilyListSender()
    {
        NetworkBase network = NetworkBase.create(aFamilyListRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "family");
        jsonObject.Add("CMD", "FamilyList");

        InsertCount += 1;

        network.SendData(jsonObject);
    }

    private void aFamilyListRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;
        if (res == 1)
        {
            JSONArray j_familyLIst = obj["FamilyList"].Array;
            JSONArray j_legal_family = new JSONArray();

            // Only in the Intro scene, entries with f_p_level 0 get a FamilyDeleteSender request
            // and are left out of the stored list. Example: levels 3, 0 and 5 store two entries
            // and send one delete. In other scenes the server array is kept as it is.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Intro")
            {
                for (int i = 0; i < j_familyLIst.Length; i++)
                {
                    int f_p_level = int.Parse(j_familyLIst[i].Obj["f_p_level"].Str);

                    if (f_p_level == 0)
                    {
                        int f_idx = int.Parse(j_familyLIst[i].Obj["f_idx"].Str);

                        FamilyDeleteSender(f_idx);
                    }
                    else
                    {
                        j_legal_family.Add(j_familyLIst[i].Obj);
                    }
                }
            }
            else
            {
                j_legal_family = j_familyLIst;
            }

            FamilyClass.json_sv_data_family = j_legal_family;


            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game")
            {
                // In the Game scene the family illustration summons are refreshed right after the
                // list is stored and before the levels below are adjusted.
                GameManager.equipInit_family.IllustSummons();
            }

            // 돈이 최대 수치로 나오지 않아 해당 루틴을 따라 변경해 준다.
            int family_len = FamilyClass.json_sv_data_family.Length;

            // Edits go into the stored objects themselves. An f_p_level above 10 is written back
            // as "10", and f_level is replaced by the locally saved money level for that f_idx.
            if(family_len > 0)
            {
                for (int i = 0; i < family_len; i++)
                {
                    int f_idx = int.Parse(FamilyClass.json_sv_data_family[i].Obj["f_idx"].Str);
                    int f_p_level = int.Parse(FamilyClass.json_sv_data_family[i].Obj["f_p_level"].Str);

                    if (f_p_level > 10)
                    {
                        FamilyClass.json_sv_data_family[i].Obj["f_p_level"] = "10";
                    }

                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string key = GameDatabase.sb.Append("aFamily_money_lv").Append(f_idx).ToString();

                    // The key is "aFamily_money_lv" followed by f_idx. The saved value is clamped
                    // to 1 to 200, so 0 or a missing value gives 1, 250 gives 200, and 37 stays
                    // 37.
                    int money_lv = EncryptedPlayerPrefs.GetInt(key);

                    if (money_lv <= 0)
                    {
                        money_lv = 1;
                    }
                    else if(money_lv >= 200)
                    {
                        money_lv = 200;
                    }

                    FamilyClass.json_sv_data_family[i].Obj["f_level"] = money_lv.ToString();
                }
            }
            
            // In the Intro scene loading continues with the field item list. In every scene the
            // reply is also reported through RecvCnt.
            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Intro")
            {
                FieldItemListSender();
            }

            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }
    }

    //-------------------------------------------------------------------------------------------
    // 가족 (기본형)
    //-------------------------------------------------------------------------------------------
    public void FamilyInsertSender(int fidx, int flv)
    {
        // Inserts a family member with only f_idx and f_level. Unlike aFamilyInsertSender, it
        // sends no f_p_level, f_count or f_use.
        NetworkBase network = NetworkBase.create(FamilyInsertRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "family");
        jsonObject.Add("CMD", "FamilyInsert");
        jsonObject.Add("f_idx", fidx.ToString());
        jsonObject.Add("f_level", flv.ToString());

        InsertCount += 1;

        network.SendData(jsonObject);
    }

    private void FamilyInsertRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;
        if (res == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }
    }

    public void FamilyUpdateSender(int fidx, int flv)
    {
        // Updates a family member with only f_idx and f_level.
        NetworkBase network = NetworkBase.create(FamilyUpdateRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "family");
        jsonObject.Add("CMD", "FamilyUpdate");
        jsonObject.Add("f_idx", fidx.ToString());
        jsonObject.Add("f_level", flv.ToString());

        InsertCount += 1;

        network.SendData(jsonObject);
    }

    private void FamilyUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;
        if (res == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }
    }

    public void FamilyDeleteSender(int fidx)
    {
        // Removes the family member f_idx on the server. aFamilyListRecv calls this for entries
        // with f_p_level 0 during Intro.
        NetworkBase network = NetworkBase.create(FamilyDeleteRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "family");
        jsonObject.Add("CMD", "FamilyDelete");
        jsonObject.Add("f_idx", fidx.ToString());

        InsertCount += 1;

        network.SendData(jsonObject);
    }

    private void FamilyDeleteRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;
        if (res == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }
    }

    /// <summary>
    /// Requests the family list and stores it unfiltered. In the Intro scene it then continues with
    /// the field item list.
    /// </summary>
    public void FamilyListSender()
    {
        NetworkBase network = NetworkBase.create(FamilyListRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "family");
        jsonObject.Add("CMD", "FamilyList");

        InsertCount += 1;

        network.SendData(jsonObject);
    }

    private void FamilyListRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int res = (int)obj["result"].Number;
        if (res == 1)
        {
            FamilyClass.json_sv_data_family = obj["FamilyList"].Array;

            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Intro")
            {
                FieldItemListSender();
            }

            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////
    //           쿠폰 번호 보내기
    //////////////////////////////////////////////////////////////////////////////////////////////////
    public void CouponCheckSender(string cSerial)
    {
        // Without a network connection the method returns before the loading screen opens, so no
        // request or callback follows.
        if (!InternetReachability())
        {
            return;
        }

        // Opens the loading screen with the "null" argument before sending.
        GameManager.gm.LoadingOpen("null");

        NetworkBase network = NetworkBase.create(CouponCheckRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "coupon");
        jsonObject.Add("CMD", "CouponCheck");
        jsonObject.Add("cp_serial", cSerial);

        network.SendData(jsonObject);
    }

    private void CouponCheckRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        // Both results hand the whole response to GameManager.gm.CouponResultRecv, so that method
        // receives failures as well as successes.
        if (result == 1)
        {
            GameManager.gm.CouponResultRecv(obj);
        }
        else
        {
            // 건너 뛰기 인경우에 해당 로직으로 넘어오도록 진행.
            GameManager.gm.CouponResultRecv(obj);
        }
    }

    /// <summary>
    /// Sends the local jewelry entry at position s_idx as an ItemUpdate. s_idx is used both as the
    /// array index and as the server id, which match for entries built by JewelryJSonSetting
    /// (position i has s_idx i).
    /// </summary>
    private void NewJewelryFirstSender(int s_idx)
    {
        NetworkBase network = NetworkBase.create(NewJewelryFirstSenderRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "nsword");
        jsonObject.Add("CMD", "ItemUpdate");
        jsonObject.Add("s_idx", s_idx.ToString());

        // Sends the ten per-level values "s_level1" to "s_level10" as strings taken from the local
        // entry.
        for(int i=1; i <= 10; i++)
        {
            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);

            string s_level = GameDatabase.sb.Append("s_level").Append(i).ToString();
            jsonObject.Add(s_level, NewJewelryDataBase.nJewelryData[s_idx].Obj[s_level].Str);
        }

        network.SendData(jsonObject);
    }

    private void NewJewelryFirstSenderRecv(JSONObject obj)
    {
        // The counter drops on success and on failure alike, so one failed reply does not stall
        // loading. When the last outstanding reply arrives, the jewelry list is requested.
        int res = (int)obj["result"].Number;

        if(res == 1)
        {
            jFirstSenderCnt -= 1;

            if(jFirstSenderCnt <= 0)
            {
                JewelryListSender();
            }
        }
        else
        {
            jFirstSenderCnt -= 1;

            if (jFirstSenderCnt <= 0)
            {
                JewelryListSender();
            }
        }
    }

    /// <summary>
    /// Appends five default jewelry entries with s_idx 0 to 4, each with "s_level1" to "s_level10"
    /// set to "0". It appends without clearing, so callers run it only while nJewelryData is empty.
    /// </summary>
    private void JewelryJSonSetting()
    {
        for(int i=0; i <= 4; i++)
        {
            JSONObject jsonObject = new JSONObject();
            jsonObject.Add("s_idx", i.ToString());

            for (int j = 1; j <= 10; j++)
            {
                GameDatabase.sb.Remove(0, GameDatabase.sb.Length);

                string s_level = GameDatabase.sb.Append("s_level").Append(j).ToString();
                jsonObject.Add(s_level, "0");
            }

            NewJewelryDataBase.nJewelryData.Add(jsonObject);
        }
    }

    public void NewJewelryListSender()
    {
        // Without a network connection it returns at once, and the jewelry loading chain does not
        // start.
        if (!InternetReachability())
        {
            return;
        }

        NetworkBase network = NetworkBase.create(NewJwelryListRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "nsword");
        jsonObject.Add("CMD", "ItemList");

        network.SendData(jsonObject);
    }

    private void NewJwelryListRecv(JSONObject obj)
    {
        int res = (int)obj["result"].Number;

        if(res == 1)
        {
            // Updates the intro loading text with the intro string loaded by IntroTextLoad(8)
            // before processing the list.
            Singleton<GPGSMng>.GetInstance.IntroLoadDataText(GameDatabase.GetInstance().IntroTextLoad(8));

            if (NewJewelryDataBase.nJewelryData.Length == 0)
            {
                JewelryJSonSetting();
            }

            JSONArray sv_jData = obj["SwordItemList"].Array;

            // An empty server list means the server holds no jewelry records yet. The counter is
            // set to the number of local entries (5 when freshly seeded) and one first-time
            // ItemUpdate is sent for each, with each reply counting down toward JewelryListSender.
            if (sv_jData.Length == 0)
            {
                jFirstSenderCnt = NewJewelryDataBase.nJewelryData.Length;

                for (int i = 0; i < NewJewelryDataBase.nJewelryData.Length; i++)
                {
                    NewJewelryFirstSender(i);
                }
            }
            else
            {
                // Otherwise each local entry is replaced by the server entry with the same s_idx.
                // A local entry with no match keeps its defaults, and a server entry with no local
                // match is ignored. The sword state is requested afterwards.
                for (int i = 0; i < NewJewelryDataBase.nJewelryData.Length; i++)
                {
                    int cj_idx = int.Parse(NewJewelryDataBase.nJewelryData[i].Obj["s_idx"].Str);

                    for (int j = 0; j < sv_jData.Length; j++)
                    {
                        int sj_idx = int.Parse(sv_jData[j].Obj["s_idx"].Str);

                        if (cj_idx == sj_idx)
                        {
                            NewJewelryDataBase.nJewelryData[i] = sv_jData[j].Obj;

                            break;
                        }
                    }
                }

                NewJewelrySwordListSender();
            }
        }
    }

    /// <summary>
    /// Merges OldJewelryData into nJewelryData by matching s_idx, then uploads every new entry.
    /// When there is no old data, it goes straight to the sword state request.
    /// </summary>
    private void OldJewelryListSender()
    {
        JSONArray o_jData_arr = OldJewelryData; ;

        if (o_jData_arr.Length > 0)
        {
            JSONArray n_jData_arr = NewJewelryDataBase.nJewelryData;

            for (int i = 0; i < o_jData_arr.Length; i++)
            {
                int o_idx = int.Parse(o_jData_arr[i].Obj["s_idx"].Str);

                for (int j = 0; j < n_jData_arr.Length; j++)
                {
                    int n_idx = int.Parse(n_jData_arr[j].Obj["s_idx"].Str);

                    if (o_idx == n_idx)
                    {
                        int si_wear = int.Parse(o_jData_arr[i].Obj["si_wear"].Str);

                        // An unworn old item adds one to the count in the new entry under key
                        // "s_level" + (si_level + 1). For example si_level 2 raises "s_level3"
                        // from "0" to "1". si_level therefore has to be 0 to 9, or the key is
                        // missing.
                        if (si_wear == 0)
                        {
                            int si_level = int.Parse(o_jData_arr[i].Obj["si_level"].Str) + 1;

                            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                            string temp_si_lv = GameDatabase.sb.Append("s_level").Append(si_level).ToString();

                            int temp_update_lv = int.Parse(NewJewelryDataBase.nJewelryData[j].Obj[temp_si_lv].Str);

                            temp_update_lv += 1;

                            NewJewelryDataBase.nJewelryData[j].Obj[temp_si_lv] = temp_update_lv.ToString();
                        }
                        else
                        {
                            // 최신 표시를 위해 추가 해주었다.
                            temp_old_sword_jInfo.Add( o_jData_arr[i].Obj );
                        }

                        break;
                    }
                }
            }

            // Set to the entry count before sending, because NewJewelryUpdateRecv counts it down
            // to zero to decide when to request the sword state.
            new_j_Insert = NewJewelryDataBase.nJewelryData.Length;

            for (int i = 0; i < NewJewelryDataBase.nJewelryData.Length; i++)
            {
                NewJewelryUpdateSender(i);
            }
        }
        else
        {
            NewJewelrySwordListSender();
        }
    }

    /// <summary>
    /// Sends the local jewelry entry at index s_idx with its ten level counts, the same payload as
    /// NewJewelryFirstSender but with a different reply handler.
    /// </summary>
    public void NewJewelryUpdateSender(int s_idx)
    {
        NetworkBase network = NetworkBase.create(NewJewelryUpdateRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "nsword");
        jsonObject.Add("CMD", "ItemUpdate");
        jsonObject.Add("s_idx", s_idx.ToString());

        for (int i = 1; i <= 10; i++)
        {
            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);

            string s_level = GameDatabase.sb.Append("s_level").Append(i).ToString();
            jsonObject.Add(s_level, NewJewelryDataBase.nJewelryData[s_idx].Obj[s_level].Str);
        }

        network.SendData(jsonObject);
    }

    private void NewJewelryUpdateRecv(JSONObject obj)
    {
        int res = (int)obj["result"].Number;

        // Both branches do the same thing, so a failed update still counts as done. The counter is
        // only used in the Intro scene, and the sword state request follows when it reaches
        // exactly 0.
        if(res == 1)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Intro")
            {
                new_j_Insert -= 1;

                if (new_j_Insert == 0)
                {
                    NewJewelrySwordListSender();
                }
            }
        }
        else
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Intro")
            {
                new_j_Insert -= 1;

                if (new_j_Insert == 0)
                {
                    NewJewelrySwordListSender();
                }
            }
        }
    }

    /// <summary>
    /// Requests the new-format sword state, whose reply decides between using the server data and
    /// migrating the old sword state.
    /// </summary>
    private void NewJewelrySwordListSender()
    {
        NetworkBase network = NetworkBase.create(NewJewelrySwordListRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "nsword");
        jsonObject.Add("CMD", "SwordState");

        network.SendData(jsonObject);
    }

    private void NewJewelrySwordListRecv(JSONObject obj)
    {
        int res = (int)obj["result"].Number;

        if(res == 1)
        {
            // Appends 130 default sword entries with entry-level "ss_level" 1 to 130 and five
            // slots each, "ss_slotN" set to "-1" and "ss_levelN" set to "0". A slot value of -1 is
            // what OldJewelrySwordListRecv later treats as empty.
            for(int i=1; i <= 130; i++)
            {
                JSONObject sInfo = new JSONObject();
                sInfo.Add("ss_level", i.ToString());

                for(int j=1; j <= 5; j++)
                {
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string ss_slot = GameDatabase.sb.Append("ss_slot").Append(j).ToString();
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string ss_level = GameDatabase.sb.Append("ss_level").Append(j).ToString();

                    sInfo.Add(ss_slot, "-1");
                    sInfo.Add(ss_level, "0");
                }

                NewJewelryDataBase.nJewelryData_Sword.Add(sInfo);
            }

            JSONArray sInfoSv = obj["SwordState"].Array;

            // When the server has no sword state, the old-format state is fetched to migrate it.
            // Otherwise each default entry is replaced by the server entry with the same
            // "ss_level", and loading continues with the costume list.
            if (sInfoSv.Length == 0)
            {
                OldJewelrySwordListSender();
            }
            else
            {
                for (int i = 0; i < NewJewelryDataBase.nJewelryData_Sword.Length; i++)
                {
                    int sv_level = int.Parse(NewJewelryDataBase.nJewelryData_Sword[i].Obj["ss_level"].Str);

                    for (int j = 0; j < sInfoSv.Length; j++)
                    {
                        int sv_s_level = int.Parse(sInfoSv[j].Obj["ss_level"].Str);

                        if (sv_level == sv_s_level)
                        {
                            NewJewelryDataBase.nJewelryData_Sword[i] = sInfoSv[j].Obj;

                            break;
                        }
                    }
                }

                CostumeListSender();
            }
        }
    }

    /// <summary>
    /// Asks the old "sword" command group rather than "nsword" for its sword state, as the source
    /// for migration.
    /// </summary>
    private void OldJewelrySwordListSender()
    {
        NetworkBase network = NetworkBase.create(OldJewelrySwordListRecv, this);

        JSONObject jsonObject = new JSONObject();
        jsonObject.Add("CMDG", "sword");
        jsonObject.Add("CMD", "SwordState");

        network.SendData(jsonObject);
    }

    private void OldJewelrySwordListRecv(JSONObject obj)
    {
        int res = (int)obj["result"].Number;

        if(res == 1)
        {
            JSONArray asd = obj["SwordState"].Array;

            // After OldSwordSlotJewelryOn and OldSwordSlotOn run on the old data, each sword entry
            // whose slots include one with a value of 0 or more gets exactly one update, sent with
            // its entry-level ss_level, and new_jrySwordInsert counts these requests. Example:
            // entry ss_level 12 with slot1 -1 and slot2 3 sends one update for 12.
            if(asd.Length > 0)
            {
                OldSwordSlotJewelryOn(asd);
                OldSwordSlotOn(asd);

                for (int i = 0; i < NewJewelryDataBase.nJewelryData_Sword.Length; i++)
                {
                    JSONObject temp_jDataInfo = NewJewelryDataBase.nJewelryData_Sword[i].Obj;

                    for (int j = 1; j <= 5; j++)
                    {
                        GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                        string ss_slot = GameDatabase.sb.Append("ss_slot").Append(j).ToString();
                        GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                        string ss_level = GameDatabase.sb.Append("ss_level").Append(j).ToString();

                        int temp_ss = int.Parse(temp_jDataInfo[ss_slot].Str);
                        int temp_se = int.Parse(temp_jDataInfo[ss_level].Str);

                        if (temp_ss >= 0)
                        {
                            int ts_level = int.Parse(temp_jDataInfo["ss_level"].Str);

                            new_jrySwordInsert += 1;

                            NewJewelrySwordUpdateSender(ts_level);

                            break;
                        }
                    }
                }
            }
            else
            {
                // With no old sword state there is nothing to migrate, so loading continues with
                // the costume list.
                CostumeListSender();
            }
        }
        else
        {

        }
    }
}
