// Indexes and numbers the code casts to int. Where other code reads the same thing with a plain
// number, the value is that number; the rest follow their declaration order.

// Slots of "userData0" (its plain-number readers are in GameManager.PetsAndAutoAttack, .Attack, .Rebirth, .Purchases and others).
public enum ENUM_DATA_USERDATA0
{
	SwordLevel = 0,
	RebPoint = 1,			// relic shop currency, RebirthInfo/RelicDeleteRecv read slot 1
	PocketItem = 3,			// potions, GameManager.Purchases adds bought potions to slot 3
	Stone = 4,
	mDefaltCount = 7,		// pet pocket counts: zeroed with slot 9 (pet level) on rebirth,
	mBossCount = 8,			// as userData8/userData9 (their pocket lists) are cleared
	BossKill = 21,			// GameManager.Attack indexes rebirth_boss_kill_Point with slot 21
	BossDungeonInMeter = 43,	// GameManager.Attack loads bd_inMeter from slot 43
}

public enum ENUM_ETC_OBJ
{
	ItemBagPosTarget = 7,		// drop items start at ETC_GAMEOBJECT[7] (BoxRewardFieldItween callers)
	// not shown by other code: the free indexes 4, 6, 8, in declaration order
	BossKillRebPopGame = 4,
	BossKillBoxSuccess = 6,
	DecoCoinStonParticle = 8,
}

/// <summary>Same ETC_GAMEOBJECT array as ENUM_ETC_OBJ.</summary>
public enum EtcObject
{
	BossdungeonPauseBtn = 11,	// closing popup_BossDungeonReward hides ETC_GAMEOBJECT[11] (GameManager.PopupsAndCrafting)
	BossdungeonEntryBtn = 12,	// boss dungeon entry shows/hides ETC_GAMEOBJECT[12] (GameManager.GameTypes)
}

public enum ENUM_ETC_ANI
{
	DrawsNPoketmonRoll = 4,		// "poketball_roll" is ETC_ANIMATION[4] (MonsterObjectMng)
}

/// <summary>ETC_SPRITE indexes.</summary>
public enum EtcSprite
{
	SwordReinforceBg = 2,		// ETC_SPRITE[2] "main-copy2_05" (GameManager.GameTypes, .Attack)
	LongSwordNotice = 3,		// EquipTapOpen clears ETC_SPRITE[3] with etc_sprEffect[3] (GameManager.SkillsAndBuffs)
}

/// <summary>etc_sprEffect indexes.</summary>
public enum EquipmentEffect
{
	LongSword = 3,			// EquipTapOpen
	CityTime = 10,			// CityFreeProdCompleteNotice, with city_Time_Notice (GameManager.GameTypes)
	CityBTime = 11,			// CityNotiCancel clears 10 and 11 with both notices
}

/// <summary>Lines of the "etc_string" table.</summary>
public enum ENUM_ETC_STRING
{
	EtcStr395 = 395,
	EtcStr401 = 401,
	EtcStr402 = 402,
	EtcStr403 = 403,
	EtcStr404 = 404,
	EtcStr405 = 405,
	EtcStr406 = 406,
	TreasureAddTitle,
}

/// <summary>Index of the string[] gInfoValue.TreasureRewardValue returns.</summary>
public enum ENUM_TREASUREBOX_INDEX
{
	ValueGold,
	ValuePotion,
	ValueStone,
}

/// <summary>Number of field drop slots (object_field_touch_drop holds 3).</summary>
public enum ENUM_FIELD_REWARD_TEXT
{
	IsActiveCheck = 3,
}

/// <summary>CalculationMoneySave mode: 1 adds, -1 takes.</summary>
public enum ENUM_CALCULATION
{
	MODE_TITLE = 1,
}

/// <summary>MonsterObjectMng.bheadCost; BossSuccess clears it with 0.</summary>
public enum ENUM_COSTUME
{
	Non = 0,
}

/// <summary>Monster numbers: hp row 19 is the treasure box (GameManager.Attack), 20 the boss.</summary>
public enum ENUM_MONSTER_NUM
{
	MimeLorig1 = 19,
	BossMonster = 20,
}

/// <summary>Compared with the count of "userData2".</summary>
public enum ENUM_PET_COUNT
{
	BossCollectionFail,
}

/// <summary>Relic numbers of rDataReturn.GetRelicsBoolCheck; relic 2 brings boss pets (GameManager.PetsAndAutoAttack).</summary>
public enum ENUM_RELIC_NAME
{
	PetBossEffect = 2,
}

