using UnityEngine;
using ScottGarland;

/// <summary>
/// The treasure popup that pays everything at once (popup_treasure2): its gold, potions and
/// stones of the box grade are shown in GameManager.label_treasure_reward_gold2 when it opens,
/// and paid by AllReward when it closes (twice as much when watched with a video).
/// </summary>
public class TreasureAllReward : MonoBehaviour
{
	public int rating;

	BigInteger gold;
	int potion;
	int stone;
	bool first;

	void OnEnable()
	{
		// The first enable comes while GameManager is still making the popup, before it has found
		// the labels; it hides the popup right after.
		if (!first)
		{
			first = true;
			return;
		}
		string[] value = GameDatabase.GetInstance().gInfoValue.TreasureRewardValue(rating);
		gold = GameManager.gm.RewardBonusGold() * int.Parse(value[(int)ENUM_TREASUREBOX_INDEX.ValueGold]);
		potion = int.Parse(value[(int)ENUM_TREASUREBOX_INDEX.ValuePotion]);
		stone = int.Parse(value[(int)ENUM_TREASUREBOX_INDEX.ValueStone]);

		GameManager.label_treasure_reward_gold2[0].text = GameManager.ConvertMoneyToString(gold.ToString());
		GameManager.label_treasure_reward_gold2[1].text = "x" + potion;
		GameManager.label_treasure_reward_gold2[2].text = "x" + stone;
	}

	public void AllReward(bool video)
	{
		int x = video ? 2 : 1;
		GameManager.gm.CalculationMoneySave((gold * x).ToString(), (int)ENUM_CALCULATION.MODE_TITLE, false);
		GameDatabase.GetInstance().gInfoValue.PSD_Save(potion * x, stone * x, 0, 0, false, false);
	}
}
