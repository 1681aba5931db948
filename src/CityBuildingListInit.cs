using UnityEngine;

/// <summary>The list of buildings to build on a city floor.</summary>
public class CityBuildingListInit : MonoBehaviour
{
}
