using UnityEngine;

/// <summary>The collection tab's list (prefab tap_illustration_list).</summary>
public class IllustrationInit : MonoBehaviour
{
}
