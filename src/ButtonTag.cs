/// <summary>
/// Tags that buttons carry: ButtonMng.bt (and NotiTextPopUp's button) picks the action a click runs.
/// Only compared as enum values; None, the default of an unset field, does nothing.
/// </summary>
public enum ButtonTag
{
	None,
	AppQuit,
	BossDungeonIn,
	BuyMakingDesign,
	ChoCostAbilityChangeErr,
	CityInstantCreate,
	CityMaxLevelNotiClose,
	CloseOkOneButton,
	DayDungeonQuit,
	DgSwordMateNo,
	DgSwordMaxClose,
	DiamondBuyTapMove,
	FamilyAllUp,
	FamilyDeployedAllUp,
	FingerPotionBuy,
	FiverTimeOver,
	InAppExpendablesBuy,
	InChoSword,
	InSwordFiverStart,
	IntroNetworkError,
	JewelryAddHole,
	JewelryAddHoleDia,
	JewelryListTapMove,
	JewelryPurchase,
	JewelryStonRefresh,
	JewelryTapOpenInvenExpend,
	JuvenRoulette,
	JuvenRouletteNone,
	JuvenRouletteStartNoti,
	MagicFingerDiaBuy,
	MainReinforceWaringGoGo,
	MakingHighSton,
	MakingInfo_Choice,
	Making_Start,
	MindFingerDiaBuy,
	Oora_Release,
	Oora_Select,
	Oora_SlotChange0,
	Oora_SlotChange1,
	Oora_SlotChange2,
	Oora_SlotChange3,
	PopUpCloseNoAction,
	PotionBuyTapMove,
	QuestAllGet,
	Quest_Complete,
	Reinforce_InNone,
	Reinforce_InReinforce,
	StonBuyTapMove,
	TapCloseButton,
	// The buttons that reach a job no code tags: named after the method ButtonMng calls.
	ADSVideoTapOpen,
	AncientNotiInfo,
	AngelCancel,
	BossDirectStart,
	BossDungeonPlayReward,
	CafeLink,
	ChoCostumeUpStateLockBoxOff,
	ChoCostumeUpStateLockBoxOn,
	CityNoFloorBuildingList,
	CityTapIn,
	ConsumeBuyMecanicConfirm,
	CouponCheckSender,
	CuponTapOpen,
	DamagePlusUpgrade,
	DayDungeonFailNoti,
	DayDungeonIn,
	DayDungeonInNotic,
	DayDungeonListTap,
	DetailChangeInfo,
	DetailInfoView,
	DungeonInKeyCheckPopUp,
	DungeonTapOpen,
	EquipTapClose,
	EquipTapOpen,
	FamilyHelpNotic,
	FBLike,
	FirstUserReward,
	FirstUserRewardClose,
	FriendLink,
	GetKeyCompleate,
	GPGSShareMessage,
	HelpClose,
	HelpOpen,
	IllustrationTapOpen,
	InAppExpendPopUpList,
	IntroducerSender,
	ItemAttackPowerX2,
	ItemAttackPowerX5,
	ItemAttackSpdUp,
	JewelryTapOpen,
	Juvenescence,
	JuvenRewardClose,
	JuvenSuccessClose,
	KHCRoomListTapOpen,
	LongTimeReward,
	MailGetAllRewardSender,
	MailGetRewardPopUp,
	MailGetRewardSender,
	MailTapOpen,
	MakingListPanel,
	MakingTap,
	MoneyLevelUp,
	Optimization,
	OptionAutoSkill,
	OptionAutoSkillChange,
	OptionMeterStoryChoiceView,
	OptionPush,
	OptionSound,
	OptionTapOpen,
	PetSizeUpgrade,
	PlayerDetailPopUpOpen,
	QuestListTapOpen,
	Raffle1,
	Raffle2,
	RankDataList,
	RebirthRandomExtract,
	RecommenderPopUp,
	RecoveryConfirmPopUp,
	ReliceSellSuccess,
	ReviewForntReward,
	ScreenAttack,
	SetFieldFamily,
	SkillOneClick,
	SkillTwooClick,
	SortRatingInit,
	SortWearInit,
	Story_Back,
	Story_Next,
	Story_Skip,
	TapBossCollection,
	WordMapOpen,
	// A video button: etcString names the reward (GameManager.ShowAdsFinished).
	ShowAd,
	GooglaLeaderBoardSend,
	// The reinforcement's potion and stone toggles (GameManager.SwordPotion/StonePlusPercentCheck).
	SwordPotionPlusPercentCheck,
	SwordStonePlusPercentCheck,
	// The quest tab's daily panel (DayQuestInit) and back to the achievements; a daily quest's claim (etcNumber).
	DayQuestTap,
	AllQuestTap,
	DayQuest_Complete,
	// A collection row (IllustrationInit): opens entry etcNumber's popup.
	IllustTapOpen,
	// The options' story list (GameManager.MeterStoryOpen): its rows replay a chapter (OptionMeterStoryChoiceView).
	OptionMeterStoryChoiceViewOpen,
}

