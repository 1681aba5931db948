/// <summary>
/// GameManager.gType. The code only ever sets BasicGame, BossDungeon, DayDungeon, GamePause and
/// GameTypeChangeWait. Normal, Nomal, Field, General, Boss and NormalDungeon are only read, each
/// where the normal stage is playing, so they are BasicGame under other names:
/// Field: MonsterClear runs GameTypeBasicMonsterClear for it (GameManager.MonsterClear).
/// General: DayDungeonEnd sets BasicGame and then calls SetMonsterName, which reads General (GameManager.DropsAndDayDungeonEnd, .SkillsAndBuffs).
/// Boss: the boss-fail popup is opened in BasicGame (GameManager.Attack) and its close reads Boss (GameManager.PopupsAndCrafting).
/// Normal: boss fights and the field treasure box (GameManager.RanksAndDayDungeon) run in the normal stage.
/// Nomal: a boss (monster 20) in the normal stage (AnimationFramEvent).
/// NormalDungeon: the family attacks in the normal stage as in both dungeons (FamilyMng).
/// </summary>
public enum GameType
{
	BasicGame,
	Normal = BasicGame,
	Nomal = BasicGame,
	Field = BasicGame,
	General = BasicGame,
	Boss = BasicGame,
	NormalDungeon = BasicGame,
	BossDungeon,
	DayDungeon,
	GamePause,
	GameTypeChangeWait,
}
