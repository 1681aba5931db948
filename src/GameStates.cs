public enum ClickState
{
	OFF,
	ON,
}

public enum KANGTA_State
{
	OFF,
	ON,
}

public enum GRIGI_State
{
	OFF,
	ON,
}

public enum SwordReinforceState
{
	NONE,
	Progress,
	RF_FALSE,
	// SowrdReinforceStart goes on only in RF_TRUE, and SwordReinStateNone puts NONE back after
	// each roll: idle and a success are one state.
	RF_TRUE = NONE,
}

public enum InAppExpendState_0
{
	OFF,
}

/// <summary>
/// ON is 0: ExpendItemRefresh shows an item as "ON" when (int)ia_expend == 0 (GameManager.BossAndTabUnlocks).
/// IN_USE is ON: InAppExpendActiveButton sets ON when the item starts, and the reinforce code
/// reads IN_USE to spend it (GameManager.StonesAndSkillBars, .Purchases).
/// </summary>
public enum InAppExpendState_1
{
	ON = 0,
	IN_USE = ON,
	OFF = 1,
}

public enum InAppExpendState_2
{
	ON = 0,
	IN_USE = ON,
	OFF = 1,
}

public enum InAppExpendState_3
{
	ON = 0,
	OFF = 1,
}

/// <summary>
/// Scroll_Mapping.moveState. MOVE_START is MOVE: MonsterObjectMng sets MOVE when the monsters
/// move and Scroll_Mapping scrolls the road while it reads MOVE_START; nothing sets MOVE_START.
/// </summary>
public enum MoveState
{
	STOP,
	MOVE,
	MOVE_START = MOVE,
}

/// <summary>Compared with Scroll_Mapping.moveState, a MoveState.</summary>
public static class ScrollMoveState
{
	public const MoveState Move = MoveState.MOVE;
}
