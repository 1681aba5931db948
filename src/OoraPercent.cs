using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The auras of MakingInData (its op): each slot's trigger chance, the aura objects by number,
/// those now showing, and where and at which depth the n-th showing aura is drawn.
/// </summary>
public class OoraPercent
{
	public List<int> oora_percent;
	public List<OoraPropertyApply> oora_ppty_apply;
	public List<OoraPropertyApply> oora_on;
	public Vector3[] oora_on_position;
	public int[] oora_spr_depth;
}