/// <summary>Slots of "userData1": 1 the map played, 4 the treasure box monster number.</summary>
public enum ClearMapList
{
	NowMap = 1,
	ClearStatus = 4,
}

/// <summary>
/// Index of gInfoValue.JuvenInfo(): [0] type, [1] and [4] the diamond reward are shown by
/// GameManager.BossAndTabUnlocks/.Rebirth, so the threshold is the first other index.
/// </summary>
public enum ChracterOption
{
	Th = 2,
}

/// <summary>Slots of "userData0" under their save numbers (NetworkManager.UserData sends slot i as "data" + i).</summary>
public static class GameEnum
{
	public enum data0
	{
		SAVE_DATA_NUMBER_1 = 1,
		SAVE_DATA_NUMBER_3 = 3,
		SAVE_DATA_NUMBER_4 = 4,
		SAVE_DATA_NUMBER_15 = 15,
		SAVE_DATA_NUMBER_16 = 16,
		SAVE_DATA_NUMBER_17 = 17,
		SAVE_DATA_NUMBER_18 = 18,
		SAVE_DATA_NUMBER_22 = 22,
		SAVE_DATA_NUMBER_25 = 25,
		SAVE_DATA_NUMBER_26 = 26,
		SAVE_DATA_NUMBER_28 = 28,
		SAVE_DATA_NUMBER_35 = 35,
		SAVE_DATA_NUMBER_37 = 37,
		SAVE_DATA_NUMBER_40 = 40,
		SAVE_DATA_NUMBER_41 = 41,
		SAVE_DATA_NUMBER_42 = 42,
		SAVE_DATA_NUMBER_43 = 43,
		SAVE_DATA_NUMBER_44 = 44,
		SAVE_DATA_NUMBER_45 = 45,
	}
}

// GameDatabase.GI and GameDatabase.UD are "userData0": SwordLevel is read from slot 0, the pet
// level from 9 (PetSizeUpgrade), the touch-damage level from 2 (DamagePlusUpgrade), the boss
// dungeon rotation, monster number and monster hp from 40, 41, 42 (GameManager.Attack), and the
// bought magic/mind finger flags from 15, 16 with 17, 18 (MagicFingerUseState, NetworkManager.UserData).
// GameDatabase.EI is "userData4", whose slots 0 to 3 are the equipment levels.
public enum UserDataIntValue
{
	SwordLevel = 0,
	DamagePlus = 2,
	Pocket = 9,
	StageRotationCount = 40,
	CurrentMonsterInfo = 41,
	HighMonsterMaxHp = 42,
}

public enum GameInt
{
	FreeMagicFinger = 15,
	FreeMindFinger = 16,
	FreeMagicFinger2 = 17,
	FreeMindFinger2 = 18,
}

/// <summary>City building type, the "c_city" of a city row (CityActive1 ... CityActive12).</summary>
public enum CITY_NUM
{
	CITY1 = 1,
	CITY2 = 2,
	CITY3 = 3,
	CITY4 = 4,
	CITY8 = 8,
	CITY9 = 9,
	CITY10 = 10,
	CITY11 = 11,
	CITY12 = 12,
}

/// <summary>Boss map index, as ItemDrop.BossKillItemDropLevel counts them (boss 2 = 1 drops nothing).</summary>
public enum RELIC_NUM
{
	BOSS1 = 0,
	BOSS3 = 2,
	BOSS4 = 3,
	BOSS5 = 4,
}

/// <summary>Line of "etc_string" for NotiTextPopUp.</summary>
public enum NotiCodePT
{
	SilverMiningDinnFail,
}

/// <summary>TouchAttack's tch_type.</summary>
public enum SkillDB
{
	magicFinger,
	mindFinger,
}

public static class InGameEtc
{
	/// <summary>Index of MailReward.atlas_list.</summary>
	public enum SpriteIndex
	{
		icon,
		etc_item,
		jewel,
		Costumename,
	}
}

public enum ObjectType
{
	PetList,
	IngamePet,
	ChrtList,
	InGameChr,
	TchList,
	InGameTch,
	CostList,
	InGameCost,
}

/// <summary>Blue keeps the shader's outline colour.</summary>
public enum OutLineColor
{
	Blue,
	Red,
}

/// <summary>NcResetParticle: 0, an unset field, resets the effects; Corutin only hides them later.</summary>
public enum ParticleOffType
{
	Corutin = 1,
}
