using UnityEngine;

/// <summary>
/// The collection tab's list (prefab tap_illustration_list): one row an entry, with how often it
/// was earned against its cap; a tap opens the entry's popup (GameManager.IllustTapOpen).
/// </summary>
public class IllustrationInit : MonoBehaviour
{
	[SerializeField]
	private UIDraggablePanel2 ud_panel2;

	void OnEnable()
	{
		// illust_get_cnt is one row offset from the entry number: its first row is no entry.
		string[] getCnt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_get_cnt");
		ud_panel2.Init(getCnt.Length - 1, delegate(UIListItem item, int index)
		{
			ButtonMng bm = item.Target.GetComponent<ButtonMng>();
			bm.bt = ButtonTag.IllustTapOpen;
			bm.etcNumber = index;
			GameManager.StringBuilderRemove();
			item.Target.GetComponent<UILabel>().text = GameManager.sb.Append(GameDatabase.GetInstance().DictionaryGetData("userData5", index))
				.Append("/").Append(getCnt[index + 1]).ToString();
		});
	}
}
