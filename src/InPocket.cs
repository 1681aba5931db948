using UnityEngine;

/// <summary>
/// One pocket ball of the player's pets in the field (30 basic, 10 boss, pooled by GameManager):
/// its number in the pool and the monster sprite GameManager shows or hides with alpha.
/// </summary>
public class InPocket : MonoBehaviour
{
	public int number;
	public UISprite sprite_mon;
}
