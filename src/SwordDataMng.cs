/// <summary>
/// The sword screen's switches (GameManager.sDM, made with new): which reinforce aids are chosen
/// (potion, stone, high stones) and which attack items are running (speed, x2, x5).
/// </summary>
public class SwordDataMng
{
	public bool PotionOnOff;
	public bool StoneOnOff;
	public bool High1StonOff;
	public bool High2StonOff;

	public bool ItemAttackSpdUp;
	public bool ItemAttackPowerUpX2;
	public bool ItemAttackPowerUpX5;
}
