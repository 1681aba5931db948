using System;
using UnityEngine;   
using ScottGarland;


public partial class GameManager : MonoBehaviour {
	public const int ZERO = 0, ONE = 1, TWO = 2, THREE = 3, FOUR = 4, FIVE = 5, SIX = 6, SEVEN = 7, TEN = 10;
	
	//##################################################################################################################

	[SerializeField]
	private FPSDisplay fpsDisplay = null;

	/// <summary>
	/// This reference is assigned in the Inspector.
	/// </summary>
	public InternetChecker netCheck; //SandBox <-> ReleaseVer	
	public GameType gType;


	public Vector3[] vector3_Sword;
	/// <summary>
	/// SerializeField exposes a private field to the Inspector while keeping it hidden from other
	/// classes. These private fields rely on scene assignment, not on code.
	/// </summary>
	[SerializeField]
	private TweenScale swordBScale;
	[SerializeField]
	private GameObject gIAB_event;
	
	public MakingInData making_InDt;

	public SwordReinforceState rf_state;
	[SerializeField]
	private Camera ui_cam;	
	
	//##################################################################################################################
	//
	/// <summary>
	/// The animation_ Player : 캐릭터 이미지 - 애니메이션으로 처리 됩니다 
	/// </summary>
	public Animation animation_Player;
	/// <summary>
	/// The p equipment.
	/// </summary>
	public PlayerEquipment pEquipment;

	/// <summary>
	/// The T e s t_label. -- Sandbox test용 스텟 계산 표시
	/// </summary>
	public UILabel[] TEST_label;
	//
    public Transform[] trn_screenAttack;
    /// <summary>
    /// These are parallel to trn_screenAttack and spr_screenAttack, so one index selects the
    /// transform, animation and sprite of the same screen attack effect.
    /// </summary>
    public AttackSpriteEffect[] ani_screenAttack;
    public UISprite[] spr_screenAttack;
	
	//

	public IllustrationOpen illsu_tap;
	public IllustrationInit illust_init;
	
	
	public UISprite[] MskillBtn_KG_imange;
	/// <summary>
	/// The skill button sprites are public but the names are private. Both are parallel arrays
	/// indexed per skill button, so their lengths should match.
	/// </summary>
	[SerializeField]
		private UILabel[] mSkillBtn_Kg_Name;
		
	//#########################################################################################
	//				Get Sword	(SwordUpGrade   ###################################################
	//#########################################################################################
	public UILabel[] label_SwordView;
	/// <summary>
	/// The swords are split across three atlases by range. A sprite lookup has to pick the atlas
	/// that matches the sword's level or type before setting the sprite name.
	/// </summary>
	public UIAtlas atlas_sword_1_100;
	public UIAtlas atlas_sword_101_130;
	public UIAtlas atlas_sword_dungeon;
	public UISprite[] sprite_sword;
	
	/// <summary>
	/// Each channel is divided by 255f so byte-style 0–255 values map to Unity's 0–1 float range,
	/// for example 127/255f is about 0.498. Without the f suffix the division would be integer
	/// division and give 0. Alpha is given as 1.0f, so every entry is fully opaque.
	/// </summary>
	public Color[] color_SwordText = {new Color(127/255f,226/255f,96/255f,1.0f),new Color(107/255f,215/255f,253/255f,1.0f),new Color(166/255f,227/255f,118/255f,1.0f),new Color(254/255f,132/255f,175/255f,1.0f),new Color(243/255f,227/255f,103/255f,1.0f),new Color(218/255f,44/255f,94/255f,1.0f)};
	
	/// <summary>
	/// The Color_ critical. -- 데미지 치명타  Color 색상 값
	/// </summary>
	[SerializeField]
	private Color[] Color_Critical = {new Color(255/255f, 194/255f, 223/255f), new Color(226/255f, 205/255f, 161/255f), new Color(136/255f, 206/255f, 218/255f), new Color(176/255f,225/255f, 99/255f)};                                      
	
	//##################################################################################################################
	//
	/// <summary>
	/// The Dmg_ color effect.
	/// </summary>
	[SerializeField]
	private Color[] Dmg_ColoEffect = {new Color(164/255f, 231/255f, 0/255f, 1f), new Color(21/255f, 255/255f, 0/255f, 1f), new Color(255/255f, 0/255f, 51/255f, 1f)};
	/// <summary>
	/// The Dmg_ color grad top.
	/// </summary>
	[SerializeField]
	private Color[] Dmg_ColorGradTop = {new Color(255/255f, 255/255f, 255/255f, 1f), new Color(255/255f, 206/255f, 255/255f, 1f), new Color(0/255f, 255/255f, 0/255f, 1f)};
	                                                                                                 
	/// <summary>
	/// The gradient bottom colours sit alongside the effect and gradient top colours above. Each of
	/// the three arrays has three entries, so a damage style index should stay within 0 to 2 in all
	/// three.
	/// </summary>
	[SerializeField]                                                                                                                                   
	private Color[] Dmg_ColorGradBott = {new Color(0/255f, 143/255f, 18/255f, 1f), new Color(255/255f, 28/255f, 255/255f, 1f), new Color(24/255f, 0/255f, 255/255f, 1f)};
	
