using ScottGarland;

/// <summary>
/// The damage of a poison aura's hit: the sword's damage per second (its highest hit over the
/// auto attack's interval) times the aura's share (mk_atvPerc, e.g. 0.10).
/// </summary>
public static class AttackDps
{
	public static float AuroraPercent;

	public static BigInteger DpsAuroraDamage()
	{
		float interval = GameDatabase.GetInstance().gInfoValue.mAutoAttackSpd;
		if (interval <= 0f)
		{
			interval = 1f;
		}
		// For example a hit of 1000 every 0.5 s is 2000 a second; at 0.25 the aura hits for 500.
		long dps = (long)(GameManager.gm.attack_maxDmg / interval);
		return new BigInteger(dps) * (long)(AuroraPercent * 10000f) / 10000;
	}
}
