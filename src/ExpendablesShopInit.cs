using UnityEngine;

/// <summary>
/// The ads tab's expendables list (ScrollView-Panel_expendables); GameManager only keeps it.
/// </summary>
public class ExpendablesShopInit : MonoBehaviour
{
}
