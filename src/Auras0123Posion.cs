/// <summary>
/// The poison auras 1 to 4 of OoraPropertyApply: the share of the sword's damage per second
/// each hit deals (mk_atvPerc, e.g. 0.10). It is kept where AttackDps reads it, so the hits
/// that follow use the aura that last started.
/// </summary>
public struct Auras0123Posion
{
	public float DmgPercent
	{
		get { return AttackDps.AuroraPercent; }
		set { AttackDps.AuroraPercent = value; }
	}
}
