using UnityEngine;

/// <summary>The boss collection popup (prefab popup_boss_collection).</summary>
public class BossCollectionInit : MonoBehaviour
{
}
