/*
 * Sets up the game manager at scene start, keeps saved player values in range and manages the
 * magic and mind finger boosts. Awake clamps stored numbers through MaxValueCheck, fixes frame
 * rate and resolution, and creates the scene's objects. Start then seeds random effect offsets,
 * starts the save and session coroutines, restores ticket speed buffs and both finger states, and
 * schedules play-time analytics events. OnApplicationPause sends user data on pause, and on resume
 * either rechecks Google login or resaves and reconnects. Each finger starts from a permanent
 * purchase, a timed period item or a stored video-free count, and a video reward can grant a free
 * one at most once per hour for each finger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using ScottGarland;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Shared by every caller in the class, so call StringBuilderRemove before building a string;
    /// otherwise leftover text from an earlier use ends up at the front.
    /// </summary>
    public static StringBuilder sb = new StringBuilder();

    public static void StringBuilderRemove() { sb.Remove(0, sb.Length); }

    public static SwordDataMng sDM = new SwordDataMng();

    public static List<int> MapMoveEndCnt = new List<int>();
    public static List<BigInteger> list_skill2_coin = new List<BigInteger>();
    public static List<GameObject> popup_Tap_LIST = new List<GameObject>();
    public static List<GameObject> popupLIST = new List<GameObject>();
    public static List<FamilyMng> mFamilyMng = new List<FamilyMng>();

    #region 과금 아이템 (쿠폰)

    public InAppExpendState_0 ia_expend0 = InAppExpendState_0.OFF;
    public InAppExpendState_1 ia_expend1 = InAppExpendState_1.OFF;
    public InAppExpendState_2 ia_expend2 = InAppExpendState_2.OFF;
    public InAppExpendState_3 ia_expend3 = InAppExpendState_3.OFF;

    #endregion

    public KANGTA_State K_s = KANGTA_State.OFF;

    public GRIGI_State G_s = GRIGI_State.OFF;

    public ClickState C_s = ClickState.OFF;

    public List<MonsterObjectMng> now_MonsterObjList = new List<MonsterObjectMng>();

    private GameObject[] swordupg_shakeSpr = new GameObject[2];

    #region 보스던전 보상

    /// <summary>
    /// Filled when the boss dungeon key popup is first created: entry 0 is the title, entry 1 the
    /// "x" count and entry 2 the bottom text.
    /// </summary>
    [SerializeField]
    private UILabel[] bdKey_text = new UILabel[3];

    #endregion

    #region 무료 핑거

    /// <summary>
    /// Index 0 is the magic finger and index 1 the mind finger. An entry is set when a video grants
    /// that finger for free and is cleared one hour later by its coroutine, so it blocks a second
    /// grant in the meantime. It lives only in memory.
    /// </summary>
    private bool[] FreeFinger1Houe = new bool[2];

    private ButtonMng[] bd_inKey_btn = new ButtonMng[2];

    /// <summary>
    /// Index 0 holds the magic finger button and index 1 the mind finger button; each is hidden
    /// while its free or period finger runs.
    /// </summary>
    [HideInInspector]
    public GameObject[] object_mFinger_btn = new GameObject[3];
    private bool keyDownUp = true;

    #endregion

    [HideInInspector]
    public float EquipSenderTime = 2f;
    [HideInInspector]
    public float StatSenderTime = 2f;
    [HideInInspector]
    public float PdPSenderTime = 2f;

    private int bd_time = 60;

    private List<long> eqPlusDmgPrice = new List<long>();

    private int[] bottom_skOnOff = new int[3];

    /// <summary>
    /// Matches the 480 by 800 resolution that Awake forces on screens no larger than 768 by 1024.
    /// </summary>
    private float mUIWidth = 480f;
    private float mUIHeight = 800f;
    private float mScreenWidth = Screen.width;
    private float mScreenHeight = Screen.height;

    List<InPocket> create_defalt_pocket = new List<InPocket>();
    List<InPocket> create_boss_pocket = new List<InPocket>();    

    public List<PocketBallThrow> pocketAttackThrow = new List<PocketBallThrow>();
    public List<UISprite> pocketAttackSpr = new List<UISprite>();

    private UILabel[] video_level_reward = new UILabel[3];

    List<GameObject> pocketdefalt_List = new List<GameObject>();
    List<GameObject> pocketboss_List = new List<GameObject>();

    private long friendShareTime = 5;

    float petattacktime = 1f;
    public float attacktime = 1f;
    /// <summary>
    /// Starts at 1 and is shortened in Awake when relic 11 is active.
    /// </summary>
    private float attacktimesave = 1f;

    #region 보스던전 보상
    private UILabel[] bd_end_reward_deco = new UILabel[2];
    private UILabel[] bd_end_reward_rel = new UILabel[2];

    private long[] bd_nowPointKip = new long[2];

    private long[] bd_GetKipReward = new long[2];

    private UILabel[] bd_reward_deco = new UILabel[2];
    private UILabel[] bd_reward_rel = new UILabel[2];
    #endregion

    private int bossCreateBackMnum = 100;

    private List<int> tempNowFourMonster = new List<int>();

    private List<int> monRanShake = new List<int>();

    private string tempBossRebTimeStr = string.Empty;

    int nextTchAddCnt = 1;

    private List<int> rndDrop = new List<int>();

    private List<int> meter_mk_item = new List<int>();
    private List<int> rndMakingItem = new List<int>();

    private Vector3 v3_dropPSG = Vector3.zero;

    private float bossfail_momlineBox_min = 100f;

    List<int> temp_monCnt = new List<int>();

    private Vector3 fntMonsterBackPos = new Vector3(300f, 0);

    Transform[] object_field_touch_drop = new Transform[3];

    UILabel[] lab_drop_rwd_p = new UILabel[3];
    UILabel[] lab_drop_rwd_s = new UILabel[3];
    UILabel[] lab_drop_rwd_g = new UILabel[3];

    Vector3[] defaltBoxPos = new Vector3[] {
        new Vector3(-75f, 43f),
        new Vector3(0f, 43f) };

    private List<int> list = new List<int>();
    private List<int> temp = new List<int>();

    #region 컨트롤 버튼 애니메이션 위치 유지 : 하단 버튼 위치 가변형.

    private Vector2[] bottomPos = { 
                                      new Vector2(-120f, -10f),
                                      new Vector2(-40f, -10f),
                                      new Vector2(40f, -10f),
                                      new Vector2(120f, -10f),
                                      new Vector2(120f, -10f)
                                  };

    private Vector2[] nextBottomGrayPos = {
                                              new Vector2(0f, -10f),
                                              new Vector2(40f, -10f),
                                              new Vector2(80f, -10f),
                                              new Vector2(120f, -10f),
                                              new Vector2(120f, -10f)
                                          };

    private Vector2[] nextBottomBoxX = {
                                           new Vector2(340f, 55f),
                                           new Vector2(270f, 55f),
                                           new Vector2(50f, 50f),
                                           new Vector2(155f, 55f),
                                           new Vector2(70f, 55f)
                                       };

    private int[] nextBottomSprX = {
                                       490,
                                       370,
                                       240,
                                       120,
                                       120
                                   };

    /// <summary>
    /// Ascending thresholds with one entry for each of the five bottom tab slots.
    /// </summary>
    public int[] unLockMeter = {
                                   10,
                                   50,
                                   135,
                                   250,
                                   405
                               };

    private Vector2 defBottomBox = new Vector2(70f, 55f);

    GameObject[] tapUnLockList = new GameObject[5];
    GameObject[] tapUnLockMoveTapBtn = new GameObject[5];

    #endregion

    #region 리뷰 팝업
    [HideInInspector]
    public object[] review_mReward = new object[6];
    #endregion

    private UILabel[] upgradeResultTxt = new UILabel[4];

    private GameObject[] sword_upgrad_expl = new GameObject[3];

    private UISprite upgradeResultBg = new UISprite();

    public float timeSkillOne = -1;

    public float timeSkillTwoo = -1;

    private float itemAttackSpd = -1;

    private float itemAttackPowerX2 = -1;

    #region 보스 던전 정보창 조정

    private Vector3[] bInfoV3 = new Vector3[] {
                                                  new Vector3(0,-225,0),
                                                  new Vector3(0,-230,0),
                                                  new Vector3(0,-210,0),
                                                  new Vector3(0,-240,0),
                                                  new Vector3(0,-230,0)
                                              };

    #endregion

    private UILabel[] rbt_reward_pnt = new UILabel[5];
    private UILabel[] rbt_reward_deco_nt = new UILabel[7];

    private Dictionary<int, int> temp_rebirth = new Dictionary<int, int>();

    private List<int> tempKey = new List<int>();

    public GameObject[] object_expend_mainActive = new GameObject[4];

    [SerializeField]
    private GameObject[] object_expend_resultActive = new GameObject[4];
    private UILabel[] object_expend_resultCnt = new UILabel[4];
    private UILabel[] object_expend_resultOnOff = new UILabel[4];

    private float mc_fTime = 0.06f;
    private float seconds = 0.2f;

    private float bossFailFildTreasurePercent = 100f;

    private Dictionary<int, BigInteger> DayMonsterHp = new Dictionary<int, BigInteger>();

    /// <summary>
    /// Filled in Awake from a comma-separated text entry, so it holds one unit string per
    /// comma-separated piece.
    /// </summary>
    private List<string> MoneyStr = new List<string>();

    private UISprite[] spr_jbox_result = new UISprite[5];
    private UILabel[] lab_jbox_result = new UILabel[5];

    private Vector3[] JewelryTapPos = new Vector3[] { Vector3.zero, new Vector3(500f, 0f, 0f) };
    private Vector3[] JewelrySwordTapPos = new Vector3[] { Vector3.zero, new Vector3(500f, 0f, 0f) };

    private UISprite[] JewelryTap_In_BtnSpr = new UISprite[3];
    private UILabel[] JewelryTap_In_BtnLab = new UILabel[3];

    public Color[] JewelryColor = new Color[5];

    private Vector2[] SkillButtonPos = new Vector2[] { Vector2.zero, new Vector2(500f, 0f) };

    /// <summary>
    /// Static, so it outlives any single GameManager; index 0 is the magic finger effect and index
    /// 1 the mind finger effect.
    /// </summary>
    public static GameObject[] object_mFinger_eff = new GameObject[2];
    public static UISprite[] object_mFinger_spr = new UISprite[2];

    public static bool TutorialBool = false;

    public static List<GameObject> obj_Optimization = new List<GameObject>();

    public static GameObject InAppBuyOneDestroy = null;

    public static GameObject[] JewelryTap_In_List = new GameObject[3];

    /// <summary>
    /// Caps the relic point string at 19 digits before it can pass a long. Longer strings, and
    /// 19-digit strings that start with 9 or more, are replaced with 9000000000000000000, which is
    /// below long.MaxValue. For example, "9500000000000000000" is replaced, while
    /// "8999999999999999999" is kept.
    /// </summary>
    private void MaxRelicePoint()
    {
        int relicLength = GameDatabase.GetInstance().userDicData["userData0"][1].Length;
        bool overMax = relicLength > 19;
        // Only the leading digit is checked at exactly 19 characters. The string is assumed to
        // hold digits only, with no sign or leading zeros.
        if (relicLength == 19)
            overMax = int.Parse(GameDatabase.GetInstance().userDicData["userData0"][1][0].ToString()) >= 9;

        if (overMax)
            GameDatabase.GetInstance().userDicData["userData0"][1] = "9000000000000000000";
    }

    /// <summary>
    /// Clamps saved values read with int.Parse or long.Parse, which throw on any entry that is not
    /// a number. It must run after MaxSwordLevel is set in Awake, since both use the same cap of
    /// 260.
    /// </summary>
    private void MaxValueCheck()
    {
        var db = GameDatabase.GetInstance();

        long bestRecord = long.Parse(db.DictionaryGetData("userData14", 1));
        // Raises the stored value to the best record when it is lower. For example, 120 against a
        // record of 150 becomes 150; it is never lowered.
        if (long.Parse(db.DictionaryGetData("userData0", 25)) < bestRecord)
            db.DictionarySetData("userData0", 25, bestRecord.ToString());

        if (int.Parse(db.DictionaryGetData("userData0", 0)) >= 260)
            db.DictionarySetData("userData0", 0, "260");

        // These two entries are capped here and later floored at 1 by the last loop, so they end
        // in the range 1 to 100.
        int[] cappedAtHundred = { 4, 6 };
        foreach (int index in cappedAtHundred)
        {
            if (int.Parse(db.DictionaryGetData("userData4", index)) >= 100)
                db.DictionarySetData("userData4", index, "100");
        }

        int evoMaxLevel = db.gInfoValue.Equipment_KG_EvoMaxLevel;
        for (int index = 8; index <= 11; index++)
        {
            if (int.Parse(db.DictionaryGetData("userData4", index)) >= evoMaxLevel)
                db.DictionarySetData("userData4", index, evoMaxLevel.ToString());
        }

        for (int index = 0; index < 37; index++)
        {
            if (int.Parse(db.DictionaryGetData("userData7", index)) >= 200)
                db.DictionarySetData("userData7", index, "200");
        }

        // Copies the value through int.Parse, so a non-integer entry throws here rather than being
        // copied as text.
        int copiedValue = int.Parse(db.DictionaryGetData("userData0", 22));
        db.DictionarySetData("userData14", 2, copiedValue.ToString());

        for (int index = 0; index < 9; index++)
        {
            // The cap differs for each of the nine entries and comes from EverMaxLv for that
            // index.
            int current = int.Parse(db.DictionaryGetData("userData16", index));
            int maxLevel = db.gInfoValue.EverMaxLv(index);
            if (current > maxLevel)
                db.DictionarySetData("userData16", index, maxLevel.ToString());
        }

        // Runs after the caps, so entries 4 to 7 end at least 1; a stored 0 or a negative value
        // becomes "1".
        for (int index = 4; index < 8; index++)
        {
            if (int.Parse(db.DictionaryGetData("userData4", index)) <= 0)
                db.DictionarySetData("userData4", index, "1");
        }
    }

    /// <summary>
    /// Only type 1 grants keys; other types return without doing anything. The popup is created
    /// once, cached in bdKeyReward, and reused on later calls. Its labels are found by child object
    /// name, so renaming those children in the prefab leaves bdKey_text entries null.
    /// </summary>
    private void BossDungeonKeyGet(int type, int set_cnt)
    {
        if (type != 1)
            return;

        if (bdKeyReward == null)
        {
            GameObject popup = Instantiate<GameObject>(GameDatabase.LoadResourcesPrefab("popup_BossDungeonRewardKey"));
            popup.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(popup);
            bdKeyReward = popup;

            foreach (Transform child in popup.GetComponentsInChildren<Transform>())
            {
                if (child.name == "Label_title")
                    bdKey_text[0] = child.GetComponent<UILabel>();
                if (child.name == "Label_key_cnt")
                    bdKey_text[1] = child.GetComponent<UILabel>();
                if (child.name == "Label_key_bottom_text_1")
                    bdKey_text[2] = child.GetComponent<UILabel>();
            }
        }

        bdKey_text[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[221];
        StringBuilderRemove();
        // For set_cnt 3 the label reads "x3".
        bdKey_text[1].text = sb.Append("x").Append(set_cnt).ToString();
        bdKey_text[2].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[572];

        // The keys are added to consumable item 0 before the expendable popup refreshes, so
        // SetData shows the new count.
        GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(0, set_cnt);
        InAppPopUp_expend0.SetData();
        POPUP_OPEN(bdKeyReward);
    }

    /// <summary>
    /// Closes the popup that BossDungeonKeyGet opened.
    /// </summary>
    public void GetKeyCompleate()
    {
        POPUP_CLOSE(bdKeyReward, 0);
    }

    /// <summary>
    /// Pausing sends user info, and logs the quit event only when the pause was not caused by an ad
    /// view. Resuming clears the ad flag. If the option tab is open, it then rechecks login;
    /// otherwise, unless the ads popup is showing, it saves and runs the foreground sync. The
    /// background hack check flag is cleared in every case.
    /// </summary>
    public void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            NetworkManager.Instance.UserInfoSender();
            if (!Singleton<GPGSMng>.GetInstance.uADMng.ShowAdView)
                GameDatabase.GetInstance().AnalyticsCustomEvent("GameHomeQuit");
        }
        else
        {
            Singleton<GPGSMng>.GetInstance.uADMng.ShowAdView = false;

            if (optionTap.gameObject.activeSelf)
            {
                // The loading screen opened here is closed by GoogleLogOut or by the later network
                // flow.
                LoadingOpen("null");
                StartCoroutine(LoginStateCheck());
                NetworkManager.Instance.WeekMonth24HourGetMemberData();
            }
            else if (!object_PopUpAds.activeSelf)
            {
                LoadingOpen("null");
                GPGServiceDataManager.OnlyPrefabSave(0);
                NetworkManager.Instance.OnApplicationForground();
            }
        }

        GameDatabase.GetInstance().HackCheckBackgroundRef = false;
    }

    /// <summary>
    /// Exits at once without internet. Otherwise it checks Google login three times, one second
    /// apart, so a session that is still reconnecting after resume has time to report.
    /// WaitForSeconds counts scaled time, so a higher timeScale shortens the real wait.
    /// </summary>
    private IEnumerator LoginStateCheck()
    {
        if (!NetworkManager.Instance.InternetReachability())
            yield break;

        gLogOutTrue = GPGServiceDataManager.CheckLogin();
        yield return new WaitForSeconds(1f);
        gLogOutTrue = GPGServiceDataManager.CheckLogin();
        yield return new WaitForSeconds(1f);
        gLogOutTrue = GPGServiceDataManager.CheckLogin();

        // A fourth check runs here, so a logout found at this moment or on the third check leads
        // to GoogleLogOut.
        if (!GPGServiceDataManager.CheckLogin() || !gLogOutTrue)
        {
            Debug.Log("google Login # False #");
            gLogOutTrue = GPGServiceDataManager.CheckLogin();
            GoogleLogOut();
        }
        else
        {
            Debug.Log("google Login # True #");
            GPGServiceDataManager.OnlyPrefabSave(0);
            NetworkManager.Instance.OnApplicationForground();
        }
    }

    /// <summary>
    /// Returns false, and logs the player out, only when the active scene is named "Game" and
    /// Google login is gone; every other case returns true.
    /// </summary>
    public bool GpgsState()
    {
        if (SceneManager.GetActiveScene().name == "Game" && !GPGServiceDataManager.CheckLogin())
        {
            gm.GoogleLogOut();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sets the logout flag, deletes data through ClaDataDelete, shows notice 205 with the AppQuit
    /// button tag, and closes any loading screen left open by the resume path.
    /// </summary>
    public void GoogleLogOut()
    {
        gLogOutTrue = true;
        Singleton<GPGSMng>.GetInstance.ClaDataDelete();
        gm.NotiTextPopUp(205, null, ButtonTag.AppQuit, false);
        LoadingClose();
    }

    /// <summary>
    /// Runs on every Awake, so both auto-skill options are reset to 1 each launch.
    /// </summary>
    private void PlayerPrefDataInit()
    {
        PlayerPrefs.SetInt("option_autoskill", 1);
        PlayerPrefs.SetInt("optuon_autoskill_change", 1);
    }

    private void Awake()
    {
        gm = GetComponent<GameManager>();

        // Only screens that fit within 768 by 1024 are switched to 480 by 800 full screen; larger
        // screens keep their resolution.
        if (Screen.width <= 768 && Screen.height <= 1024)
            Screen.SetResolution(480, 800, true);

        NetworkManager.Instance.LoginSender(NetworkManager.Instance.UserId());
        StoryToonData.GetInstance().MyHighMeterStorySkip(NetworkManager.Instance.MyHighMeter());
        GameDatabase.GetInstance().gInfoValue.SwordRfnSetting();
        GameDatabase.GetInstance().gInfoValue.SwordStonPrcSetting();

        // vSync must be 0, because Unity ignores targetFrameRate while vSync is on.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;

        string[] moneyUnits = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[453].Split(',');
        MoneyStr.AddRange(moneyUnits);

        LocalNotification.CancelNotification(3);
        CostumeData.ChoCostumeAbility(true);
        PlayerPrefDataInit();
        GameDatabase.GetInstance().gInfoValue.SetOption();

        updateActionPause = true;
        gType = GameType.BasicGame;
        // Set before MaxValueCheck, which caps the stored sword level at the same 260.
        GameDatabase.GetInstance().gInfoValue.MaxSwordLevel = 260;
        MaxValueCheck();

        // Adds 40 zero entries so that index 11, read below, exists.
        for (int index = 0; index < 40; index++)
            GameDatabase.GetInstance().rDataReturn.rebrithValue.Add(0f);

        // Shortens the saved attack interval by the relic's fraction. If entry 11 held 0.2, the
        // value 1 would become 1 - 1 * 0.2 = 0.8.
        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(11))
            attacktimesave -= attacktimesave * GameDatabase.GetInstance().rDataReturn.rebrithValue[11];

        InstantiateObjectCreate();

        // The sword level is read after MaxValueCheck, so it is at most 260 when passed to the
        // jewelry property setup.
        int swordLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        GameDatabase.GetInstance().gInfoValue.SwordJewelryLevel();
        GameDatabase.GetInstance().gInfoValue.SwordO_JewelryProperty(swordLevel);
        GameDatabase.GetInstance().gInfoValue.SwordX_JewelryProperty(swordLevel);

        label_khc_name.text = LoginData.getInstance().mNickname;
    }

    /// <summary>
    /// Runs after Awake, when the saved values are already clamped and the objects already created.
    /// </summary>
    private void Start()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
        m_lastTime = Time.time;

        attackEffPos = new Vector3[20];
        // Twenty random offsets with x from -30 to 79 and y from -80 to 69, because the integer
        // Random.Range excludes its maximum.
        for (int index = 0; index < attackEffPos.Length; index++)
            attackEffPos[index] = new Vector3(UnityEngine.Random.Range(-30, 80), UnityEngine.Random.Range(-80, 70), 0f);

        attackMechanicEffPos = new Vector2[20];
        for (int index = 0; index < attackMechanicEffPos.Length; index++)
            attackMechanicEffPos[index] = new Vector2(UnityEngine.Random.Range(-200, 200), UnityEngine.Random.Range(-200, 200));

        TimeRewardSetting("init");
        StartCoroutine(AutoPrefabSave());
        Pet_root = GameObject.Find("PocketBall");
        GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(1);
        TnkFactoryMng.GetInstance().TnkStart();

        if (!GameDatabase.GetInstance().gInfoValue.sinopState)
            NaverCafeSdkHome();

        GameActionStart();
        // Invoke delays run on scaled time, so multiplying by timeScale keeps the real wait
        // roughly fixed while timeScale does not change. At timeScale 2, the delay is 0.5 scaled
        // seconds, about 0.25 real seconds.
        Invoke("LongTimeRewardCheck", Time.timeScale * 0.25f);

        // A stored value above 2 marks the review as already done, so the review popup is skipped.
        if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 14)) > 2)
            reviewComplete = true;

        if (NetworkManager.Instance.FirstDay)
        {
            FirstUserRewardPop();
            CalculationMoneySave("10000", 1, false);
        }

        StartCoroutine(SessionSenderData());
        // Both flags are set to 1 before TiemScaleStart runs.
        EncryptedPlayerPrefs.SetInt("TIME_SCALE_VIDEO_OF", 1);
        EncryptedPlayerPrefs.SetInt("TIME_SCALE_DIA_OF", 1);
        TiemScaleStart();
        IllustratorClass.IllustState();
        WeekMonthSetting();
        MagicFingerUseState();
        MindFingerUseState();
        AngelFingerUserState();
        NetworkManager.Instance.MapInfoUpdateSender();
        ToDayQuestClass.CompleteRewardNotic();

        // The cast truncates, so at timeScale 1.5 the delay is 450 scaled seconds, still about 300
        // real seconds.
        Invoke("PlayTime_5Minute", (int)(300f * Time.timeScale));
        Invoke("PlayTime_10Minute", (int)(600f * Time.timeScale));
        Invoke("PlayTime_30Minute", (int)(1800f * Time.timeScale));
        Invoke("PlayTime_1Hour", (int)(3600f * Time.timeScale));

        InGame_google_Achievement();
        GooglaLeaderBoardSend(false);
        NetworkManager.Instance.M10_RankScoreSender();
        FPO_IconButtoNRefresh();
    }

    private void PlayTime_5Minute()
    {
        GameDatabase.GetInstance().AnalyticsCustomEvent("PlayTime_5Minute");
    }

    private void PlayTime_10Minute()
    {
        GameDatabase.GetInstance().AnalyticsCustomEvent("PlayTime_10Minute");
    }

    private void PlayTime_30Minute()
    {
        GameDatabase.GetInstance().AnalyticsCustomEvent("PlayTime_30Minute");
    }

    private void PlayTime_1Hour()
    {
        GameDatabase.GetInstance().AnalyticsCustomEvent("PlayTime_1Hour");
    }

    /// <summary>
    /// Entry 12 below 100 shows the "_1" icon and 100 or more shows "_2". MakePixelPerfect resizes
    /// the NGUI sprite to the new image's native size.
    /// </summary>
    public void FPO_IconButtoNRefresh()
    {
        int fpoLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 12));
        ETC_SPRITE[5].spriteName = fpoLevel < 100 ? "icon_skill_info_4_1" : "icon_skill_info_4_2";
        ETC_SPRITE[5].MakePixelPerfect();
    }

    public void DayDiaBoxQuestViewRefresh()
    {
        for (int index = 0; index < ddb.Length; index++)
            ddb[index].MainViewQuestName();
    }

    /// <summary>
    /// The speed-20 week ticket turns that buff on. Without it, the buff is turned off only when
    /// both stored video and diamond time scales are 0 or less; otherwise the regular buffs are
    /// restored. Ticket time labels refresh only while the ads popup is open.
    /// </summary>
    public void WeekMonthSetting()
    {
        if (NetworkManager.Instance.m_week_Speed20Item)
        {
            DamageText("fps20low");
            tsBuff.WeekTicketGameSpeed20_ON();
        }
        else
        {
            int videoScale = EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO");
            int diaScale = EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA");
            if (videoScale <= 0 && diaScale <= 0)
                tsBuff.WeekTicketGameSpeed20_OFF();
            else
                tsBuff.BuffOnMng();
        }

        bool hasTicket = NetworkManager.Instance.m_week_Speed20Item || NetworkManager.Instance.m_mounth_VideoItem;
        if (hasTicket && object_PopUpAds.activeSelf)
        {
            for (int index = 0; index < aInit_cash.WeekMountTicketTime.Length; index++)
                aInit_cash.WeekMountTicketTime[index].TextAdd();
        }
    }

    /// <summary>
    /// Priority runs in this order: a permanent purchase, then the timed period item, then a stored
    /// video-free count. Only the period branch sets the MagicFinger flag. Both free paths hide the
    /// effect and button, then start the free finger after a short delay.
    /// </summary>
    public void MagicFingerUseState()
    {
        if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 15)) == 1)
        {
            StartMagicMindFinger("magic");
        }
        else if (NetworkManager.Instance.m_period_magicfinger)
        {
            GameDatabase.GetInstance().gInfoValue.MagicFinger = true;
            NGUITools.SetActive(object_mFinger_eff[0], false);
            NGUITools.SetActive(object_mFinger_btn[0], false);
            Invoke("StartMagicFingerFree", Time.timeScale * 0.1f);
        }
        else if (EncryptedPlayerPrefs.GetInt("VideoFreeMagicFinger") > 0)
        {
            NGUITools.SetActive(object_mFinger_eff[0], false);
            NGUITools.SetActive(object_mFinger_btn[0], false);
            Invoke("StartMagicFingerFree", Time.timeScale * 0.1f);
        }

        // The guard flag ensures the 0.12-second repeating auto-start is scheduled only once,
        // however often this is called.
        if (!mafigFingerCorutin)
        {
            InvokeRepeating("MagicFingerAutoStart", Time.timeScale * 0.12f, Time.timeScale * 0.12f);
            mafigFingerCorutin = true;
        }
    }

    /// <summary>
    /// Mirrors MagicFingerUseState for the mind finger, using entry 16, the period mind item, index
    /// 1 of the effect and button arrays, and its own guard flag.
    /// </summary>
    public void MindFingerUseState()
    {
        if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 16)) == 1)
        {
            StartMagicMindFinger("mind");
        }
        else if (NetworkManager.Instance.m_period_mindfinger)
        {
            GameDatabase.GetInstance().gInfoValue.MindFinger = true;
            NGUITools.SetActive(object_mFinger_eff[1], false);
            NGUITools.SetActive(object_mFinger_btn[1], false);
            Invoke("StartMindFingerFree", Time.timeScale * 0.1f);
        }
        else if (EncryptedPlayerPrefs.GetInt("VideoFreeMindFinger") > 0)
        {
            NGUITools.SetActive(object_mFinger_eff[1], false);
            NGUITools.SetActive(object_mFinger_btn[1], false);
            Invoke("StartMindFingerFree", Time.timeScale * 0.1f);
        }

        if (!mindFingerCorutin)
        {
            InvokeRepeating("MindFingerAutoStart", Time.timeScale * 0.12f, Time.timeScale * 0.12f);
            mindFingerCorutin = true;
        }
    }

    /// <summary>
    /// Rolls 0 to 99: below 10 (10 percent) may grant a free magic finger, 10 to 14 (5 percent) a
    /// free mind finger, and anything else grants nothing.
    /// </summary>
    public void VideoCompleteRandomFinger()
    {
        int roll = UnityEngine.Random.Range(0, 100);

        // On the first day at sword level 30 or more, the roll is forced once per key. The forced
        // 14 falls into the second branch (mind finger), and the forced 4 into the first branch
        // (magic finger).
        if (NetworkManager.Instance.FirstDay)
        {
            int level = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
            if (level >= 30 && EncryptedPlayerPrefs.GetInt("FirstUserRandomMagicFinger") == 0)
            {
                roll = 14;
                EncryptedPlayerPrefs.SetInt("FirstUserRandomMagicFinger", 1);
            }
            else if (level >= 30 && EncryptedPlayerPrefs.GetInt("FirstUserRandomMindFinger") == 0)
            {
                roll = 4;
                EncryptedPlayerPrefs.SetInt("FirstUserRandomMindFinger", 1);
            }
        }

        if (roll < 10)
        {
            // A grant needs no hourly lock and no permanent purchase for this finger.
            if (!FreeFinger1Houe[0] && int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 15)) == 0)
            {
                // Stores "0" when the key is empty, so the int.Parse below does not throw on a
                // fresh install.
                if (EncryptedPlayerPrefs.GetString("LocalPushMagicFinger") == string.Empty)
                    EncryptedPlayerPrefs.SetString("LocalPushMagicFinger", "0");

                int localPush = int.Parse(EncryptedPlayerPrefs.GetString("LocalPushMagicFinger"));
                int videoFree = EncryptedPlayerPrefs.GetInt("VideoFreeMagicFinger");
                // The grant happens only when no local push count, no video-free count and no
                // period item is active, so a running finger is never stacked.
                if (localPush <= 0 && videoFree <= 0 && !NetworkManager.Instance.m_period_magicfinger)
                {
                    VideoRandomMagicFinger();
                    StartCoroutine(MagicFingerVideoFreeNextTime());
                    FreeFinger1Houe[0] = true;
                }
            }
        }
        else if (roll < 15)
        {
            // Same gates as the magic branch, using entry 16, the mind finger keys and index 1 of
            // the lock array.
            if (!FreeFinger1Houe[1] && int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 16)) == 0)
            {
                if (EncryptedPlayerPrefs.GetString("LocalPushMindFinger") == string.Empty)
                    EncryptedPlayerPrefs.SetString("LocalPushMindFinger", "0");

                int localPush = int.Parse(EncryptedPlayerPrefs.GetString("LocalPushMindFinger"));
                int videoFree = EncryptedPlayerPrefs.GetInt("VideoFreeMindFinger");
                if (localPush <= 0 && videoFree <= 0 && !NetworkManager.Instance.m_period_mindfinger)
                {
                    VideoRandomMindFinger();
                    StartCoroutine(MindFingerVideoFreeNextTime());
                    FreeFinger1Houe[1] = true;
                }
            }
        }
    }

    /// <summary>
    /// Waits 3600 scaled seconds, about one real hour at a steady timeScale, then clears the magic
    /// finger's lock so another video can grant it.
    /// </summary>
    private IEnumerator MagicFingerVideoFreeNextTime()
    {
        yield return new WaitForSeconds(3600f * Time.timeScale);
        FreeFinger1Houe[0] = false;
    }

    /// <summary>
    /// Same one-hour lock release for the mind finger.
    /// </summary>
    private IEnumerator MindFingerVideoFreeNextTime()
    {
        yield return new WaitForSeconds(3600f * Time.timeScale);
        FreeFinger1Houe[1] = false;
    }

    /// <summary>
    /// Loads the named prefab, parents it under the popup root, resets its position, rotation and
    /// scale, and opens it.
    /// </summary>
    private void FingerInstPopUp(string fgr_instName)
    {
        GameObject popup = Instantiate<GameObject>(GameDatabase.LoadPrefab(fgr_instName));
        popup.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(popup);
        POPUP_OPEN(popup);
    }

    /// <summary>
    /// The count of 300 is stored before MagicFingerUseState runs, so that call takes the
    /// video-free branch, hides the button and starts the free finger. The notice popup then opens.
    /// </summary>
    private void VideoRandomMagicFinger()
    {
        EncryptedPlayerPrefs.SetInt("VideoFreeMagicFinger", 300);
        MagicFingerUseState();
        FingerInstPopUp("popup_video_free_magicfinger");
    }
}
