using UnityEngine;

/// <summary>
/// The player character's look: its head (GameManager.PlayerHead) and the costume worn on each
/// part, hidden when the part's hide flag (userData0 keys 31..34) is set.
/// </summary>
public class PlayerEquipment : MonoBehaviour
{
	public UISprite pHead;
	/// <summary>hat, armor, gloves, shoes.</summary>
	[SerializeField]
	private UISprite[] pCostume = new UISprite[4];

	static readonly string[] part = { "hat", "armor", "gloves", "shoes" };
	static readonly string[] dataName = { "userData17", "userData18", "userData19", "userData20" };
	static readonly string[] sprName = { "cost_head_", "cost_armor_", "cost_gloves_", "cost_shoes_" };

	/// <summary>Shows the costume worn on wearPart (key 0 of its table, 0 for none).</summary>
	public void SetEquipmentWear(string wearPart)
	{
		int t = System.Array.IndexOf(part, wearPart);
		int worn = int.Parse(GameDatabase.GetInstance().DictionaryGetData(dataName[t], 0));
		int hide = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 31 + t));
		if (worn == 0 || hide == 1)
		{
			pCostume[t].spriteName = "No";
		}
		else
		{
			GameManager.StringBuilderRemove();
			pCostume[t].spriteName = GameManager.sb.Append(sprName[t]).Append(worn - 1).ToString();
			pCostume[t].MakePixelPerfect();
		}
	}
}
