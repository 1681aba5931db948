using UnityEngine;

/// <summary>
/// The quest tab's daily quest panel (ScrollView-Panel_day_quest), switched on and off by GameManager.
/// </summary>
public class DayQuestInit : MonoBehaviour
{
}
