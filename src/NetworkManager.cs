/*
 * Runs the game's client side of a JSON request and reply exchange with the server, kept as one
 * shared component. Each sender builds a JSONObject whose "CMDG" and "CMD" keys name the command
 * and hands it to NetworkBase.create with the handler for the reply. Each handler reads the
 * reply's "result" number and takes its success path only when it is 1. Sign-up leads into login,
 * and login starts the follow-up loads. The city requests share cityUpdataType, CitySenderState
 * and the cached CityAbility list, so a change request is followed by a CityListSender refresh
 * whose reply picks the city manager callback from the pending type.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Boomlagoon.JSON;
using System.Net;
using System.Reflection;
using UnityEngine.SceneManagement;

public partial class NetworkManager : MonoBehaviour {
	
	public enum SaveState {
		Server,
		Local
	};

	/// <summary>
	/// Public field on a MonoBehaviour, so Unity serializes it and it can be set in the inspector.
	/// </summary>
	public SaveState SaveType;

	/// <summary>
	/// Backing field for Instance. It stays null until the first Instance read finds or creates the
	/// component.
	/// </summary>
	private static NetworkManager _instance = null;

    /// <summary>
    /// Holds the session cookie under the key "Cookie". A null value there means no session, which
    /// is what SessionCookieIsSet tests.
    /// </summary>
    Hashtable session_ident = new Hashtable();

    /// <summary>
    /// Member index taken from the login reply's memberData.m_idx and exposed through the u_mIdx
    /// property.
    /// </summary>
    private int u_midx = 0;

    /// <summary>
    /// Kind of the pending city change, such as "levelUp", "firstCreate", "upFinish", "instantUp",
    /// "insert" or "delete". CityInsert and CityUpdateSender set it only while it is empty, so the
    /// first pending kind wins. CityUpdateRecv and CityDeleteRecv may overwrite it. CityListRecv
    /// reads it in the Game scene to choose the city manager callback and then clears it.
    /// </summary>
    string cityUpdataType = string.Empty;

    /// <summary>
    /// Records the upType passed to the latest City2AbilityUpdate call. It starts as "delete".
    /// </summary>
    string c2UpdateType = "delete";

    public int mGetIdx = -1;

    /// <summary>
    /// 이벤트 체크 관련돼서 추가 
    /// </summary>
    public int signCount = 0;
    public int InsertCount = 0;
    /// <summary>
    /// Set to true only by a successful SignUpRecv. LoginRecv then uploads all user data and resets
    /// the boss dungeon without comparing login days.
    /// </summary>
    public bool FirstDay = false;
    bool CitySenderState = false;
    /// <summary>
    /// Number of "upFinish" updates sent whose replies are still outstanding. CityUpdateRecv
    /// refreshes the city list for upFinish only when this count falls to zero or below.
    /// </summary>
    int updateCount = 0;
    /// <summary>
    /// Building index of the last "upFinish" or "instantUp" update. CityListRecv passes it to the
    /// city manager and then resets it to 0.
    /// </summary>
    int upFinish_cIdx = 0;
    /// <summary>
    /// Index of the building whose deletion is in flight. CityDeleteRecv uses it to find that
    /// building's city type in the cached list.
    /// </summary>
    int delete_cIdx = 0;
    /// <summary>
    /// Building and city whose free item is being collected. City567DataUpdateRecv reads both on
    /// success and then clears them to 0.
    /// </summary>
    int fp_getReward_cIdx = 0;
    int fp_getReward_cCity = 0;
    int c2DeleteRecvCnt = 0;

    int auraSender_idx = -1;
    string auraSender_value = string.Empty;

    //일일 주간 , 월간 관련
    public DateTime _systemDateTime;

    //정액제 관련
    bool week_Speed20Item = false;
    int weekSpeed20_LastDay = 0;
    long weekSpeed20_LastDayTime = 0;

    bool mounth_VideoItem = false;
    int mounthVideo_LastDay = 0;
    long mounthVideo_LastDayTime = 0;

    bool period_magicfinger = false;
    long period_magicTotalSecond = 0;
    bool period_mindfinger = false;
    long period_mindTotalSecond = 0;

    // date time
    private long system_time = 0;
    private long SvTime = 0;

    int mDecoRouletteX = 0; // 이벤트로 생성된 룰렛 창

    int mDayDgInCnt = 0; // DayDungeon Enter 제한 회수 

    public long dayDungeonInTime = 0;

    private Boomlagoon.JSON.JSONArray OldJewelryData = new Boomlagoon.JSON.JSONArray();
    // Jewelry

    Boomlagoon.JSON.JSONArray temp_old_sword_jInfo = new Boomlagoon.JSON.JSONArray();

    private int m_mi_jry_box = 0;
    private int m_jry_invenLv = 0;
    private int m_mi_cho_sword = 0;
    private int m_mi_mat_box_c = 0;
    private int m_mi_mat_box_b = 0;
    private int m_mi_mat_box_a = 0;
    private int m_mi_mat_box_s = 0;
    private int m_mi_mat_box_ss = 0;
    private int m_mi_dia_box = 0;

    private long m_24HourSecond = 0;

    private int m_mi_f_raffle1 = 0;

    private int m_mi_fmy_ticket_b = 0;
    private int m_mi_fmy_ticket_p = 0;

    private int m_mi_rejuvenation_check = 0;

    private int m_mi_family_pick = 0;

    bool introducerBool = false;

    public int mi_meter = 0;



    // quest value
    private int q_qIdx = 0;

    private int q_isreward = 0;

    private int q_qLevel = 0;

    private string q_qVal = "0";

    private int dt_rel_num = 0;


    private int dt_nowLevel = 0;
    private int dt_sell_ston_cnt = 0;
    private int dt_all_ston = 0;

    private int senderTypeCnt = 0;

    private int daydg_inIdx = 0;
    private int daydg_inCnt = 0;

    public bool[] quriArrFailCnt;




    private int _payState = 0;
    public int inAppIdx = 0;

    private int ListSenderType = -1;

    List<int> ItemInsertKey = new List<int>();
    List<int> ItemUpdateKey = new List<int>();

    Dictionary<int, int> illustListtKey = new Dictionary<int, int>();

    Dictionary<int, int> ConsumeListKey = new Dictionary<int, int>();

    //upgrade for mi_city
    private int insert_cType = 0;
    private int insert_cIdx = 0;


    private int cho_chng_cType = 0;
    private int cho_chng_cIdx = 0;

    public  string[] dg_enter_day = null;

    public static string mPayLoad = string.Empty;

    public static string purId = string.Empty;
    public static string iosReceipt = string.Empty;

    //JewerlyFirstSender
    int jFirstSenderCnt = 0;

    int new_j_Insert = 0;
    int new_jrySwordInsert = 0;

    Dictionary<int, int[]> newJewelry = null;

    Dictionary<int, int[]> JrySiIdx_IdxLv = null;

    public long mJryLimitTime = 0;
    public long m_JryRefreshTime = 0;

    private int m_first_svNowDay = 0;

    //daydungeon
    private static Dictionary<string, int> mz;
    private static Dictionary<string, int> na;
    private static Dictionary<string, int> nb;

    /// <summary>
    /// Finds the component lazily. The first read searches the scene with FindObjectOfType. Only if
    /// none exists does it create a new "NetworkManager" GameObject with the component and call
    /// DontDestroyOnLoad so it survives scene changes. A component found in the scene is returned
    /// without that call here.
    /// </summary>
    public static NetworkManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(NetworkManager)) as NetworkManager;
				
				if (_instance == null) {
					_instance = new GameObject("NetworkManager").AddComponent(typeof(NetworkManager)) as NetworkManager;
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Returns false when Unity reports no network. Outside the Intro scene it also calls
	/// GameManager.gm.InternetNo, so in Intro a sender that gets false just returns without showing
	/// anything.
	/// </summary>
	public bool InternetReachability()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			if (SceneManager.GetActiveScene().name != "Intro")
			{
				GameManager.gm.InternetNo ();
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Storing null rather than removing the key makes SessionCookieIsSet false and
	/// GetSessionCookie return null.
	/// </summary>
	public void ClearSessionCookie() {
		session_ident["Cookie"] = null;
	}

	public void SetSessionCookie(string s) {
		session_ident ["Cookie"] = s;
	}

	/// <summary>
	/// Returns the stored Hashtable itself, not a copy. Writing to it changes the cookie this class
	/// sends.
	/// </summary>
	public Hashtable SessionCookie { 
		get {
			return session_ident;
		}
	}

	public string GetSessionCookie() 
	{
		// The "as string" cast yields null when no cookie is stored or the entry is not a string.
		return session_ident ["Cookie"] as string;
	}

	public bool SessionCookieIsSet { 
		get {
			return session_ident ["Cookie"] != null;
		}
	}

	public string UserId()
	{
		// Id of the platform's local social user. Sign-up, login and the sign-up change send it as
		// m_id.
		return Social.localUser.id;
	}

	public string DeviceId()
	{
		string deviceId = "null";
		return deviceId;
	}

	public string ClaSaveId()
	{
		// LoginRecv treats an empty result from this read as "no id saved yet".
		string saveId = EncryptedPlayerPrefs.GetString ("userId");
		return saveId;
	}

	public void ClaSetId(string saveId)
	{ 
		EncryptedPlayerPrefs.SetString ("userId", saveId);
	}
	
	/// <summary>
	/// Coroutine that waits the given number of seconds and then dismisses the dialog with that id.
	/// It only runs when started through StartCoroutine.
	/// </summary>
	IEnumerator dissmiss( int id, float time )
	{
		yield return new WaitForSeconds( time );
		DialogManager.Instance.DissmissDialog( id );
	}

    //회원가입
    public void SignUpSender(string gid, string nick, string chuchun)
    {
        // SignUpRecv handles the reply. The values are sent as given, with no checks here.
        NetworkBase nb = NetworkBase.create(SignUpRecv, this);

        JSONObject o = new JSONObject();
        o.Add("CMDG", "member");
        o.Add("CMD", "SignUpId");
        o.Add("m_id", gid);
        o.Add("mi_name", nick);
		o.Add ("m_introducer", chuchun);
        
        nb.SendData(o);
    }
    //회원가입 완료
    void SignUpRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);

        // On 1, FirstDay is marked and login follows with the platform id. Each of the three known
        // negative codes shows its own intro failure text and reopens the sign-up popup. Any other
        // code produces no visible result here.
        int resultType = (int)obj["result"].Number;

        if (resultType == 1)
        {
            FirstDay = true;

            LoginSender(UserId());
        }
        else
        {
            if (resultType == -82)
            {
                //닉네임을 입력해주시기 바랍니다.
                GameDatabase.GetInstance().IntroSignFail(16);
                Singleton<GPGSMng>.GetInstance.SignUpPopUp();
            }
            else if (resultType == -83)
            {
                //올바르지 않은 닉네임입니다.
                GameDatabase.GetInstance().IntroSignFail(17);
                Singleton<GPGSMng>.GetInstance.SignUpPopUp();

            }
            else if (resultType == -84)
            {
                //초대 코드를 입력해주시기 바랍니다.
                GameDatabase.GetInstance().IntroSignFail(18);
                Singleton<GPGSMng>.GetInstance.SignUpPopUp();
            }
        }
    }

    //이미 가입된 아이디일 경우 추천인 정보 입력후.
    public void LoginSignUpChange(string nick, string chuchun)
    {
        // Same payload shape as SignUpSender but with CMD "SignUpChange". It also sends
        // m_device_id and takes m_id from UserId instead of from a parameter.
        NetworkBase nb = NetworkBase.create(LoginSignUpChangeRecv, this);

        JSONObject o = new JSONObject();
        o.Add("CMDG", "member");
        o.Add("CMD", "SignUpChange");
        o.Add("m_id", NetworkManager.Instance.UserId());
        o.Add("m_device_id", NetworkManager.Instance.DeviceId());
        o.Add("mi_name", nick);
        o.Add("m_introducer", chuchun);

        nb.SendData(o);
    }

    //이미 가입된 아이디일 경우 추천인 정보 입력 후 완료
    void LoginSignUpChangeRecv(JSONObject obj)
    {
        Debug.Log("LoginSignUpChangeRecv obj : " + obj);
        // Handles the reply like SignUpRecv except that it never sets FirstDay. Login after this
        // path therefore skips the first-user full upload and the forced boss dungeon reset.
        int resultType = (int)obj["result"].Number;

        if (resultType == 1)
        {
            LoginSender(UserId());
        }
        else
        {
            if (resultType == -82)
            {
                //닉네임을 입력해주시기 바랍니다.
                GameDatabase.GetInstance().IntroSignFail(16);
                Singleton<GPGSMng>.GetInstance.SignUpPopUp();
            }
            else if (resultType == -83)
            {
                //올바르지 않은 닉네임입니다.
                GameDatabase.GetInstance().IntroSignFail(17);
                Singleton<GPGSMng>.GetInstance.SignUpPopUp();

            }
            else if (resultType == -84)
            {
                //초대 코드를 입력해주시기 바랍니다.
                GameDatabase.GetInstance().IntroSignFail(18);
                Singleton<GPGSMng>.GetInstance.SignUpPopUp();
            }

        }
    }

    public void StartActivityIndicator()
    {
        // The style has to be set before StartActivityIndicator for the indicator to use it.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);

        Handheld.StartActivityIndicator();

    }

    public void StopActivityIndicator()
    {
        Handheld.StopActivityIndicator();
    }

    /// <summary>
    /// gid is only logged here. The request body comes from GetMemberInfo_JSONOBJECT.
    /// </summary>
    public void LoginSender(string gid)
    {
        Debug.Log("$$ ### LoginSender ### $$ : " + gid);
        
        NetworkBase nb = null;

        // A reply handler is attached only in the Intro scene. Elsewhere the request goes out with
        // a null handler, so its reply triggers no handling in this class.
        if (SceneManager.GetActiveScene().name == "Intro")
        {
            nb = NetworkBase.create(LoginRecv, this);
        }
        else
        {
            nb = NetworkBase.create(null, this);
        }

        JSONObject o = GetMemberInfo_JSONOBJECT();

        nb.SendData(o);
    }

    public int u_mIdx
    {
        get { return u_midx; }
        set { u_midx = value; }
    }

    /// <summary>
    /// On success this starts the post-login chain. It saves the user id, requests level info and
    /// events, stores member data, may upload everything for a first-day user, reloads locally
    /// saved data, fills userData0, resets the boss dungeon when a new day is detected, then
    /// requests the mailbox and registers push.
    /// </summary>
    void LoginRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);

        int resultType = (int)obj["result"].Number;

        if (resultType == 1)
        {
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                // When the platform service is not logged in, an existing saved id is kept and
                // only an empty one is replaced with DeviceId. When it is logged in, the platform
                // user id always overwrites the saved id.
                if (GPGServiceDataManager.CheckLogin() == false)
                {
                    string getSaveId = NetworkManager.Instance.ClaSaveId();

                    if (getSaveId == string.Empty)
                    {
                        string getNewSaveId = NetworkManager.Instance.DeviceId();
                        NetworkManager.Instance.ClaSetId(getNewSaveId);
                    }
                }
                else
                {
                    NetworkManager.Instance.ClaSetId(UserId());
                }

                Singleton<GPGSMng>.GetInstance.IntroLoadDataText(GameDatabase.GetInstance().IntroTextLoad(8));

                Singleton<GPGSMng>.GetInstance.user_id.text = NetworkManager.Instance.ClaSaveId();
            }
            LevelInfoSender();

            LoginData.getInstance().mNickname = obj["memberData"].Obj["mi_name"].Str;
            // m_idx arrives as a string. int.Parse throws if it is missing or not numeric, which
            // would stop the rest of this handler.
            u_mIdx = int.Parse(obj["memberData"].Obj["m_idx"].Str);


            EventSender();


            
            if (FirstDay)
            {
                Debug.Log(" $$ First User Server In Data Save");
                //첫 유저 가입시에 서버에 모든 유저 데이터를 강제로 딜리켜 넣습니다.
                FirstUserInfoAllSender();
            }


            //Save된 소량의 데이터를 Validation Check

            if (EncryptedPlayerPrefs.GetString("userAllData") != string.Empty)
            {
                byte[] encrypted = AesEncrypt.Instance.EncryptStringToBytes_Aes(EncryptedPlayerPrefs.GetString("userAllData"));
                GPGServiceDataManager.LoadPlayerPrefsDataLoad(encrypted);
            }


            // m_a 테이블 저장 
            for (int i = 0; i < 46; i++)
            {
                if (obj["memberData"].Obj["data" + i] != null)
                {
                    string str = obj["memberData"].Obj["data" + i].Str;
                    GameDatabase.GetInstance().DictionarySetData("userData0", i, str);
                }
            }

            GameDatabase.GetInstance().gInfoValue.InitPocketBallCount();


            //보스던전 초기화

            if (FirstDay)
            {
                BossDungeonReset();
            }
            else
            {
                // Server time arrives as seconds since the Unix epoch. Adding them to 09:00 on
                // 1970-01-01 gives wall time nine hours ahead of UTC. For example, 86400 becomes
                // 1970-01-02 09:00, whose Day is 2.
                string startTime = obj["system_time"].Number.ToString();

                DateTime d_1970 = DateTime.Parse("1970-01-01 09:00:00");

                DateTime d_System = d_1970.AddSeconds(double.Parse(startTime));


                // An all-zero lastLogin is treated as no previous login and forces a reset.
                // Otherwise only the day-of-month of lastLogin and of server time are compared,
                // and a difference resets the boss dungeon.
                if (obj["lastLogin"].Str == "0000-00-00 00:00:00")
                {
                    BossDungeonReset();
                }
                else
                {
                    int d_lastLogin = DateTime.Parse(obj["lastLogin"].Str).Day;
                    int d_System_ = d_System.Day;
                    if (d_lastLogin != d_System_)
                    {
                        BossDungeonReset();
                    }

                }

            }
            MailBoxListSender();


            Singleton<GPGSMng>.GetInstance.GCMPush();

            
        }
        else
        {
            // Code -92 suspends the account view. Code -90 walks a three-step flow through
            // signCount: the first reply opens the agreement popup, the second applies default
            // settings, and the third opens sign-up. signCount is not reset here, so later -90
            // replies do nothing.
            if (resultType == -92)
            {
                GameDatabase.GetInstance().UserAccountPause();
            }
            else if (resultType == -90)
            {
                signCount++;

                Debug.Log("signCount:" + signCount);

                switch (signCount)
                {
                    case 1:
                        Singleton<GPGSMng>.GetInstance.InformationAgreePopUp();
                        break;
                    case 2:
                        GameDatabase.GetInstance().DefaultSetting();
                        break;
                    case 3:
                        Singleton<GPGSMng>.GetInstance.SignUpPopUp();
                        break;
                    default:
                        break;
                }
            }
        }
    }

    ///////////////////////////////////////////city 관련 
    public void CityListSender()
    {
        // Every city change ends by calling this method. Its reply delivers the pending change to
        // the city manager.
        if (!InternetReachability())
        {
            return;
        }

        NetworkBase nb = NetworkBase.create(CityListRecv, this);

        JSONObject o = new JSONObject();
        o.Add("CMDG", "city");
        o.Add("CMD", "CityList");

        nb.SendData(o);
    }


    void CityListRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);
        
        int resultType = (int)obj["result"].Number;
        if (resultType == 1)
        {
            // An empty list leaves userData16 and the cached CityData unchanged.
            if (obj["CityList"].Array.Length == 0) {
            }
            else
            {
                // Levels of cities 13 and 14 go to slots 4 and 5 of "userData16". A city missing
                // from the list writes "0". EverlastingData runs only when at least one of the two
                // was found.
                bool insert13 = false;
                bool insert14 = false;
                for (int j = 0; j < obj["CityList"].Array.Length; j++)
                {
                    int c_city = int.Parse(obj["CityList"].Array[j].Obj["c_city"].Str);
                    int c_level = int.Parse(obj["CityList"].Array[j].Obj["c_level"].Str);

                    if (c_city == 13)
                    {
                        insert13 = true;
                        GameDatabase.GetInstance().DictionarySetData("userData16", 4, c_level.ToString());
                    }
                    else if (c_city == 14)
                    {
                        insert14 = true;
                        GameDatabase.GetInstance().DictionarySetData("userData16", 5, c_level.ToString());
                    }
                }

                if (!insert13)
                {
                    GameDatabase.GetInstance().DictionarySetData("userData16", 4, "0");
                }
                if (!insert14)
                {
                    GameDatabase.GetInstance().DictionarySetData("userData16", 5, "0");
                }
                if (insert13 || insert14)
                {
                    GameDatabase.GetInstance().gInfoValue.EverlastingData();
                }

                // Replaces the cached city list. CityUpdateSender, CityDeleteRecv and
                // City567DataUpdateRecv all read production times and city types from this cache.
                CityAbility.getInstance().CityData = obj["CityList"].Array;
            }

            if (SceneManager.GetActiveScene().name == "Game")
            {
                // Server time from this reply becomes mSvTime, which the city code uses as "now"
                // when computing production end times.
                long currentTime = (long)obj["system_time"].Number;
                mSvTime = currentTime;
                this.mSystem_time = currentTime;

                // The callback runs only while the city manager's GameObject is active. Even when
                // it is not, the pending type and the insert flag are cleared below.
                if (GameManager.CityMng.gameObject.activeSelf)
                {
                    // Only "levelUp", "firstCreate", "upFinish" and "instantUp" reset
                    // upFinish_cIdx. An empty or unknown type just restores the floor view and
                    // closes the loading screen.
                    switch (cityUpdataType)
                    {
                        case "levelUp":
                            GameManager.CityMng.CityUpgradeCompleate(cityUpdataType);
                            upFinish_cIdx = 0;
                            break;
                        case "firstCreate":
                            GameManager.CityMng.FloorState("default");
                            GameManager.CityMng.FirstCreateCounsum();
                            upFinish_cIdx = 0;
                            break;
                        case "upFinish":
                            GameManager.CityMng.CityCreateTimeSuccess(cityUpdataType, upFinish_cIdx);
                            upFinish_cIdx = 0;
                            break;
                        case "instantUp":
                            GameManager.CityMng.CityInstanSuccess(upFinish_cIdx);
                            upFinish_cIdx = 0;
                            break;
                        case "insert":
                            GameManager.CityMng.FloorState("default");
                            GameManager.CityMng.BuyFloorSuccess();
                            break;
                        case "delete":
                            GameManager.CityMng.CityDestructionComplete();
                            break;
                        default:
                            GameManager.CityMng.FloorState("default");
                            GameManager.gm.LoadingClose();
                            break;
                    }

                }

                cityUpdataType = string.Empty;
                CitySenderState = false;
                
            }
            else if (SceneManager.GetActiveScene().name == "Intro")
            {


                Singleton<GPGSMng>.GetInstance.IntroLoadDataText(GameDatabase.GetInstance().IntroTextLoad(8));

                // With no cities in Intro, one building is inserted as index 1, city 0, level 0.
                // CityInsertRecv then calls this method again. The list is now non-empty, so the
                // flow moves on to NewJewelryListSender.
                if (obj["CityList"].Array.Length == 0)
                {
                    CityInsert(1, 0, 0, "insert");
                }
                else
                {
                    cityUpdataType = string.Empty;

                    //인트로 씬에서 조각 업그레이드.
                    NewJewelryListSender();
                }
            }
        }
    }


    /// <summary>
    /// 건물 추가 패킷 삽입
    /// </summary>
    /// <param name="cIdx">건물 고유코드</param>
    /// <param name="cCity">c니티 타입 (몇번째 도시인지)</param>
    /// <param name="cLevel"></param>
    /// <param name="sendType"></param>
    public void CityInsert(int cIdx, int cCity, int cLevel, string sendType)
    {

        // Only one insert may be in flight. The flag is cleared when the follow-up CityListRecv
        // runs in Game, or directly in CityInsertRecv in Intro or on a failed reply.
        if (CitySenderState)
        {
            return;
        }

        if (!InternetReachability())
        {
            return;
        }

        NetworkBase nb = NetworkBase.create(CityInsertRecv, this);
        JSONObject o = new JSONObject();

        // Keeps the first pending type when a change is already waiting for its refresh.
        if (cityUpdataType == string.Empty)
        {
            cityUpdataType = sendType;
        }
        o.Add("CMDG", "city");
        o.Add("CMD", "CityInsert");
        o.Add("c_idx", cIdx.ToString());
        o.Add("c_city", cCity.ToString());
        o.Add("c_level", cLevel.ToString());
        // A new building starts with zero build time and zero production time.
        o.Add("c_build_time", "0");
        o.Add("c_time", "0");

        nb.SendData(o);
        CitySenderState = true;
    }


    void CityInsertRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);

        int resultType = (int)obj["result"].Number;

        if (resultType == 1)
        {
            // In Game, the refresh reply resets CitySenderState and dispatches the "insert"
            // callback. The loading screen is closed right away, without waiting for that reply.
            if (SceneManager.GetActiveScene().name == "Game")
            {
                CityListSender();


                GameManager.gm.LoadingClose();
            }
            else if (SceneManager.GetActiveScene().name == "Intro")
            {
                CitySenderState = false;
                CityListSender();
            }

        }
        else
        {
            CitySenderState = false;
            GameDatabase.GetInstance().gInfoValue.PSD_Fail();
        }
    }


    /// <summary>
    /// ci_updateSender
    /// </summary>
    /// <param name="cIdx">고유 공방 번호.</param>
    /// <param name="cCity">도시 번호.</param>
    /// <param name="cLevel">레벨.</param>
    /// <param name="sendType">Send type. Attribute prop</param>
    public void CityUpdateSender(int cIdx, int cCity, int cLevel, string sendType)
    {

        if (!InternetReachability())
        {
            return;
        }

        // Counted before sending so CityUpdateRecv can tell when the last of several upFinish
        // replies has arrived.
        if (sendType == "upFinish")
        {
            updateCount++;
        }

        NetworkBase nb = NetworkBase.create(CityUpdateRecv, this);
        JSONObject o = new JSONObject();

        if (cityUpdataType == string.Empty)
        {
            cityUpdataType = sendType;
        }
        Debug.Log(" CityUpdate " + cIdx + "," + cCity + "," + cLevel + ", sendType :" + sendType);
        o.Add("CMDG", "city");
        o.Add("CMD", "CityUpdate");
        o.Add("c_idx", cIdx.ToString());
        o.Add("c_city", cCity.ToString());
        o.Add("c_level", cLevel.ToString());

        Boomlagoon.JSON.JSONArray cityList = CityAbility.getInstance().CityData;

        //건설시간..새로 지을때와 업그래이드 할때 업데이트 해준다.

        long cityInstanceTime = 0;

        switch (sendType)
        {
            // New or upgrading buildings send c_build_time -1. For a levelUp above level 1 in a
            // free-producing city, the cached c_time of the first entry with the same c_city is
            // sent unchanged. Otherwise c_time is 0.
            case "levelUp":
            case "firstCreate":
                o.Add("c_build_time", "-1");
                if (sendType == "firstCreate")
                {
                    o.Add("c_time", 0);
                }
                else if (sendType == "levelUp")
                {
                    //이전에 업그레이드 한 가게가 생산을 시작했었으면, 0 , 생산된건 있지만 업그레이드는 하는 중이면
                    //이전 c_time을 그대로
                    if (cLevel > 1)
                    {
                        if (CityAbility.getInstance().FreeProducedCity(cCity))
                        {
                            for (int pInt = 0; pInt < cityList.Length; pInt++)
                            {
                                int cc_city = int.Parse(cityList[pInt].Obj["c_city"].Str);
                                if (cc_city == cCity)
                                {
                                    cityInstanceTime = long.Parse(cityList[pInt].Obj["c_time"].Str);
                                    o.Add("c_time", cityInstanceTime);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            o.Add("c_time", 0);
                        }
                    }
                    else
                    {
                        //1레벨 업그레이드
                        o.Add("c_time", 0);
                    }
                }
                break;
            // Finishing a build sets c_build_time 0. For a free-producing city the full cycle end
            // is mSvTime plus 60 times the minutes in row cLevel-1 of "city_ability_" followed by
            // (cCity-1). For example, city 5 at level 3 reads row 2 of city_ability_4; if that row
            // is 30 and mSvTime is 1000000, the end is 1001800.
            case "upFinish":
            case "instantUp":
                upFinish_cIdx = cIdx;
                o.Add("c_build_time", 0);
                if (CityAbility.getInstance().FreeProducedCity(cCity))
                {
                    // GameDatabase.sb is a shared StringBuilder, so it is emptied before each
                    // reuse.
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string cityAbilityFile = GameDatabase.sb.Append("city_ability_").Append(cCity - 1).ToString();
                    string insTime = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(cityAbilityFile)[cLevel - 1];
                    long abilityTime = mSvTime + (long.Parse(insTime) * 60);

                    for (int cInfo = 0; cInfo < cityList.Length; cInfo++)
                    {
                        int cc_city = int.Parse(cityList[cInfo].Obj["c_city"].Str);
                        if (cc_city == cCity)
                        {
                            cityInstanceTime = long.Parse(cityList[cInfo].Obj["c_time"].Str);
                            // A stored time of 0 takes the full cycle end. A stored time later
                            // than that end is pulled back to it, and the cache is updated. For
                            // example, stored 1005000 becomes 1001800, while stored 1001000 is
                            // kept as it is.
                            if (cityInstanceTime == 0)
                            {
                                o.Add("c_time", (double)abilityTime);
                            }
                            else
                            {
                                long cityTime = 0;
                                if (cityInstanceTime > abilityTime)
                                {
                                    cityTime = abilityTime;
                                    o.Add("c_time", (double)cityTime);
                                    CityAbility.getInstance().CityData[cInfo].Obj["c_time"] = cityTime.ToString();
                                }
                                else
                                {
                                    o.Add("c_time", (double)cityInstanceTime);
                                    CityAbility.getInstance().CityData[cInfo].Obj["c_time"] = cityInstanceTime.ToString();
                                }
                            }
                            break;
                        }
                    }
                }
                else
                {
                    o.Add("c_time", 0);
                }
                break;
        }

        nb.SendData(o);
    }

    void CityUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);
        
        int resultType = (int)obj["result"].Number;

        if (resultType == 1)
        {
            if (SceneManager.GetActiveScene().name == "Game")
            {
                // Every successful reply in Game lowers updateCount, whatever its type. "upFinish"
                // refreshes only once the count reaches zero or below, then forces the type back
                // to "upFinish" and zeroes the count. The other listed types refresh on each
                // reply, and unlisted types do not refresh.
                updateCount--;

                switch (cityUpdataType)
                {
                    case "levelUp":
                        CityListSender();
                        break;
                    case "firstCreate":
                        CityListSender();
                        break;
                    case "upFinish":
                        if (updateCount <= 0)
                        {
                            cityUpdataType = "upFinish";
                            CityListSender();
                            updateCount = 0;
                        }
                        break;
                    case "instantUp":
                        CityListSender();
                        break;
                }

            }
        }
        else
        {
            GameDatabase.GetInstance().gInfoValue.PSD_Fail();
        }

    }


    //일반 삭제 업데이트
    public void CityDelete(int cIdx)
    {
        if (!InternetReachability())
        {
            return;
        }

        NetworkBase nb = NetworkBase.create(CityDeleteRecv, this);

        // Deletion goes through the CityUpdate command with city, level and both times set to 0.
        JSONObject o = new JSONObject();
        o.Add("CMDG", "city");
        o.Add("CMD", "CityUpdate");
        o.Add("c_idx", cIdx);
        o.Add("c_city", 0);
        o.Add("c_level", 0);
        o.Add("c_time", 0);
        o.Add("c_build_time", 0);

        delete_cIdx = cIdx;
        nb.SendData(o);
    }

    void CityDeleteRecv(JSONObject obj)
    {
        RecvLog (MethodInfo.GetCurrentMethod().Name, obj);

        int resultType = (int)obj["result"].Number;

        if (resultType == 1)
        {
            // Makes the next CityListRecv call CityDestructionComplete, whatever type was pending
            // before.
            cityUpdataType = "delete";

            if(SceneManager.GetActiveScene().name == "Game")
            {
                // The city type is read from the cached list before the refresh replaces it. A
                // building not found leaves dc_city at 0, so no city ability update is sent.
                int dc_city = 0;

                Boomlagoon.JSON.JSONArray cityList = CityAbility.getInstance().CityData;

                for (int i = 0; i < cityList.Length; i++)
                {
                    int cc_idx = int.Parse(cityList[i].Obj["c_idx"].Str);
                    if (cc_idx == delete_cIdx)
                    {
                        dc_city = int.Parse(cityList[i].Obj["c_city"].Str);
                        break;
                    }
                }

                // Deleting a city-2 building sends heart max 1 with upType "delete". Deleting a
                // city-3 building sends 1800.
                switch (dc_city)
                {
                    case 2:
                        Instance.City2AbilityUpdate(1,"delete");
                        break;
                    case 3:
                        Instance.City3AbilityUpdate(1800);
                        break;


                }
            }

            CityListSender();
        }
        else
        {
            GameDatabase.GetInstance().gInfoValue.PSD_Fail();
        }

    }


    //마을에서 아뎀갖고 쿨탕하기
    public void CityGetFreeItemUpdate(int cIdxNum, int cCityNum)
    {

        // Stores the building and city for the reply handler before anything is checked. For a
        // city that is not free-producing, no building fields are added to the request.
        NetworkBase nb = NetworkBase.create(City567DataUpdateRecv, this);



            fp_getReward_cIdx = cIdxNum;
            fp_getReward_cCity = cCityNum;

            JSONObject o = new JSONObject();
            o.Add("CMDG", "city");
            o.Add("CMD", "CityUpdate");

            if (CityAbility.getInstance().FreeProducedCity(cCityNum))
            {
                // A null result stops the method before sending. Slot 0 says whether a building
                // exists, and slots 2 to 5 hold its index, city, level and build time.
                object[] allCityItems = CityAbility.getInstance().CityBuildingExistence(cCityNum);
                
                if (allCityItems == null)
                {
                    return;
                }

                bool existBuild = (bool)allCityItems[0];
                if (existBuild)
                {
                    int mz_idx = (int)allCityItems[2];
                    int mz_c_city = (int)allCityItems[3];

                    int mz_c_level = (int)allCityItems[4];
                    long mz_c_build_time = (long)allCityItems[5];

                    // A building with a pending build time and a level of 0 or less sends nothing.
                    if (mz_c_build_time > 0)
                    {
                        if (mz_c_level <= 0)
                        {
                            return;
                        }
                    }


                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);

                    string cityAbilityFile = GameDatabase.sb.Append("city_ability_").Append(mz_c_city - 1).ToString();
                    string insTime = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(cityAbilityFile)[mz_c_level - 1];

                    // Collecting restarts production, so the new c_time is now plus one full cycle
                    // for the building's current level.
                    long abilityTime = Instance.mSvTime + (long.Parse(insTime) * 60);

                    o.Add("c_idx", (double)mz_idx);
                    o.Add("c_city", (double)mz_c_city);
                    o.Add("c_level", (double)mz_c_level);
                    o.Add("c_build_time", (double)mz_c_build_time);
                    o.Add("c_time", (double)abilityTime);
                }
            }

            nb.SendData(o);


    }



    void City567DataUpdateRecv(JSONObject obj)
    {
        Instance.RecvLog(MethodInfo.GetCurrentMethod().Name, obj);
        
        int resultType = (int)obj["result"].Number;

        if (resultType == 1)
        {
            Boomlagoon.JSON.JSONArray cityList = CityAbility.getInstance().CityData;

            // Applies the same cycle end to the cached entry so the local timer matches what was
            // sent, with no need to refetch the list.
            for (int i = 0; i < cityList.Length; i++)
            {
                int rt_c_idx = int.Parse(cityList[i].Obj["c_idx"].Str);
                if (rt_c_idx == fp_getReward_cIdx)
                {

                    int ut_c_city = int.Parse(cityList[i].Obj["c_city"].Str);
                    int ut_c_level = int.Parse(cityList[i].Obj["c_level"].Str);

                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);

                    string cityAbilityFile = GameDatabase.sb.Append("city_ability_").Append(ut_c_city - 1).ToString();
                    string insTime = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(cityAbilityFile)[ut_c_level - 1];

                    long abilityTime = Instance.mSvTime + (long.Parse(insTime) * 60);

                    CityAbility.getInstance().CityData[i].Obj["c_time"] = abilityTime.ToString();
                    break;
                }
            }

            // The item is granted and the collection state is released only after the server
            // accepts the update. A failure shows a notice and also releases the state.
            GameManager.CityMng.FreeItemItemAdd(fp_getReward_cIdx, fp_getReward_cCity);

            fp_getReward_cIdx = 0;
            fp_getReward_cCity = 0;
            GameManager.CityMng.CityFreeItemGetState = false;
        }
        else
        {
            GameManager.gm.NotiTextPopUp((int)NotiCodePT.SilverMiningDinnFail, null, ButtonTag.TapCloseButton, false );
            //수령불가 메세지 보임.
            GameManager.CityMng.CityFreeItemGetState = false;
        }

    }


    public void City2DeleteDgInCountCounsum(int dIdx)
    {
        if (!InternetReachability())
        {
            return;
        }

        // Each dungeon-entry request adds one to the count. Member data is reloaded only after the
        // last reply succeeds. A failed reply lowers the count as well.
        c2DeleteRecvCnt++;

        NetworkBase nb = NetworkBase.create(City2DeleteDgInCountCounsumRecv, this);

        JSONObject o = new JSONObject();
        o.Add("CMDG", "dungeon");
        o.Add("CMD", "DungeonEnter");
        o.Add("dg_idx", dIdx);

        nb.SendData(o);
    }

    void City2DeleteDgInCountCounsumRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);

        int resultType = (int)obj["result"].Number;

        if (resultType == 1)
        {
            c2DeleteRecvCnt--;
            // Member data is reloaded and DayDungeonCurrent["in_cnt"] is set to 1 only when the
            // last outstanding entry succeeds. A failure closes the loading screen without
            // reloading.
            if (c2DeleteRecvCnt <= 0)
            {
                Instance.GetMemberData();
                GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent["in_cnt"] = 1;
            }
        }
        else
        {
            c2DeleteRecvCnt--;
            GameManager.gm.LoadingClose();
        }
    }


    public void City2AbilityUpdate(int dg_heart_maxUp, string upType = "")
    {
        if (!InternetReachability())
        {
            return;
        }
        NetworkBase nb = NetworkBase.create(City2AbilityUpdateRecv, this);

        JSONObject o = new JSONObject();
        o.Add("CMDG", "member");
        o.Add("CMD", "ProfileChange");
        // Sends the current sword slot level together with the new heart maximum in the same
        // ProfileChange request.
        o.Add("mi_sword_item_slot", jry_invenLv);
        o.Add("mi_heart_max", dg_heart_maxUp);

        // Records upType for City2AbilityUpdateRecv. The default "" replaces any earlier value.
        c2UpdateType = upType;

        nb.SendData(o);
    }
}