	//##################################################################################################################
	//
	//##################################################################################################################
	//
	[SerializeField]
	private Texture2D[] mapTxtList;
	/// <summary>
	/// Map textures and tile textures come in pairs, so keep each list the same length as its
	/// matching texture list.
	/// </summary>
	[SerializeField]
	private Texture2D[] mapTileTxtList;
	[SerializeField]
	private Texture2D[] bossMapTxtList;
	[SerializeField]
	private Texture2D[] bossMapTileTxtList;
	
	//##################################################################################################################
	//--일반 모드 던전 배경 이미지
	[SerializeField]
	private Texture2D[] map_day_dungeon;
	/// <summary>
	/// This pairs with map_day_dungeon by index.
	/// </summary>
	[SerializeField]
	private Texture2D[] map_tile_day_dungeon;
	
	//##################################################################################################################
	//--돈데이치킨 스테이지 체력 텍스트
	[SerializeField]
	private UILabel label_khc_hp;
	[SerializeField]
	private UILabel label_khc_name;
	
	
	//##################################################################################################################
	//
	public UIProgressBar uProg_khc_hp;
	public UIProgressBar uProg_bdInReward;
	
	//##################################################################################################################
	//--update프로그래스 바
	public UpdateProgressBar[] updateProgBar;
	/// <summary>
	/// The u prog bar. -- 히어로 프로그래스 바 / 특수 아이템 프로그래스 바(파이어 볼/스피드어 / 몬스터 체력 프로그래스 바
	/// </summary>
	public UIProgressBar[] uProgressBar;	
	 /// <summary>
	 /// The label timetxt. -- 특수 아이템 시간 텍스트
	 /// </summary>
	public UILabel[] label_uProgTimeTxt;
	
	//##################################################################################################################
	//
	/// <summary>
	/// The prog_ monster Hp. --  몬스터 체력 프로그래스 바 --- 보스 시간 프로그래스 바
	/// </summary>
	[SerializeField]
	private UIProgressBar prog_MonsterHp;
	[SerializeField]
	private UIProgressBar prog_BossTreasureHp;
	/// <summary>
	/// The label_ monster Hp. -- 몬스터 체력 텍스트 ---보스 시간 텍스트
	/// </summary>
	[SerializeField]
	private UILabel label_MonsterHp;
	[SerializeField]
	private UILabel label_MonsterName;
	[SerializeField]
	private UILabel label_BossTreasureTime;
	
	
	//##################################################################################################################
	//
	[SerializeField]
	private Transform[] trn_AttackEffect;
	/// <summary>
	/// This is parallel to trn_AttackEffect, so keep both array lengths equal in the Inspector.
	/// </summary>
	[SerializeField]
	private AttackSpriteEffect[] spr_AttackEffect;
	[SerializeField]
	private UISprite[] AttackSwordLvEffBg;

	//##################################################################################################################
	//
	//--탐색 텍스트
	[SerializeField]
	private ObjectITweener[] objITween;
	
	
	//##################################################################################################################
	[SerializeField]
	private GameObject topBuff_parent;
	[SerializeField]
	private UISprite[] topBuff;
	//##################################################################################################################
	[SerializeField]
	private GameObject[] ItemButtonEffect;
	[SerializeField]
	private GameObject[] object_buttonlock;
	[SerializeField]
	private UILabel[] label_bosspopText;
	[SerializeField]
	private UILabel[] label_skill_bottom_onoff;
	
	//##################################################################################################################
	//
	public Transform[] object_monMovePos;
	
	//지도 모드 - 타입별 어둑 + 요정 광업 + 보물 타이머 텍스트 표기
	public UILabel[] label_etc;
	
	//E.T.C 화면에서 포켓에 들어왔을때 날라가는 오브젝트 
	public GameObject[] object_pocketin;
	//E.T.C 화면에서 포켓에 들어왔을때 날라가는 이미지
	public UISprite[] sprite_pocketin;	
	//##################################################################################################################
	//
	/// <summary>
	/// The M ap move.  캐릭터가 몬스터에게 무는 동안 bool값
	/// </summary>
	public bool MapMove; //캐릭터가 몬스터에게 무는 동안is	
    /// <summary>
    /// Public pause flags are read by other parts of the partial class to suspend update actions.
    /// </summary>
    public bool updateActionPause;
	public bool illustPause;	

    /// <summary>
    /// This is parallel to damage_tween_label, one damage action per label.
    /// </summary>
    public AttackDamageAction[] attacoDamageAction;
    public UILabel[] damage_tween_label;    
	
	/// <summary>
	/// The game parent. 인게임 게임오브젝트 부모 Transform
	/// </summary>
	Transform gameParent;
	/// <summary>
	/// The game monster parent. 인게임 게임오브젝트 몬스터 부모 Transform
	/// </summary>
	Transform gameMosterParent;
	/// <summary>
	/// The game chart parent. 인게임 게임오브젝트 차트 부모 Transform
	/// </summary>
	Transform gameChartParent;	
	/// <summary>
	/// The game view_parent. -- 캐릭터 조각 상점 부모 Transform
	/// </summary>
	Transform gameView_parent;

