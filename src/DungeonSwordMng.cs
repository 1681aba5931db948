using UnityEngine;

/// <summary>The dungeon sword upgrade popup (prefab popup_dungeon_sword_up).</summary>
public class DungeonSwordMng : MonoBehaviour
{
}
