using UnityEngine;
using System.Collections;

/// <summary>
/// The potions or stones a killed monster sometimes drops (GameManager fills drop_cnt,
/// drop_type 0 potions / 1 stones and the icon, then shows it): it shows the count, and after a
/// moment they go to the player and it hides again.
/// </summary>
public class MonsterKillDropPotionSton : MonoBehaviour
{
	public int drop_cnt;
	public int drop_type;
	public UISprite drop_icon;
	[SerializeField] UILabel drop_label;
	[SerializeField] float showTime = 1f;
	bool first;

	void OnEnable()
	{
		// The first enable comes while GameManager is making the drops, which it hides at once.
		if (!first)
		{
			first = true;
			return;
		}
		drop_label.text = "x" + drop_cnt;
		StartCoroutine(Collect());
	}

	IEnumerator Collect()
	{
		yield return new WaitForSeconds(showTime);
		if (drop_type == 0)
		{
			GameDatabase.GetInstance().gInfoValue.PSD_Save(drop_cnt, 0, 0, 0, false, false);
		}
		else
		{
			GameDatabase.GetInstance().gInfoValue.PSD_Save(0, drop_cnt, 0, 0, false, false);
		}
		NGUITools.SetActive(gameObject, false);
	}
}
