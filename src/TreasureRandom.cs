using UnityEngine;

/// <summary>
/// The treasure box that now and then appears in the field (GameManager.RandomTreasureBoxFild).
/// boxType true is a video box: its reward may be raised by watching an ad. A tap opens the
/// treasure popup with a box of a random grade.
/// </summary>
public class TreasureRandom : MonoBehaviour
{
	public bool boxType;
	[SerializeField] GameObject obj_videoMark;

	void OnEnable()
	{
		NGUITools.SetActive(obj_videoMark, boxType);
	}

	void OnClick()
	{
		// Grades 1 to TreasureCnt - 1; grade 0 is the plain box every popup shows.
		int rating = Random.Range(1, GameDatabase.GetInstance().gInfoValue.TreasureCnt);
		GameManager.gm.TreasureBox(rating, string.Empty, boxType);
		NGUITools.SetActive(gameObject, false);
	}
}
