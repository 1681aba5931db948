/*
 * Generic static instance holder: a subclass's Awake stores the object as T, and Instance returns
 * it, or null before that Awake has run.
 */
using UnityEngine;

public class MonoSingletonBase <T> : MonoBehaviour where T : class
{
	#region Variable
	private static T singleTonObject;
	#endregion
	
	#region Method

	public virtual void Awake() 
	{ 
		singleTonObject = this as T;
	}

	public static T Instance
	{
		get
		{
			return singleTonObject;
		}
	}
	#endregion
}
