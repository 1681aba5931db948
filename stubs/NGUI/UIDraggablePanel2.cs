// Stand-in for the NGUI scroll-list extension UIDraggablePanel2: makes the rows of a list from its template and binds each through the callback.
using System.Collections.Generic;
using UnityEngine;

public class UIDraggablePanel2 : MonoBehaviour
{
	public delegate void ItemCallback(UIListItem item, int index);

	// The row the items are copied from; it holds the row's cUIScrollListBase component.
	public GameObject TemplateObject;
	// Distance between two rows, top to bottom.
	public float ItemHeight = 100f;

	List<UIListItem> mItems = new List<UIListItem>();

	// Makes count rows (reusing those of an earlier Init, dropping the extra ones) and calls
	// callback for each, in order, once it is active.
	public void Init(int count, ItemCallback callback)
	{
		NGUITools.SetActive(TemplateObject, false);
		while (mItems.Count > count)
		{
			GameObject old = mItems[mItems.Count - 1].Target;
			mItems.RemoveAt(mItems.Count - 1);
			NGUITools.SetActive(old, false);
			Destroy(old);
		}
		while (mItems.Count < count)
		{
			GameObject go = (GameObject)Instantiate(TemplateObject);
			go.name = TemplateObject.name;
			go.transform.parent = transform;
			go.transform.localScale = TemplateObject.transform.localScale;
			UIListItem item = new UIListItem();
			item.Target = go;
			mItems.Add(item);
		}
		ResetPosition();
		for (int i = 0; i < count; i++)
		{
			NGUITools.SetActive(mItems[i].Target, true);
			callback(mItems[i], i);
		}
	}

	// Back to the top of the list. Nothing scrolls here, so the rows just stand one under another.
	public void ResetPosition()
	{
		for (int i = 0; i < mItems.Count; i++)
			mItems[i].Target.transform.localPosition = new Vector3(0f, -i * ItemHeight, 0f);
	}

	// Lays the rows out again where the list stands, which is always its top here.
	public void UpdateCurrentPosition()
	{
		ResetPosition();
	}
}
