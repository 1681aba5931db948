using UnityEngine;

/// <summary>
/// The connection checker the scene holds (GameManager.netCheck); nothing calls into it.
/// </summary>
public class InternetChecker : MonoBehaviour
{
}
