/*
 * Fixed lookups for relics: whether a relic index can evolve, which levels count as evolution
 * steps, and which effect background name goes with each level from 11 to 20.
 */
using Boomlagoon.JSON;
/// <summary>
/// 유물연구소 관련 클래스
/// </summary>
public class Relice
{
	private static Relice _relice;

	public Relice()
	{
	}

	public static Relice getInstance()
	{
		if (_relice == null)
		{
			_relice = new Relice();
		}
		return _relice;
	}

	/// <summary>
	/// 진화 여부 함수
	/// </summary>
	public bool BoolEvolution(int rIdx)
	{
		// The index becomes 1-based first, so 0-based indices 3 and 7 are the only ones that
		// return false.
		rIdx++;
		bool a = false;
		switch (rIdx)
		{
			case 4:
			case 8:
				a = false;
				break;
			default:
				a = true;
				break;
		}
		return a;
	}

	/// <summary>
	/// 유물이 진화인지 레벨검증
	/// </summary>
	public bool ReliceLevelUpType(int rLv)
	{
		// Only levels 10, 14 and 17 return true.
		switch (rLv)
		{
			case 14:
			case 17:
			case 10:
				return true;
			default:
				return false;
		}
	}
	
	/// <summary>
	/// 진화 이펙트 Back 데이터
	/// </summary>
	public string EvolutionEffectBgName(int relicslv)
	{
		// Levels outside 11 to 20 return the literal "No" rather than null.
		switch (relicslv)
		{
			case 11:
				return "rating_attack_eff_8";
			case 12:
				return "rating_attack_eff_9";
			case 13:
				return "rating_attack_eff_13";
			case 14:
				return "rating_attack_eff_12";
			case 15:
				return "rating_attack_eff_11";
            case 16:
                return "boss_e_3";
            case 17:
                return "boss_e_0";
            case 18:
                return "boss_e_2";
            case 19:
                return "boss_e_1";
            case 20:
                return "boss_e_4";
            default:
				return "No";
		}
	}
}
