using UnityEngine;

/// <summary>A companion row of the equipment tab's family page.</summary>
public class EquipmentTapFamilyInfo : MonoBehaviour
{
}
