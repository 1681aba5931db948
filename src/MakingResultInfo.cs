using UnityEngine;

/// <summary>
/// The crafting result popup (GameManager.MakingResultStart): the recipe's icon and name in its
/// grade's colour, and whether the craft succeeded.
/// </summary>
public class MakingResultInfo : MonoBehaviour
{
	[SerializeField] UISprite spr_item;
	[SerializeField] UILabel lab_name;
	[SerializeField] GameObject obj_success;
	[SerializeField] GameObject obj_fail;

	public void ResultData(int mk_num, bool success)
	{
		GameManager.StringBuilderRemove();
		spr_item.spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(GameManager.sb.Append("mkSpr_").Append(mk_num).ToString())[0];
		spr_item.MakePixelPerfect();
		spr_item.color = success ? Color.white : Color.gray;

		int rank = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_rt")[mk_num]);
		lab_name.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_na")[mk_num];
		lab_name.color = GameManager.making_popup.rating_color[rank];

		NGUITools.SetActive(obj_success, success);
		NGUITools.SetActive(obj_fail, !success);
	}
}
