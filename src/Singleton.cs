using UnityEngine;

/// <summary>
/// A MonoBehaviour singleton: GetInstance finds the component already in the scene, or makes a
/// game object with it when there is none. Read as Singleton&lt;T&gt;.GetInstance or T.GetInstance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T GetInstance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(T)) as T;

				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent(typeof(T)) as T;
				}
			}
			return instance;
		}
	}
}
