/*
 * Holds server reply data in holder classes that are each created lazily, on the first getInstance
 * call, and shared after that: login, skill, stat, costume, illustration, item, mailbox and relic.
 * The item, mailbox and relic setters copy entries from arrays in the reply JSON into lists or
 * dictionaries that later reads return directly. The mailbox setter also drives the mail popup in
 * the Game scene, or continues the Intro loading chain by calling DayDungeonInfo. Deleting a mail
 * grants its reward and requests the list again.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine.SceneManagement;

public class NetwrokData : MonoBehaviour
{
}

public class LoginData
{
    public string mIdx = null;              // 계정 아이디
    public string mNickname = null;         // 닉네입
    public string mBattleNum = null;        // 보스전 참여 횟수
    public string mBattleCoin= null;        // 보스전 보상
    public string mOldRank = null;          // 보스전 랭킹

    static LoginData _loginData = null;

    /// <summary>
    /// The first call creates the object, and later calls return that same one. The other
    /// getInstance methods in this file work the same way.
    /// </summary>
    public static LoginData getInstance()
    {
        if(_loginData == null)
            _loginData = new LoginData();
        return _loginData;
    }

    /// <summary>
    /// Writes the received JSON to the Unity log; none of the fields above are assigned here.
    /// </summary>
    public void SetLoginData(JSONObject js)
    {
        Debug.Log("JS : "+js.ToString());
    }
}

public class SkillInfoData
{
    static SkillInfoData _skillInfoData = null;

    public static SkillInfoData getInstance()
    {
        if(_skillInfoData == null)
            _skillInfoData = new SkillInfoData();
        return _skillInfoData;
    }

    public void SetSkillInfoData(JSONObject js)
    {
        Debug.Log("JS : "+js.ToString());
    }
}

public class StatInfo
{
    static StatInfo _statInfoData = null;

    public static StatInfo getInstance()
    {
        if(_statInfoData == null)
            _statInfoData = new StatInfo();
        return _statInfoData;
    }

    public void SetStatInfoData(JSONObject js)
    {
        Debug.Log("JS : "+js.ToString());
    }
}

public class CostumeList
{
    static CostumeList _cotumeListData = null; //싱클톤 타입 + JSONObject type으로 가지고 있는 Vector타입 객체 생성
    /// <summary>
    /// Maps a costume index to its list of JSON entries.
    /// </summary>
    Dictionary<int, System.Collections.Generic.List<JSONObject>> mCosDIc = new Dictionary<int, System.Collections.Generic.List<JSONObject>>(); //JSONObject type의 객체를 List화 한것 ->외투 종류 Author type List

    public static CostumeList getInstance()
    {
        if(_cotumeListData == null)
            _cotumeListData = new CostumeList();
        return _cotumeListData;
    }
    public int CostumeListCount()
    {
        return mCosDIc.Count;
    }
    /// <summary>
    /// Returns null instead of throwing KeyNotFoundException when the index is missing, so callers
    /// must check for null.
    /// </summary>
    public System.Collections.Generic.List<JSONObject> this[int idx]
    {
        get
        {
            System.Collections.Generic.List<JSONObject> obj = null;
            if (mCosDIc.ContainsKey(idx))
            {
                obj = mCosDIc[idx];
            }
            else
            {
            }

            return obj;
        }
    }
}

public class IllustratorList
{
    static IllustratorList _illustratorListData = null;
    Dictionary<int, JSONObject> mIllustratorDIc = new Dictionary<int, JSONObject>();

    public static IllustratorList getInstance()
    {
        if (_illustratorListData == null)
            _illustratorListData = new IllustratorList();
        return _illustratorListData;
    }

    public int IllustratorListCount()
    {
        return mIllustratorDIc.Count;
    }
    /// <summary>
    /// Returns null for a missing index rather than throwing.
    /// </summary>
    public JSONObject this[int idx]
    {
        get
        {
            JSONObject obj = null;
            if (mIllustratorDIc.ContainsKey(idx))
            {
                obj = mIllustratorDIc[idx];
            }
            else
            {
            }

            return obj;
        }
    }
}

public class ItemList
{
    static ItemList _itemListData = null;
    //JSONObject 형태 여러개가 List형태로 만들어줌
    Dictionary<int, JSONObject> mItemDic = new Dictionary<int, JSONObject>();

    public static ItemList getInstance()
    {
        if (_itemListData == null)
            _itemListData = new ItemList();
        return _itemListData;
    }

    public int ItemListCount()
    {
        return mItemDic.Count;
    }

    public JSONObject this[int idx]
    {
        get
        {
            JSONObject obj = null;
            if (mItemDic.ContainsKey(idx))
            {
                obj = mItemDic[idx];
            }
            else
            {
            }
            return obj;
        }
    }

    /// <summary>
    /// Entries are keyed by i_idx, and the first one seen wins. A later entry with the same i_idx,
    /// in this reply or a later one, is ignored, so this method never refreshes an existing entry.
    /// </summary>
    public void SetItemListData(JSONObject js)
    {
        Debug.Log("SetItemListData : "+js.ToString());
        int _temp = 0;
        JSONArray _listData = js["ItemList"].Array;

        for(int i  = 0 ; i < _listData.Length ; i++)
        {
            JSONObject _temp_listData = _listData[i].Obj;
            _temp = int.Parse(_temp_listData["i_idx"].Str);
            if(!mItemDic.ContainsKey(_temp))
            {
                mItemDic.Add(_temp, _temp_listData);
            }
        }
    }
}

public class MailBoxList
{
    private static MailBoxList _mailboxList;

    private List<JSONObject> mMailBox = new List<JSONObject>();

    public static MailBoxList getInstance()
    {
        if (_mailboxList == null)
            _mailboxList = new MailBoxList();
        return _mailboxList;
    }

    /// <summary>
    /// Returns the stored list itself, so changes made by the caller change the mailbox.
    /// </summary>
    public List<JSONObject> GetMailBoxList()
    {
        return mMailBox;

    }

    /// <summary>
    /// Keeps only mail whose r_recieve is "0". In Game, entries whose r_idx is already stored are
    /// skipped. In Intro, entries are appended without that check, so two calls there store
    /// duplicates. In other scenes, nothing is added.
    /// </summary>
    public void SetMailBoxList(JSONObject js)
    {
        JSONArray _listData = js["ReceiveList"].Array;

        for (int i = 0; i < _listData.Length; i++)
        {
            JSONObject _temp_listData = _listData[i].Obj;

            if (_temp_listData["r_recieve"].Str.Equals("0") == true)
            {
                if (SceneManager.GetActiveScene().name == "Game")
                {
                    bool bCheck = false;
                    for (int j = 0; j < mMailBox.Count; j++)
                    {
                        if (_temp_listData["r_idx"].Str == mMailBox[j]["r_idx"].Str)
                        {
                            bCheck = true;
                            break;
                        }
                    }

                    if (bCheck == false)
                    {
                        mMailBox.Add(_temp_listData);
                    }
                }
                else if (SceneManager.GetActiveScene().name == "Intro")
                {
                    mMailBox.Add(_temp_listData);
                }
            }
        }

        // After filtering, Game shows the mail notice and popup and closes loading, while Intro
        // continues the load chain with DayDungeonInfo.
        if (SceneManager.GetActiveScene().name == "Game")
        {
            GameManager.gm.MailNotic();
            GameManager.gm.MailInitObjece().Init();
            GameManager.gm.POPUP_TapList_OPEN(GameManager.gm.mailObject().gameObject);

            GameManager.gm.LoadingClose();


        }
        else if (SceneManager.GetActiveScene().name == "Intro")
        {
            NetworkManager.Instance.DayDungeonInfo();
        }
    }

    /// <summary>
    /// Finds the first mail with this r_idx, passes its r_type and r_num to MailGetRewardResult,
    /// removes it, resets mGetIdx to -1 and asks for a fresh list. The break stops the loop right
    /// after RemoveAt. If no entry matches, nothing happens.
    /// </summary>
    public void SetMailBoxDelete(int r_idx)
    {
        for (int i = 0; i < mMailBox.Count; i++)
        {
            if (int.Parse(mMailBox[i]["r_idx"].Str) == r_idx)
            {
                string num = mMailBox[i]["r_num"].Str;
                string type = mMailBox[i]["r_type"].Str;
                GameManager.gm.MailGetRewardResult(type, num);

                mMailBox.RemoveAt(i);
                NetworkManager.Instance.mGetIdx = -1;
                NetworkManager.Instance.MailBoxListSender();
                break;
            }
        }
    }
}

public class RelicList
{
    private static RelicList _relicList;

    private List<JSONObject> relicLst = new List<JSONObject>();

    public static RelicList getInstance()
    {
        if (_relicList == null)
            _relicList = new RelicList();
        return _relicList;
    }

    public List<JSONObject> GetRelicList()
    {
        return relicLst;
    }

    /// <summary>
    /// Appends every relic in the reply without clearing or checking for duplicates, so repeated
    /// calls add to the same list.
    /// </summary>
    public void SetRelicList(JSONObject js)
    {
        JSONArray _listData = js["RelicList"].Array;

        for (int i = 0; i < _listData.Length; i++)
        {
            JSONObject _temp_listData = _listData[i].Obj;

            relicLst.Add(_temp_listData);
        }
    }
}
