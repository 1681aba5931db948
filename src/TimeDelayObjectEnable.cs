using UnityEngine;

/// <summary>
/// The sword upgrade result tab's delayed parts (tap_sword_upgrade_result); GameManager only keeps it.
/// </summary>
public class TimeDelayObjectEnable : MonoBehaviour
{
}