	//##################################################################################################################
	//
	Transform gamebox;
	//##################################################################################################################
	static public Scroll_Mapping sMapping;

	public AttackSpriteEffect[] etc_sprEffect;
	
	//##################################################################################################################
	//Class : ObjectMangetr
	//
	//ETC Mode Objec Mng
	//#########################################################################################################
	//
	public GameObject[] ETC_GAMEOBJECT;	
	/// <summary>
	/// This is parallel to ETC_GAMEOBJECT by index.
	/// </summary>
	public Animation[] ETC_ANIMATION;
	public UISprite[] ETC_SPRITE;
	
	
	//####################################################################
	//
	public GameObject[] treasure_popup1; //보물 보상 팝업창 오브젝트
	
	/// <summary>
	/// The default box and the video box are alternative treasure boxes within the treasure popup.
	/// </summary>
	public GameObject treasure_defalt_box;
	public GameObject treasure_video_box;
	
	public UILabel label_treasure_reward_title1;//보물 보상 팝업창 타이틀 텍스트
	
	
	/// 보물 보상창들
	public UILabel[] label_treasure_reward_gold1;//--골드 보상 텍스트
	public UILabel[] label_treasure_reward_potion;//--포션 보상 텍스트
	public UILabel[] label_treasure_reward_ston;//--스톤 보상 텍스트
	public UILabel label_skillOne; //보물까기, 보물 션트 스킬에서 보상받는 골드 보상팝업창에의 텍스트 
	public UILabel[] label_skillOne2; //보물까기, 보물 션트 스킬에서 보상받는 골드 보상팝업창에의 텍스트 
	/// <summary>
	/// The skill reward coin uses BigInteger because the amounts can exceed the range of long,
	/// which the other gold fields use.
	/// </summary>
	BigInteger list_skill1_coin;
	public UILabel[] label_skillTwoo;


	public UILabel[] label_skillTwoo2;

	//--황금 샷건 스킬에서 보상받은 보물팝업창에서 배수 텍스트
	static  public TreasureAllReward treasure_AllReward;
	/// <summary>
	/// This is static while the other reward labels are instance fields, so it survives across
	/// scenes and instances and must be reassigned whenever a new popup is built.
	/// </summary>
	static public UILabel[] label_treasure_reward_gold2;
	//

	//
	//XmlMonsterManager 에서 쓰는 정보들
	//##################################################################################################################
	//
	public MonsterObjectMng now_MonsterObjMng;
	//#########################################################################################
	//
	/// <summary>
	/// The attack eff_pos.
	/// </summary>
	Vector3[] attackEffPos;

	Vector2[] attackMechanicEffPos;

	//##########################################################################################################################################
	//##################################################################################################################

	//#####################################################################################
	//
	UISprite spr_upgradesword;

	//#########################################################################################
	Animation ani_upgrade;
	/// <summary>
	/// Static fields belong to the type, not to one GameManager instance. A second GameManager in a
	/// scene would overwrite these shared popup references.
	/// </summary>
	static public GameObject obj_upgradeResultPop;
	//

	static public SwordReinforceIn srIn;
	static public TimeDelayObjectEnable tdoe_upgradeResultPop;
	//
	//#########################################################################################
	static public Notic _notic;
	/// <summary>
	/// The notice popup parts are static, so all code reaching GameManager shares one notice dialog
	/// and its yes/no buttons.
	/// </summary>
	static public GameObject OBJ_Notic;
	static public UILabel lab_conf_info; //Yes or No
	static public ButtonMng notic_no_button; //
	static public ButtonMng notic_ok_button;
	static public UISprite notic_title_bg;
	static public UILabel notic_no_text;
	static public UILabel notic_ok_text;
	//
	//아이템강화 - 달 보상 UI정보
	[SerializeField]
	private UISprite[] SwordJewelryInfo;
    [SerializeField]
    private GameObject bdKeyReward;

	//--판매 화면 로그아웃 상태를 true로
	public bool gLogOutTrue = false;
    //--ios 쿠폰 코드
    static public int iosCoupon = 0;


	#region >>> \"일쿠 보상 변수"
	[SerializeField]
	private DayDiaBoxQuestState[] ddb;
	
	#endregion
	
	#region >>> \"캐릭터 탭 돌보기 튜토리얼"
	bool mafigFingerCorutin = false;
	bool mindFingerCorutin = false;
	#endregion
	
	#region >>> \"마지막으로 접속한 시간"
	GameObject inst_word_map;
	bool city_Time_Notice;
	bool city_bTime_Notice;

	
	#endregion

	#region >>> 보스킬 보상 관련 변수
	GameObject bd_inKeyCheckpopup;
	UILabel bd_inKeyCnt;
	UILabel bd_inBtnText;
	UISprite bd_inkeyIcon;
	UILabel bd_inKeyNotic;
	#endregion >>> 보스킬 보상 관련 변수 EndRegion
	
	#region >>> \"아이템 UI변수"
	[SerializeField]
	private UISprite attackx2;
	[SerializeField]
	private UILabel attackx2_name;

	[SerializeField]
	private UISprite attackx5;
	[SerializeField]
	private UILabel attackx5_name;

