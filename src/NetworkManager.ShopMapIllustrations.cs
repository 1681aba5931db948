using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System;
using Boomlagoon.JSON;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;
using System.Reflection;
using Prime31;
using TReceiveJson = NetworkBase.TReceiveJson;

public partial class NetworkManager : MonoBehaviour
{
    #region ConsumeItem 소모아이템
    //아이템 소모값 insert (itype, idx, num)
    public void ConsumeItemInsertSender(int iIdx, int iNum)
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(ConsumeItemInsertRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "item");
        jObj.Add("CMDGSUB", "use");
        jObj.Add("CMD", "ItemInsert");
        jObj.Add("i_idx", iIdx);
        jObj.Add("i_num", iNum.ToString());
        InsertCount++;
        nb.SendData(jObj);
    }
    void ConsumeItemInsertRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        { 

        }
    }
    //소모 아아템 갱신 (idx, num)
    public void ConsumeItemUpdateSender(int iIdx, int iNum)
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(ConsumeItemUpdateRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "item");
        jObj.Add("CMDGSUB", "use");
        jObj.Add("CMD", "ItemUpdate");
        jObj.Add("i_idx", iIdx.ToString());
        jObj.Add("i_num", iNum.ToString());
        InsertCount++;
        nb.SendData(jObj);
    }
    void ConsumeItemUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        { 

        }
    }
    //소모 아아템 삭제 (idx)
    public void ConsumeItemDeleteSender(int iIdx)
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(ConsumeItemDeleteRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "item");
        jObj.Add("CMD", "ItemDelete");
        jObj.Add("CMDGSUB", "use");
        jObj.Add("i_idx", iIdx);
        InsertCount++;
        nb.SendData(jObj);
    }
    void ConsumeItemDeleteRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        { 

        }
    }
    //소모 아아템 전체 리스트 
    public void ConsumeItemListSender()
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(ConsumeItemListRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "item");
        jObj.Add("CMD", "ItemList");
        jObj.Add("CMDGSUB", "use");
        InsertCount++;
        nb.SendData(jObj);
    }

    void ConsumeItemListRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            JSONArray jAry = obj["ItemList"].Array;
            //JSON ARRAY 가 잇다면 가져온 데이터 덮어씌우기
            for (int i = 0; i < jAry.Length; i++)
            {
                int _Idx = int.Parse(jAry[i].Obj["i_idx"].Str);
                string _val = jAry[i].Obj["i_num"].Str;

                //서버 값이 Local 보다 클경우에만 덮어씌움
                int _MyIval = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", _Idx));
                if (_MyIval < int.Parse(_val))
                {
                    GameDatabase.GetInstance().DictionarySetData("userData21", _Idx, _val);
                }
            }

            if (SceneManager.GetActiveScene().name == "Intro")
            {
                SkillInfoListSender();
            }
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        { 
                       
        }
    }
    #endregion

    #region Network *[InappPayLogSender] 인앱 지불 로그
    public void InappPayLogSender(string _payload, int _state)
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(InappPayLogRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "inapp");
        jObj.Add("CMD", "InappPayLog");

        if (_state == 3)
        {
            jObj.Add("CMD", "InappPayCheck");
            _payState = 3;
        }

        jObj.Add("in_payload", _payload);
        jObj.Add("in_state", _state);
        for (int i = 0; i < 46; i++)
        {
            string val = GameDatabase.GetInstance().DictionaryGetData("userData0",i);
            jObj.Add("data" + i, val);
        }
        nb.SendData(jObj);
    }

    void InappPayLogRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        Debug.Log("_payState [" + _payState + "], InappPayLogRecv :" + obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            Debug.Log("[" + _payState + "], 결제 카운트 obj [pay_num].Str : " + obj["pay_num"].Str);

            if (_payState == 3)
            {
                if (obj["pay_num"].Str == "1")
                {
                    GameDatabase.GetInstance().AnalyticsCustomEvent("FirstPurchase");
                }
                _payState = 0;
            }
        }
        else
        {
        }
    }
    #endregion

    #region Network #//=====*[InappPay] 인앱 지불전 요청

    //idx 값을 가지고 payload null, 밸리데이션처리해서 상품지불 가능 상태인지체크후
    //response 받는 값으로 구매요청으로 보낸다.
    public void InappPaySender1(int idx, int s_idx, string pId)
    {
        string mOS = "A";
        mOS = "A";
#if UNITY_EDITOR || UNITY_EDITOR_64
        mOS = "E";
#endif
        bool bInstalled = GameDatabase.GetInstance().IsDeviceAppInstalled();

        if (bInstalled)
        {
            GameDatabase.GetInstance().Hackprogram();
            return;
        }

        if (!InternetReachability())
        {
            return;
        }

        NetworkBase nb = NetworkBase.create(new TReceiveJson(InappPayRecv), this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "inapp");
        jObj.Add("CMD", "InappPay");
        inAppIdx = idx;
        purId = pId;
        GoogleIABEventListener.nowId = pId;

        jObj.Add("os", mOS);
        jObj.Add("idx", idx);
        jObj.Add("s_idx", s_idx);
        mPayLoad = "null";

        nb.SendData(jObj);
    }

    //1=요청값 보낸다. 인앱 구매요청
    public void InappPaySender2(int idx, int s_idx, string payload, string token, string signature)
    {
        string mOS = "A";
        mOS = "A";
#if UNITY_EDITOR || UNITY_EDITOR_64
        mOS = "E";
#endif
        NetworkBase nb = NetworkBase.create(new TReceiveJson(InappPayRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "inapp");
        jObj.Add("CMD", "InappPay");
        inAppIdx = idx;
        jObj.Add("os", mOS);
        jObj.Add("idx", idx);
        jObj.Add("in_payload", payload);
        jObj.Add("in_token", token);
        jObj.Add("in_signature", signature);

        nb.SendData(jObj);
    }

    //3=요청값  인앱 완료체크
    public void InappPaySender3(int idx, int s_idx, string payload)
    {
        string mOS = "A";
        mOS = "A";
#if UNITY_EDITOR || UNITY_EDITOR_64
        mOS = "E";
#endif
        NetworkBase nb = NetworkBase.create(new TReceiveJson(InappPayRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "inapp");
        jObj.Add("CMD", "InappPay");
        inAppIdx = idx;
        jObj.Add("os", mOS);
        jObj.Add("idx", idx);
        jObj.Add("in_payload", payload);

        nb.SendData(jObj);
    }

    //idx 값을 가지고 payload null, 밸리데이션처리해서 상품지불 가능 상태인지체크후
    //response 받는 값으로 구매요청으로 보낸다.
    void InappPayRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        Debug.Log(" [" + inAppIdx + "] InappPayRecv ->> " + obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            switch (inAppIdx)
            {
                case 1:
                    GPGSMng.GetInstance.uADMng.ShowAdView = true;
                    mPayLoad = obj["payload"].Str;
                    InappPayLogSender(mPayLoad, 1);
                    //State:1 해당 호출만 하고 보상은 안줌
                    //Log 남기기 결제시작
                    if (GoogleIABEventListener.InappPaySenderObject == null)
                    {
                        GoogleIABEventListener.InappPaySenderObject = GameManager.gm.ETC_GAMEOBJECT[13];
                    }
                    GoogleIABEventListener.InappPaySenderObject.SetActive(false);
                    InAppMng.ProductPurchased(purId);
                    break;

                case 2:
                    Debug.LogWarning("------------------InappPaySender 3 --------------------");
                    GPGSMng.GetInstance.uADMng.ShowAdView = false;
                    GameDatabase.GetInstance().AnalyticsBuySuccess(purId, Prime31.GoogleIABEventListener.purToken, Prime31.GoogleIABEventListener.purSnt);
                    GameManager.gm.purchaseSucceededSetData(purId, string.Empty);
                    InappPayLogSender(mPayLoad, 3);//Log 결제성공
                    InappPaySender3(3, 1, mPayLoad);
                    //Log 결제관련 성공했을때 찍는로그
                    break;
                case 3:
                    GPGSMng.GetInstance.uADMng.ShowAdView = false;
                    GoogleIAB.consumeProduct(purId);
                    inAppIdx = 0;
                    mPayLoad = string.Empty;
                    purId = string.Empty;
                    break;
            }
        }
        else
        {
        }
    }
    #endregion

    #region Network map table
    public void MapInfoListSender()
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(MapInfoRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "member");
        jObj.Add("CMD", "MapInfo");
        InsertCount++;
        nb.SendData(jObj);
    }
    void MapInfoRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            int userDataIdx = 1;
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                JSONObject jaData = null;

                if (EncryptedPlayerPrefs.GetString("userAllData") != string.Empty)
                {
                    jaData = JSONObject.Parse(EncryptedPlayerPrefs.GetString("userAllData")).GetObject("userData" + userDataIdx).GetObject("value");
                }

                if (jaData == null)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        if (obj["MapInfo"].Obj["data" + i] != null)
                        {
                            string _data = obj["MapInfo"].Obj["data" + i].Str;
                            GameDatabase.GetInstance().DictionarySetData("userData1", i, _data);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 5; i++)
                    {
                        if (jaData["data" + i] != null)
                        {
                            string _data = jaData["data" + i].Str;
                            GameDatabase.GetInstance().DictionarySetData("userData1", i, _data);
                        }
                    }
                }
                GameDatabase.GetInstance().gInfoValue.InitFieldMonsterCount();

                if (SceneManager.GetActiveScene().name == "Intro")
                {
                    GPGSMng.GetInstance.SceneLoad();
                }
            }
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        { 
        
        }
    }
    #endregion

    #region Network mk_item_table
    public void MkItemInfoUpdateSender()//시설물은 처음 부터 값이 존재 하는 상태이므로 익스셉션 처리
    {
        for (int i = 0; i <= 24; i++)
        {
            
            long _data = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", i));
            if (_data > 0)
            {
                FieldItemUpdateSender(i, _data);
            }
        }
    }
    #endregion

    #region Network map_table
    public void MapInfoUpdateSender()
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(MapInfoUpdateRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "member");
        jObj.Add("CMD", "MapUpdate");
        for (int i = 0; i < 5; i++)
        {
            string _data = GameDatabase.GetInstance().DictionaryGetData("userData1",i);
            jObj.Add("data" + i, _data);
        }
        InsertCount++;
        nb.SendData(jObj);
    }

    void MapInfoUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        { 
        
        }
    }

    #endregion

    #region Illustrator_table 대ㅓㄹ명서

    #region 새로 만듬 일러스타 1개 전송
    public void IllustratorInsertSender(int ilIdx, int ilNum, int ilPt, int ireceive, int irelic)
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(IllustratorInsertRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "illustrator");
        jObj.Add("CMD", "IlluInsert");

        jObj.Add("i_idx", ilIdx.ToString());
        jObj.Add("i_num", ilNum.ToString());
        jObj.Add("i_point", "0");
        jObj.Add("i_receive",ireceive.ToString());
        jObj.Add("i_relic", irelic.ToString());
        InsertCount++;
        nb.SendData(jObj);
    }
    void IllustratorInsertRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            RecvCnt((MethodBase.GetCurrentMethod().Name));
        }
        else
        { 
        
        }
    }
    #endregion

    #region Illustrator 갱신 보냄
    public void IllustratorUpdateSender(int ilIdx, int ilNum, int ilPt, int ireceive, int irelic)
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(IllustratorUpdateRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "illustrator");
        jObj.Add("CMD", "IlluUpdate");

        jObj.Add("i_idx", ilIdx.ToString());
        jObj.Add("i_num", ilNum.ToString());
        jObj.Add("i_point", "0");
        jObj.Add("i_receive", ireceive.ToString());
        jObj.Add("i_relic", irelic.ToString());
        InsertCount++;
        nb.SendData(jObj);
    }

    void IllustratorUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        { 
        
        }
    }
    #endregion

    #region 삭제하기 소환명서삭제
    public void IllustratorDeleteSender(int ilIdx)
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(IllustratorDeleteRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "illustrator");
        jObj.Add("CMD", "IlluDelete");
        jObj.Add("i_idx", ilIdx);
        InsertCount++;
        nb.SendData(jObj);
    }
    void IllustratorDeleteRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        { 
        
        }
    }
    #endregion

    #region 일러스타리스트 전체 가져오기 소환명서리스트
    public void IllustratorListSender()
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(IllustratorListRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "illustrator");
        jObj.Add("CMD", "IlluList");
        InsertCount++;
        nb.SendData(jObj);
    }
    void IllustratorListRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            List<int> iCreatList = new List<int>();

            for (int i = 6; i <= 17; i++)
            {
                iCreatList.Add(i);
            }

            int iTopCharNum = 0;

            JSONArray jAry = obj["IllustratorList"].Array;


            for (int i = 0; i < jAry.Length; i++)
            {
                int _Idx        = int.Parse(jAry[i].Obj["i_idx"].Str);
                string _num     = jAry[i].Obj["i_num"].Str;
                string _receive = jAry[i].Obj["i_receive"].Str;
                string _relic   = jAry[i].Obj["i_relic"].Str;

                int _num_Ser  = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", _Idx));
                int _restrict = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_get_cnt")[_Idx+1]);
                //서버에 있는 명서의 개수를 받지 중에 로컬에 있는 개수 - 상한성이 차있다면
                //상한에 맞춰 - 상한성만큼 데이터 복구
                if (int.Parse(_num) > _restrict || _num_Ser > _restrict)
                {
                    _num = _restrict.ToString();
                    GameDatabase.GetInstance().DictionarySetData("userData5", _Idx, _num);
                }
                
                if (_num_Ser < int.Parse(_num))
                {
                    GameDatabase.GetInstance().DictionarySetData("userData5", _Idx, _num);
                }
                GameDatabase.GetInstance().DictionarySetData("userData6", _Idx, _receive);
                GameDatabase.GetInstance().DictionarySetData("userData15", _Idx, _relic);

                if (_Idx >= 6 && _Idx <= 17)
                {
                    iTopCharNum = _Idx;
                }

                for (int j = 0; j < iCreatList.Count; j++)
                {
                    if (iCreatList[j] == _Idx)
                    {
                        iCreatList.RemoveAt(j);
                        break;
                    }
                }

            }
            //명서 리스트에 있지 않는 명서를 만들어 서버에 INSERT 한다
            foreach (var item in iCreatList)
            {
                if (item < iTopCharNum)
                {
                    int trueRating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[item + 1]);

                    GameDatabase.GetInstance().DictionarySetData("userData5", item, "1");
                    GameDatabase.GetInstance().DictionarySetData("userData6", item, "1");
                    GameDatabase.GetInstance().DictionarySetData("userData15", item, "0");
                    IllustratorInsertSender(item, 1, trueRating, 1, 0);

                }

            }

            if (SceneManager.GetActiveScene().name == "Intro")
            {
                StatInfoListSender();
            }

            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        { 
        
        }
    }
    #endregion
    #endregion

    #region CostumeTable
    #region 코스튬 회피 행운 생성 Costume_Insert CostumeInsert
    public void CostumeInsertSender(int cType, int cIdx, int cUse)
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(CostumeInsertRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "costume");
        jObj.Add("CMD", "CostumeInsert");

        jObj.Add("c_type", cType.ToString());
        jObj.Add("c_idx",  cIdx.ToString());
        jObj.Add("c_use",  cUse.ToString());
        jObj.Add("c_use_ability", 0);
        jObj.Add("c_op1", "0,0");
        jObj.Add("c_op2", "0,0");
        jObj.Add("c_op3", "0,0");
        jObj.Add("c_op4", "0,0");
        jObj.Add("c_op5", "0,0");
        InsertCount++;
        nb.SendData(jObj);
    }
    void CostumeInsertRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            CostumeListSender();
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        { 
        
        }
    }
    #endregion

    #region 코스튬 회피행운 레벨업 처리
    public void ChoCostumeLevelUpSender(int cType, int cIdx)
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(CostumeChoUpDateRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "costume");
        jObj.Add("CMD", "CostumeUpdate");

        JSONObject iDataObj = CostumeData.ChoData(cType, cIdx);
        if (iDataObj == null)
        {
            return;
        }
        jObj.Add("c_type" ,     int.Parse(iDataObj["c_type"].Str));
        jObj.Add("c_idx",       int.Parse(iDataObj["c_idx"].Str));
        jObj.Add("c_use",       int.Parse(iDataObj["c_use"].Str));
        jObj.Add("c_use_ability",int.Parse(iDataObj["c_use_ability"].Str));
        jObj.Add("c_tolerance", int.Parse(iDataObj["c_tolerance"].Str));
        jObj.Add("c_op1",       iDataObj["c_op1"].Str);
        jObj.Add("c_op2",       iDataObj["c_op2"].Str);
        jObj.Add("c_op3",       iDataObj["c_op3"].Str);
        jObj.Add("c_op4",       iDataObj["c_op4"].Str);
        jObj.Add("c_op5",       iDataObj["c_op5"].Str);
        jObj.Add("c_num",       iDataObj["c_num"].Str);
        InsertCount++;
        nb.SendData(jObj);
    }
    void CostumeChoUpDateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            //서버에 데이터베이스 올리는데 성공을 했다면 해당 값 부여 시작
            #region 코스튬 행운 회피 갱신 처리
            GameManager.gm.mCostumeTapInfo.cbt.ChoCostumeAbilityAdd();
            #endregion
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }
    }


    public void CostumeAllDataSender()
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(CostumeAllDataSenderRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "costume");
        jObj.Add("CMD", "CostumeUpdate");

        JSONArray cAry = CostumeData.JAry_Costume;

        for (int i = 0; i < cAry.Length; i++)
        {
            int cUse  = int.Parse(cAry[i].Obj["c_use"].Str);

            jObj.Add("c_type",  int.Parse(cAry[i].Obj["c_type"].Str));
            jObj.Add("c_idx",   int.Parse(cAry[i].Obj["c_idx"].Str));
            jObj.Add("c_use",   cUse);
            jObj.Add("c_use_ability", int.Parse(cAry[i].Obj["c_use_ability"].Str));
            jObj.Add("c_tolerance"  , int.Parse(cAry[i].Obj["c_tolerance"].Str));
            jObj.Add("c_op1", cAry[i].Obj["c_op1"].Str);
            jObj.Add("c_op2", cAry[i].Obj["c_op2"].Str);
            jObj.Add("c_op3", cAry[i].Obj["c_op3"].Str);
            jObj.Add("c_op4", cAry[i].Obj["c_op4"].Str);
            jObj.Add("c_op5", cAry[i].Obj["c_op5"].Str);
            jObj.Add("c_num", cAry[i].Obj["c_num"].Str);
            InsertCount++;
            nb.SendData(jObj);
        }
    }

    void CostumeAllDataSenderRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        { 
        
        }
    }
    #endregion

    #region 코스튬(코스튬Type, 코스튬 번호, 사용 여부)
    public void CostumeUpdateSender(int cType, int cIdx, int cUse)
    {
        NetworkBase nb = NetworkBase.create(new TReceiveJson(CostumeUpdateRecv),this);
        JSONObject jObj = new JSONObject();
        jObj.Add("CMDG", "costume");
        jObj.Add("CMD", "CostumeUpdate");
        JSONObject iDataObj = CostumeData.ChoData(cType, cIdx);
        if (iDataObj == null)
        {
            return;
        }
        jObj.Add("c_type",int.Parse(iDataObj["c_type"].Str));
        jObj.Add("c_idx", int.Parse(iDataObj["c_idx"].Str));
        jObj.Add("c_use", cUse);
        jObj.Add("c_use_ability", int.Parse(iDataObj["c_use_ability"].Str));
        jObj.Add("c_tolerance",   int.Parse(iDataObj["c_tolerance"].Str));
        jObj.Add("c_op1", iDataObj["c_op1"].Str);
        jObj.Add("c_op2", iDataObj["c_op2"].Str);
        jObj.Add("c_op3", iDataObj["c_op3"].Str);
        jObj.Add("c_op4", iDataObj["c_op4"].Str);
        jObj.Add("c_op5", iDataObj["c_op5"].Str);
        jObj.Add("c_num", iDataObj["c_num"].Str);
        InsertCount++;
        nb.SendData(jObj);
    }

    void CostumeUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)obj["result"].Number;
        if (_result == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        { 

        }
    }

    #endregion
    #endregion
}
