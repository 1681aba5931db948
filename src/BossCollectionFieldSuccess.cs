using UnityEngine;

/// <summary>
/// The field's boss-kill success banner shown instead of the reward box when the boss gave a
/// collection piece; map_rot and map_num name the boss (-1 when hidden).
/// </summary>
public class BossCollectionFieldSuccess : MonoBehaviour
{
	public int map_num = -1;
	public int map_rot = -1;
}