	[SerializeField]
	private UILabel attack_speed_name;
	#endregion

	#region >>> \"ADS의 Instance변수"
	static public ADSInit aInit;
	static public ADSInit aInit_cash;
	#endregion


	#region >>> \"MakingShop의 Instance와 변수"
	static public MakingShopInit mkshopInit;
	static public MaterialBoxInit material_boxInit;
	static public ExpendablesShopInit expendInit;
	#endregion

	#region >>> \"Ads  를 통한  Pop Up"
	static public GameObject object_PopUpAds;
	#endregion 

		
	static public GameObject object_PopUpTalk;
	#region >>> \"캐릭터 상세보기"
	[SerializeField]
	private GameObject object_playerDetailInfo;
	#endregion

	#region >>> \"Option 변수-컷 수는 보고 정하자---"
	GameObject object_Option;
	/////////////////////////////////////////////////////////////
	public UILabel text_optionSound;
	public UISprite uspr_optionSound_bg;

	UILabel text_optionPush;
	UISprite uspr_optionPush_bg;
	UILabel text_optionAutoSkill;
	UISprite uspr_optionAutoSkill_bg;
	UILabel text_optionAutoSkillChange;
	UISprite uspr_optionAutoSkillChange_bg;
	#endregion
	GameObject random_treasure;//보물까기, 보물 순간이동 스킬에서 나오는 보물 상자
	TreasureRandom random_treasure_sc;
	//
	GameObject[] center_sword_eff;


	static public aFamilyCharacterMng aFmy_chrt_mng;
	static public GameObject Pet_root;
	#region "위치 재정렬 FingerMainViewSort 및 에인젤 버튼 텍스트"
	public static FingerMainViewSort fingerMV;
	public UILabel label_angelfinger;
	#endregion

	#region "튜토리얼"
    public static GameObject popup_quest;
    public static QuestInit popup_questInit;
    public static DayQuestInit popup_day_questInit;
    #endregion
	
	#region >>> "장비 재설정 , 유물 재생성"
	GameObject popup_Relice_Reb_Point;
	GameObject popup_Juven_Rwd_Point;
	UILabel Label_Relice_text;
	UILabel Label_Deco_text;
	#endregion

	#region >>> "장신구 신물 만들기"
	public static GameObject making_list;
	public static MakingPopUp making_popup;
	public static GameObject popup_MakingResult;
	public static MakingResultInfo making_RsltInfo;
	#endregion

    #region >>> "튜토리얼 전용"
    public static GameObject obj_Tutorial;
	#endregion 튜토리얼 전용 EndRegion

	#region >>> "장비 판매 전용"
	public static GameObject obj_ReliceSell;
    UILabel label_ReliceSellNotice;

	ButtonMng bmng_ok;
	#endregion >>> "장비 판매 전용 EndRegion"

	#region >>> "몬스터 색상 변경 전용"
	GameObject CenterSwordEffect;
	ParticleAnimator mCenterSwordColor;
	#endregion


    #region >>> "옵션 텝 On/Off"
    static public OptionTap optionTap;
    #endregion

    #region >>> "쿠폰 팝업창 --얘도 할당 필요."
    static public GameObject obj_Cupon;
    #endregion

    /// <summary>
    /// This counts taps and starts at zero on each new instance.
    /// </summary>
    int cntTouch = 0;//클릭 횟수
    private Vector2 tch_ScrPos;
    float m_lastTime;

    /// <summary>
    /// HideInInspector keeps the field public for other code but stops it from showing in the
    /// Inspector, so it is not set from the scene.
    /// </summary>
    [HideInInspector]
    public long gPlayTime;
    
    /// <summary>
	/// The Equip sender. 장비 서버 전송 체크
	/// </summary>
    [HideInInspector]
    public bool EquipSender;
    /// <summary>
	/// The Stats sender. 스탯 서버 전송 체크
    /// </summary>
    [HideInInspector]
    public bool StatSender;
	/// <summary>
	/// The Pd P sender. 포켓 서버 전송 체크
    /// </summary>
    [HideInInspector]
    public bool PdPSender;

    #region >>> 보스킬 변수
    
	private float bdTimeState;
	bool bdTimePause;
	#endregion

	#region >>> Low Potion May Be Over 그리고 Ston May be over Notic Popup
	long EquipNoticeMoney;
    long PocketNoticeMoney;

    #endregion >>> Low Potion May Be Over 그리고 Ston May be over Notic Popup
    #region >>>> 도움말 오브젝트 & 유물 판매, 재조합 오브젝트
    GameObject object_Help;//도움말 오브젝트
    #endregion >>>> 도움말 오브젝트 EndRegion

    #region >>> 타임 보상 버튼 및 변수
    /// <summary>
    /// This is an int reward timer, unlike the float timers used elsewhere.
    /// </summary>
    int mTimeReward;
    GameObject object_reTime;
    GameObject object_getButton;
    UILabel label_timeReward;
    UISprite sprite_timeReward;
	AttackSpriteEffect timeAse;
	bool rewardType;
	#endregion	
	
