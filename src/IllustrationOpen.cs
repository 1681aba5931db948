using UnityEngine;

/// <summary>
/// The popup of a collection entry just earned or shown (GameManager.IllustTapOpen sets ill_number
/// and tap_autoClose before opening it): the entry's rating frame and how often it was earned
/// against its cap. An earned entry's popup closes by itself.
/// </summary>
public class IllustrationOpen : MonoBehaviour
{
	public int ill_number;
	public bool tap_autoClose;

	[SerializeField]
	private UISprite spr_rating;
	[SerializeField]
	private UILabel lab_getCnt;
	[SerializeField]
	private float autoCloseTime = 2f;

	void OnEnable()
	{
		// illust_get_cnt and illust_rating are one row offset from the entry number.
		string rating = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[ill_number + 1];
		GameManager.StringBuilderRemove();
		spr_rating.spriteName = GameManager.sb.Append("illust_outline").Append(rating).ToString();
		GameManager.StringBuilderRemove();
		lab_getCnt.text = GameManager.sb.Append(GameDatabase.GetInstance().DictionaryGetData("userData5", ill_number))
			.Append("/").Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_get_cnt")[ill_number + 1]).ToString();
		if (tap_autoClose)
		{
			Invoke("AutoClose", autoCloseTime);
		}
	}

	void AutoClose()
	{
		GameManager.gm.POPUP_CLOSE(gameObject, 0);
	}
}
