// Stand-in for the NGUI scroll-list extension's UIListItem: one row of a UIDraggablePanel2, the copy of its template.
using UnityEngine;

public class UIListItem
{
	public GameObject Target;
}
