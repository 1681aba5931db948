/// <summary>
/// The pets (GameDatabase.pDataReturn): the pet level ("userData0" 9) allows as many monster
/// pets, and a boss pet each ten levels ("userData0" 10, kept by GameManager); the pets caught are
/// counted in "userData0" mDefaltCount and mBossCount, their monsters listed in "userData8"/"userData9".
/// </summary>
public class PetDataReturn
{
	// Ten boss pets at most, one each ten levels.
	public int pocketMaxLv = 100;

	public long mPetDefaltDmg;
	public long mPetBossDmg;
	public float pocketAttackSpd = 1f;

	GameDatabase Db { get { return GameDatabase.GetInstance(); } }

	int Slot(int index)
	{
		return int.Parse(Db.DictionaryGetData("userData0", index));
	}

	public int mDefaltCnt { get { return Slot((int)ENUM_DATA_USERDATA0.mDefaltCount); } }
	public int mPetBossCnt { get { return Slot((int)ENUM_DATA_USERDATA0.mBossCount); } }
	public int mPetDefaltLevel { get { return Slot((int)UserDataIntValue.Pocket); } }
	public int mPetBossLevel { get { return Slot(10); } }

	/// <summary>
	/// A throw of the monster pets hits for "pet_dmg" percent (by pet level) of the sword's touch
	/// damage for each pet caught, a boss pet's for "game_rule" times as much for each boss pet;
	/// both under the attack items. Throws a second: "game_rule" base plus a share a level.
	/// </summary>
	public void SettingPetDamage()
	{
		GameInfoValue info = Db.gInfoValue;
		int level = mPetDefaltLevel;
		long sword = info.GetSwordMaxDmg(0) + info.mDamagePoint;
		long perPet = (long)(sword * float.Parse(info.GetTxtFileData("pet_dmg")[level]) / 100f);
		mPetDefaltDmg = info.AttackItemDamage(perPet * mDefaltCnt);
		mPetBossDmg = info.AttackItemDamage((long)(perPet * info.Rule(GameInfoValue.RulePetBossX)) * mPetBossCnt);
		pocketAttackSpd = info.Rule(GameInfoValue.RulePetSpeed) + info.Rule(GameInfoValue.RulePetSpeedLv) * level;
	}
}
