/// <summary>Index of bottom_skOnOff: [0] AutoSkillAtPwrX2, [1] AutoSkillAtPwrX5, [2] AutoSkillAtSpdUp (GameManager.EquipmentAndOptions).</summary>
public enum AutoSkill
{
	Power2x = 0,
	Power5x = 1,
	Speed = 2,
}

/// <summary>PlayerPrefs "option_autoskill"; Option_AutoSkill == 1 is on.</summary>
public enum AutoSkillOption
{
	Off = 0,
	On = 1,
}

/// <summary>PlayerPrefs "optuon_autoskill_change"; Option_AutoSkillChange == 1 is on.</summary>
public enum AutoSkillChangeOption
{
	Off = 0,
	On = 1,
}

/// <summary>PlayerPrefs "option_sound"; Option_Sound == 0 plays sound.</summary>
public enum SoundOption
{
	All = 0,
	Muted = 1,
}

/// <summary>PlayerPrefs "option_push"; 0 cancels the finger pushes (GameManager.RanksAndDayDungeon).</summary>
public enum PushOption
{
	UnPush = 0,
	Push = 1,
}

/// <summary>
/// LocalNotification ids: MagicFingerLocalPush sends id 1, MindFingerLocalPush id 2
/// (GameManager.RanksAndDayDungeon); MagicMindFinger follows.
/// </summary>
public enum PopUpTimerType
{
	MagicFinger = 1,
	MindFinger = 2,
	MagicMindFinger,
}
