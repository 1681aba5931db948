using UnityEngine;
using ScottGarland;

/// <summary>
/// The equipment tab's upgrade page: the touch damage row (DamagePlusUpgrade, userData0 key 2,
/// capped by the sword level and 130) and the pet row (PetSizeUpgrade), each with its level, its
/// price and a button drawn grey when the upgrade cannot be bought; and the level-up-all button.
/// </summary>
public class EquipmentInit : MonoBehaviour
{
	/// <summary>[0] touch damage, [1] pets.</summary>
	[SerializeField]
	private UILabel[] lab_level;
	[SerializeField]
	private UILabel[] lab_price;
	[SerializeField]
	private UISprite[] spr_up;
	[SerializeField]
	private UISprite spr_allUp;

	bool[] upOk = new bool[2];

	public void EquipTapEquipRefresh()
	{
		BigInteger money = GameManager.GetAllMoney();

		int swordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		int dmgLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 2));
		long dmgPrice = GameDatabase.GetInstance().gInfoValue.GetDamagePlusLevelUpPrice();
		upOk[0] = dmgLv < swordLv && dmgLv < 130 && money >= dmgPrice;
		Row(0, dmgLv, dmgPrice);

		int petLv = GameDatabase.GetInstance().pDataReturn.mPetDefaltLevel;
		long petPrice = GameDatabase.GetInstance().gInfoValue.GetPetLevelUpPrice();
		upOk[1] = petLv < GameDatabase.GetInstance().pDataReturn.pocketMaxLv && money >= petPrice;
		Row(1, petLv, petPrice);
	}

	void Row(int row, int level, long price)
	{
		GameManager.StringBuilderRemove();
		lab_level[row].text = GameManager.sb.Append("Lv").Append(level).ToString();
		lab_price[row].text = GameManager.ConvertMoneyToString(price.ToString());
		spr_up[row].spriteName = upOk[row] ? "main3_07" : "main-copy_61";
	}

	/// <summary>The level-up-all button is lit while some row can be bought (as after EquipTapEquipRefresh).</summary>
	public void EquipmentAllLevelUpCheck()
	{
		spr_allUp.spriteName = upOk[0] || upOk[1] ? "cost_ability1" : "cost_ability_gray";
	}
}