	#region >>> "캐릭터 대화 창"
	float ch_talkTime;//몇분 에 한번 대화를 걸것인지
	public Animation ani_chrtTalk;//캐릭터 대화 에니메이션
	#endregion

	#region >>> 몬스터 죽임 Pocket Count
	GameObject pocketeCntffect;

	Transform pocketParent;
	Transform pocketMosRateTarget;
	#endregion

	#region >>> “다이아 정보 창"
	DiamondRewardPopUp video_level_diabox;
	GameObject obj_video_level;
	#endregion
    /// <summary>
    /// The time scale buff. 타입 스케일
    /// </summary>
	[HideInInspector]
    public TimeScaleBuff tsBuff;
	#region >>> "보상 창 : 포션 포션 수 스톤 수"
	GameObject rewardPop_potion;
	UILabel rewardPotion_CntTxt;
	
	GameObject rewardPop_ston;
	UILabel rewardSton_CntTxt;
	
	GameObject rewardPop_dia;
	UILabel rewardDia_CntTxt;
    #endregion

    #region >>> "친구 초대 전용"
    [SerializeField]
    private FriendUrlShare fu_share;
    #endregion

    #region >>> 펫 공격용 INT
    /// <summary>
    /// This counter picks which pet attack animation plays next.
    /// </summary>
    int petAttackAniNum; //펫 공격 에니메이션 실행을 위한
    /// <summary>
    /// This counter picks which damage text tween the pet uses next.
    /// </summary>
    int petDamageTweenNum; //펫 공격 데미지 텍스트 데미지 을 숫자 을 콘트롤하는 코드
    #endregion

    #region >>> "보스킬 보상 창"
    GameObject bd_End_AllReward_popup;
    GameObject bd_end_close;
    GameObject bd_reward_popup; //--보스킬 끝나고 보상창
    GameObject bd_reward_close; //--보스킬 도중 보상창
    public int bd_StartMapRotate;
    private int bd_killCntEnd4;
    private int bd_inMeter;

	//*보스 몬스터 걸어오는 화살표 및 경고 창
	GameObject object_boss_direct;
	UILabel label_boss_direct;

    public bool mBossUpdate;
    public bool mBossAttackStart;
    #region >>> "보스킬 도중에 나왔다 사라졌다 할 애니메이션"
    float bossAttackTime;
    float tempBossTime;//bossAttackTime 의 2배값을 가진 변수
    #endregion

    int sa_Cnt; 
    int uai; //폭탄 GameObject Element 증가변수.
	bool bossStartPsuse;
    #endregion

    #region >>> "몬스터 다이 에니메이션의 RGB FadeOut 변수"
	float xInt;
    #endregion

    #region >>> "몬스터 타격시 타격 Sound를 다르게"
	/// <summary>
	/// The counters start at 0 and select which hit sound plays next.
	/// </summary>
	int atk_snd_num = 0; //몬스터 타격시 타격 Sound를 다르게
	int atk_snd_Crinum = 0;//몬스터 타격시 크리티컬 타격 Sound를 다르게 GameManager.cs
    #endregion

    #region >>> "일반 던전 monster die Eff int값 dmg_tweenNum."
	int day_dg_tweenNum; // 일반 던전 int값
	#endregion

	#region >>> "공격 Eff int값(데미지 텍스트 튀는 거 관련)- dmg_tweenNum"
	[HideInInspector]
    public int dmg_tweenNum; // dmg_tweenNum
    int attack_eff_num;
    #endregion

    #region ""
    /// <summary>
    /// The minimum and maximum attack damage are long, not BigInteger, so damage values must fit in
    /// 64 bits.
    /// </summary>
    long m_attack_minDmg;
    long m_attack_maxDmg;
    #endregion

	bool bKillDgKey20Min;

	#region >>> "광물 팝업창"
	GameObject popup_FairyMining;//광업하기 팝업 창
	
	UILabel label_Pop_FairySpeak; //아케일 펫 특수 대사
	UILabel label_Pop_MiningTime; //광물을 캔 시간
    UILabel label_Pop_MiningTime_2;
	UILabel lb_PF_NothingMine; // 광물이 아무것도 없을때 출력되는 텍스트
	UILabel lb_PF_CatchMine; // 광물을 캐냈을때 출력되는 텍스트
	UILabel lb_PF_Arkeyl; // 아케일 로그 출력 텍스트
	#endregion

    #region >>> "몬스터 죽음으로 아이템 드롭 관련 변수"
	[SerializeField]
	private GameObject[] gObj_Making_DropItem;
	[SerializeField]
	private UISprite[] uSpr_Making_DropItem1;
	[SerializeField]
	private UILabel[] label_Making_Drop_Cnt;
	[SerializeField]
	private AttackSpriteEffect[] ase_Making_DropItem;
	[SerializeField]
	private ObjectITweener HighStonMakingItemDrop;
    #endregion

	#region >>> "몬스터 죽음으로 아이템 드롭 관련 변수 Ston + Potion "
	#endregion

	#region >>> "01월 29일 스크립트 합친 후 발생 된 오류 중에 그 중에 하나 CT "
	int oneLineMaxDropPs;
    #endregion

