using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lines up the finger buttons on the main screen (and the expendable registered by GameManager):
/// the shown ones stand one under another from the top, with no gap for the hidden ones.
/// </summary>
public class FingerMainViewSort : MonoBehaviour
{
	public List<Transform> FingerList = new List<Transform>();
	[SerializeField] Vector3 firstPos = Vector3.zero;
	[SerializeField] float gap = 80f;

	public void FingerViewSort()
	{
		int n = 0;
		for (int i = 0; i < FingerList.Count; i++)
		{
			if (FingerList[i].gameObject.activeSelf)
			{
				FingerList[i].localPosition = firstPos + new Vector3(0f, -gap * n, 0f);
				n++;
			}
		}
	}
}