public enum CityButtonTag
{
	None,
	CityBuildingCreate,
	CityBuildingCreateNoti,
	CityBuildingCreateTap,
	CityBuildingDestruction,
	CityBuildingDestructionNoti,
	CityBuildingUpgrade,
	CityBuildingUpgradeTap,
	CityBuyTapFloorBuy,
	CityClose,
	CityDelete,
	CityDetailInfo,
	CityFloorBuy,
	CityFreeItemGet,
	CityFreeProdPush,
	CityGetList,
	CityIdx,
	CityInsert,
	CityInstantCreateTap,
	CityNowStateProgress,
	CityOnOff,
	CityTapClose,
	CityUpdate,
	CityUpgrade_dLack,
	CityUpgrade_decoLack,
	CityUpgrade_pLack,
	CityUpgrade_sLack,
}

public enum JewelryButtonTag
{
	JewelryAddHole,
	JewelryAddHoleDia,
	JewelryAddHoleMkNo,
	JewelryAllSelect,
	JewelryComniNotic,
	JewelryFreeRefresh,
	JewelryInvenExpend,
	JewelryPurchaseNotic,
	JewelrySelect,
	JewelryStonRefresh,
	JewelryTapCombination,
	JewelryTapInvenExpend,
	JewelryTapList,
	JewelryTapPurchase,
	JewelryVacateNoSlot,
	SlotAllOpen,
	SwordJewelryVacate,
	SwordJewelryVacateSelectSlot,
	SwordJewelryWearing,
}

/// <summary>GameManager.JewelryTap(int): index into JewelryTap_In_List (Jewelry_List, Jewelry_Combination, Jewelry_JewelryPurchase).</summary>
public static class JewelryNumber
{
	public const int List = 0;
	public const int Combination = 1;
	public const int Purchase = 2;
}

/// <summary>GameManager.JewelryTapMng(int, int): 0 moves the jewelry tab (closing the wearing popup calls JewelryTapMng(0, 0)).</summary>
public static class TapMngTag
{
	public const int on = 0;
}

/// <summary>Defalt first: the default box button is never tagged in code, only the video one is.</summary>
public enum BK_Tag
{
	Defalt,
	None,
	X2,
	X3,
	X4,
	X5,
}

public enum EquipButtonTag
{
	None,
	InventoryEverlastingDgSword,
	InventoryEverlastingUp,
	SkillKangTaEvoLevelUp,
}

public enum RebirthButtonTag
{
	None,
	EvolutionLevelUpNoti,
	MaxLevel,
	RebirthLevelUp,
	RebirthSell,
}

public enum CostumeTag
{
	None,
	HideOff,
	HideOn,
	TapArrowAbility,
	TapArrowInfo,
	Buy1,
	Buy2,
	BuyOk,
	Wear,
	Release,
	ChoAbilityUse,
	ChoAbilityShake,
}

/// <summary>CostumeTapInfo.CostumeBuyButton(int, bool): which buy button to refresh.</summary>
public enum CostumeBuyButtonChange
{
	Type1,
	Type2,
}

public enum OnPressTag
{
	None,
	Screen_atk,
	Sword_rf,
}

public enum PurchaseTypeTag
{
	Cash,
	G_Cash_Ston,
	G_Cash_Dia,
	G_Cash_Potion,
}

/// <summary>ButtonInAppBuy.purcTag: declared, never read.</summary>
public enum PurchaseInAppTag
{
}