	#region >>> "몬스터 죽음으로 드롭 관련"
	/// <summary>
	/// This is an int, unlike the float mBossFailPSdropMinus above, so the two fields cannot be
	/// swapped without conversion.
	/// </summary>
	int bossFailPsDropMinus;
	[SerializeField]
	private MonsterKillDropPotionSton obj_mkill_ps;
    #endregion

	#region >>> "스토리 추가 (210014)"
	GameObject meter_story;

	[HideInInspector]
	StoryToonMng m_storyToonMng;
	#endregion

	ButtonMng bm_DayDgItemReward;

	#region >>> \"DAY DUNGEON 클리어 보상 팝업창 변수"
	
	GameObject pu_day_clear_reward;
	UISprite spr_day_clear_title_bg;	//--보스킬 클리어 or 실패 타이틀 이미지
	UILabel lab_day_clear_title_txt;	//--보스킬 클리어 or 실패 타이틀 텍스트
	UISprite spr_day_clear_rJry;		//--쥬얼리 or 요리사 이미지 
	UISprite spr_day_clear_rItem;		//--보석상자 or 재료상자 이미지
	UILabel lab_day_clear_rJry;			//--획득한 쥬얼리 or 요리사 수 텍스트
	UILabel lab_day_clear_rItem;		//--획득한 보석상자 or 재료상자 수 텍스트
	
	/// <summary>
	/// This starts false and stands for the day dungeon result, success or failure.
	/// </summary>
	bool DayResult = false;

	#endregion
	
	int tempDaySuccIdxLv;
	/// <summary>
	/// The box rating is stored here so the treasure box tier is kept after a failed run sends the
	/// player back to the dungeon.
	/// </summary>
	int FieldSaveTreasureBoxRating; // 실패 후 던전으로 복귀해도 보물상자 티어 증가가 유지되도록 보물상자 등급 저장, 수정에 따라 수정 필요할 수 있음

	int mDay_dg_nowType; // 일반 던전 현재 해당 던전
	int mDay_dg_monster_num;
	int mDay_dungeon_killCount;
	
	#region >>> \"돈돈이 체력 50% 이상 //처음 와서 또 50% -- 쿨한번음?"
	public bool bossCheck;
	#endregion
	
	#region >>> \"Boss Battle Success 화면"
	[SerializeField]
	private BossCollectionFieldSuccess fieldBcSuccess;
	#endregion
	
	int tempMapNum;

	public static BossKillRewardBox bosskill_reward;	//--보스상자 보상창
	
	[HideInInspector]
	public GameObject bk_reward_object;
	UILabel bk_reward_mk_cnt;						//--획득한 몬스터 키 수
	
	[HideInInspector]
	public UISprite bk_reward_mk_icon;

	static public GameObject bosskill_VidoeReward;	//--광고 몬스터 보상창
	UISprite bk_vRewardResult;		//--광고 결과
	ButtonMng bk_vRweardBtn;		//--광고 결과별로 버튼 로직이 조금 다름

	
	[HideInInspector]
	public GameObject Object_explosion;

	#region >>> "폭죽 폭팔"
	/// <summary>
	/// This starts false and marks whether a popup is currently shown.
	/// </summary>
	public bool nowPopup = false;
	#endregion

	#region >>> "2015/05/25 Rebirth Button "
	UISprite spr_RebirthButton;
	[HideInInspector]
	[SerializeField]
	private UILabel txt_RebirthButton;
	#endregion

	#region >>> "2015/05/28 Main Swd Jry Eff 붙이기 현재 아바타/하이엘프-List관련-Combine_object"
	[SerializeField]
	private GameObject[] main_eff_sword_jry_root;
	[SerializeField]
	private ParticleAnimator[] main_eff_sword_jry_list;
	public Color[] main_eff_jry_color;
	#endregion

	#region >>> "2015/06/30 탭 버튼별 Lock Unlock - Start"
	/// <summary>
	/// All tab unlock arrays are parallel by tab index, and each UnLockTap has its matching
	/// BoxCollider and icon background.
	/// </summary>
	bool tapLockEndMeter = false;
	[SerializeField]
	private GameObject[] UnLockTap;
	[SerializeField]
	private BoxCollider[] UnLockBoxC;
	[SerializeField]
	private UISprite[] UnLockTap_iconbg;
	TapUnLockNotice tapUnLockNoti;
	GameObject tapUnLockMoveTap4_bList;
	#endregion

	#region >>> "201 0708 리뷰게시"
	bool reviewComplete = false;
	GameObject review_gps_rwd;
	#endregion

	//##############################################################################################################
	//##############################################################################################################
	//##############################################################################################################
	#region >>> "GamePlayLoad Begin"  //1005
	#region >>> "GameSetting Scipt Dependent Transform Setting "
	public static Transform swordUiBoxPnt;
	public static Transform swordUIBoxPopUpParent;	
	Transform swordCenterUIAllPnt;
	Transform viewBgPnt;
	#endregion
	#endregion  //>>>> "GamePlayLoad End"
	#region >>> "대장간 결과 SFX - 비풀림 pariticle 생성방식으로 편법"
	[SerializeField]
	Color[] swordResult_TxtColor;
	
