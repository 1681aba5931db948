using UnityEngine;

/// <summary>
/// One cell of the costume tab's list: the piece number (1-based, -1 for an unused cell), owned
/// or not, its icon, rating frame and the worn mark. A tap selects the piece.
/// </summary>
public class CostumeListInfo : MonoBehaviour
{
	public int number;
	public bool costumeDataOX;
	public int maxCnt;

	[SerializeField]
	private UISprite spr_icon;
	[SerializeField]
	private UISprite spr_rating;
	[SerializeField]
	private GameObject obj_wear;

	/// <summary>atlas is the type's costume atlas; null keeps the one the icon has.</summary>
	public void SetData(bool costumeCheckOx, UIAtlas atlas)
	{
		if (number <= 0)
			return;

		CostumeTapInfo cti = GameManager.gm.mCostumeTapInfo;
		int tap = cti.nowSelectTap;
		if (atlas != null)
		{
			spr_icon.atlas = atlas;
		}
		GameManager.StringBuilderRemove();
		spr_icon.spriteName = GameManager.sb.Append(cti.frontName_str[tap]).Append(number - 1).ToString();
		spr_icon.MakePixelPerfect();
		// An unowned piece is shown as a black silhouette.
		spr_icon.color = costumeDataOX ? Color.white : Color.black;

		int rating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(cti.costumeRating[tap])[number - 1]);
		GameManager.StringBuilderRemove();
		spr_rating.spriteName = GameManager.sb.Append("illust_outline").Append(rating).ToString();

		int worn = int.Parse(GameDatabase.GetInstance().DictionaryGetData(cti.constDataName[tap], 0));
		NGUITools.SetActive(obj_wear, worn == number);
	}

	void OnClick()
	{
		if (number <= 0)
			return;

		GameManager.gm.mCostumeTapInfo.nowSelectNumber = number;
		GameManager.gm.mCostumeTapInfo.SelectInfo();
	}
}
