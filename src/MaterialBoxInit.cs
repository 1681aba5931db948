using UnityEngine;

/// <summary>
/// The ads tab's material box list (ScrollView-Panel_Material_box); GameManager only keeps it.
/// </summary>
public class MaterialBoxInit : MonoBehaviour
{
}