	ParticleAnimator upgradeResultEff;
	GameObject sword_upgrad_expl_root;
	
	UISprite upgradeResultSword;
	TweenObject upgradeResulTweenObject;
	TweenObject upgradeResultBgTweenObject;

	GameObject result_share;
	
	#endregion

	#region >>> "레밸 10단위 보상 변수"
	
	bool mLvJump10BoolReward = false;
	
	#endregion
	
	#region >>> "포션 : 자동 약초 사용 버튼 이미지 변경"
	bool mckUse = false;	
	bool checkPotionInit = false;
	UILabel lab_potionOnOff;
	#endregion
	
	[SerializeField]//up 버튼 스크립트
	UILabel high1StonPercent;
	[SerializeField]//자동 약초 버튼 이미지 변경
	UILabel high1StonOnOff;
	[SerializeField]//자동 약초 버튼 스크립트
	UISprite spr_onoff_h1ston_icon;
	[SerializeField]	//대표 스톤
	UISprite spr_setMainSton;
	
	[SerializeField]
	UISprite spr_mainSton;	
	
	
	#region >>> "스턴 :비스턴"
	bool checkStoneInit = false;
	[SerializeField]
	UILabel lab_stonOnOff;
	[SerializeField]
	UISprite spr_StonButtonIcon;
	#endregion
	#region >>> "영혼이 있는 무기 에니메이션 연출"
		public SkillLevelAtalsChange[] skill_lac;	//영혼의 스킬 화면

	#endregion

	#region >>> "아이템 : 공격력업"
	[SerializeField] private ItemAttackPowerUp iAttackpowerUp;
	float itemAttackPowerX5;
	#endregion
	#region >>> "일러스트 리스트 -일러스트 풀스크린 종료 후 보이는 목록 화면"
	public static GameObject illustListTap;	
	#endregion
	#region >>> "룰렛 화면 텝"
	
	ButtonMng rbt_roulette_ok;
	UISprite rbt_roulette_ok_icon;
	UISprite rbt_roulette_ok_bg;

	UILabel label_City1OnOff;
	GameObject rebConfPopUp;
	
	public static Roulette _roulette;
	
	public static GameObject Tap_Roulette;
	
	#endregion

	#region >>> "유물 상속 무료 보상 팝업 창"
	UISprite Juven_Icon; 
	UILabel JuvenPotionReward; //유물 상속 아이콘, 보상 포션개수, 텍스트 수치 부분 표시되는 UI 텍스트
	UILabel JuvenInText;
	#endregion

	#region >>> "캐릭터  탭"
	UISprite sprite_Rebirth;
	UILabel label_Rebirth;
	UILabel Label_Reb_mainTxt;
	GameObject rebirthsuccessPopup;
	#endregion

	#region >>> "탭 "
	public bool rebirthTime = false;
	public bool rankinit;
	#endregion


	#region >>> "장비 정보 텝 (Char 06 tap_equip_info_tap)"
	
	bool ref_5minute;
	
	public GameObject fistReb_stpck;
	#endregion



	#region >>> "2015/04/01 장비Tap Refactoring Script-- 텝 4개 하나로 묶기 - 필요 Function 밑에 정리"
	public static GameObject equipTapObject;

	/// <summary>
	/// The equip tab panels and their init scripts are static, one for each sub-tab. All five pairs
	/// are shared across instances.
	/// </summary>
	public static UIPanel uipanel_equipTap_equip;
	public static UIPanel uipanel_equipTap_skill;
	public static UIPanel uipanel_equipTap_family;
	public static UIPanel uipanel_equipTap_everlasting;
	public static UIPanel uipanel_equipTap_relic;
	
	public static EquipmentInit equipInit_equip;
	public static EquipmentTapSkillInit equipInit_skill;
	public static EquipmentTap_aFamilyInit equipInit_family;
	public static EverlastingStatsInit equipInit_everl;
	public static RebirthInit equipInit_relic;
	
	UILabel lab_longtime_result;
	UILabel lab_longtime_alltext;	
	
	GameObject object_LongTimePop;
		GameObject popupAppEscap;
		#region >>> "243p EasyMobile 추가"
	ConsumeBuyList InAppPopUp_expend0;
	
	ConsumeBuyList InAppPopUp_expend1;
	
	ConsumeBuyList InAppPopUp_expend2;
	ConsumeBuyList InAppPopUp_expend3;
	#endregion
	//응급키트 Fisrt Boot
	bool EmerBool = false;
	GameObject EmergencyDiaPack;
	
	#region >>> "MiddlePackageBuySuccess"
	GameObject MiddlePacakgeBuySuccessPopUp;
	UISprite exp_buyIcon;
	UILabel exp_buyName;
	
	#endregion

	GameObject popup_ExpendStart;
	UISprite use_exp_buyIcon;
	UILabel use_exp_buyName;
	UILabel use_exp_buybottomTxt;


	#region >>> "14/11/06 복용류 및 용병관련 팝업"
	[SerializeField]
	UILabel label_main_expend1;
	[SerializeField]
	UILabel label_result_expend1;
	[SerializeField]
	UILabel label_main_expend2;
	[SerializeField]
	UILabel label_result_expend2;
	[HideInInspector]
	public UILabel label_main_expend3;
	
