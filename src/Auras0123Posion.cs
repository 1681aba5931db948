/// <summary>
/// The poison auras 1 to 4 of OoraPropertyApply: the share of the attack each hit deals, in
/// percent (mk_atvPerc). It is kept where AttackDps reads it, so the hit that follows uses the
/// aura that last started.
/// </summary>
public struct Auras0123Posion
{
	public float DmgPercent
	{
		get { return AttackDps.AuroraPercent; }
		set { AttackDps.AuroraPercent = value; }
	}
}