	#endregion
	#region >>> "Coupon Only 115p - Game Object Setting"
	GameObject object_khc_room;
	#endregion
	//장비탭의 정보 텝(탭에 방에 대한 정보를 넣는 스크립트) 
	public CostumeTapInfo mCostumeTapInfo;
	#endregion
	#region >>> 터치회수
	int mk_fingerToucgNum = 0;
	#endregion
	#region >>> "14/12/03 메카닉 버전 attackswordlveffbg touch anim - not used xml"
	public UISprite mg_finger_tchSpr;
	[SerializeField]
	private Transform mg_finger_tchEffect;
	
	[SerializeField]			 // 검이랑 터치시 이펙트 뜨는 arr
	private UISprite[] MechanicAttackSwordLvEffBg;
	[SerializeField]
	//방향에 따른 몬스터 타격 이펙트 위치값 (상하좌우)
	private Transform[] mechanicTouch_trn;
	[SerializeField]
	private AttackSpriteEffect[] mechanicTouch;
	#endregion
	#region ### 15.02.02 일반던전 관련 각종 함수 변수 선언 - ~class.cs로부터
	#region >>> "일반던전 주요 변수들"
	int GetSwordLevel; 
	/// <summary>
	/// Gold value per step of the day dungeon, held as long.
	/// </summary>
	long OneScondGold; // 일반던전 1단계의 골드당 가치
	
	/// <summary>
	/// This keeps the starting HP so day_dg_khcHp can be compared with it or reset to it after the
	/// value has gone down.
	/// </summary>
	long day_dg_DefaltKhcHp; // 돈데이치킨Hp 처음 값
	
	
	/// <summary>
	/// The day dg khc hp.  돈데이치킨Hp 값
	/// </summary>
	public long day_dg_khcHp;
	#endregion
	#region >>> "던전 리스트"
	public static GameObject tap_dg_choice;	// 던전 리스트 버튼 TAP
	
	public static GameObject tap_dg_list;	// 던전 리스트 LIST TAP
	
	#endregion
	#region >>> "DayDungeonLeveInit"
	public static DayDungeonLevelInit day_DglevelInit;
	
	#endregion

	#region >>> "협동조합 게임 센터 지정"
	/// <summary>
	/// This counts saves made to the game center.
	/// </summary>
	int gpgs_save_count;
	#endregion
	#region >>> "추천인"
	GameObject obj_Recommender;
	#endregion
	#region >>> "메일 시스템"
    GameObject mail_tap;
    MailInit mailInit;
	[HideInInspector]
    public MailReward mailReward;
	#endregion

	#region >>> "zz, E_jury"

	public static GameObject obj_JryBoxOpenResult;	// 보석 상자 획득 결과 팝업창
	
	GameObject jryBoxOpen_explo;		//보석 결과 UI 이펙트

	ButtonMng jryBoxResultCloseBtn;		// 보석상자 결과창 닫기

	public static GameObject JryTap;		//탭
	public static JewelryInit jryInit;	//스크립트

	public static JewelryCombinationInit jryCombInit;	//스크립트

	public static JewelryPurchaseInit jryPurchaseInit;	//스크립트

	public static GameObject Jry_Sword_Wearing; //장착 탭 추가

	public static JewelrySwordInit Jry_Sword_Init;	// 장착 쥬얼리 추가 탭 스크립트

	public static SwordHoleAddTap Sword_HoleAdd;	//슬롯 추가 탭
	public static SwordJewelryVacate Jry_Sword_Vacate;

	//확장
	public static GameObject obj_Jewelry_Extend;	//슬롯 확장,UI 재활용을 위해 추가




	//Extend
	JewelryButtonMng inven_expend_ok;	// 인벤토리 확장 OK 버튼
	#region >>> "140528 쥬얼리 재고 호출 버튼 하나로 처리 "
	GameObject inven_ButtonJewelryTap;
	#endregion
	UILabel lab_inven_dia_price;	//--팝업 차감 다이아
	UILabel lab_inven_bottom;		// 팝업 텍스트
	
	ParticleAnimator inven_jry_effect;		//--악세사리 이펙트
	UISprite inven_jry_icon;		//--슬롯 확장 시 보여지는 악세사리 아이콘
	UILabel inven_jry_cnt;			//--슬롯 확장 시 보여지는 악세사리 개수

	GameObject EFF_Inventory_expend;	//효과
	GameObject inven_close;				//슬롯 확장 팝업 닫기

	#endregion >>> "슬롯 확장 관련 변수"
	
	#region >>> "던전 전용 변수"
	public static DungeonSwordMng dungeon_SwordMng;
	public static CityManager CityMng;
	#endregion

	#region >>> "RuneBossKill"	
	GameObject popup_fur;//팝업 오브젝트(전체창)
	GameObject popup_fur_box;//상자 팝업 오브젝트
	GameObject popup_fur_reward;//보상 팝업 오브젝트

	GameObject popup_boss_collection; //--팝업 오브젝트
	public BossCollectionInit bClr_init;	//--보스딜팝업 스크립트

	#endregion
	#endregion
}
