// Stand-in for iTween: MoveTo moves an object to a world position over "time" seconds of game time, then sends it the "oncomplete" message.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none }

	Vector3 mFrom;
	Vector3 mTo;
	float mTime;
	float mElapsed;
	bool mStarted;
	string mOnComplete;

	// Reads "position" (Vector3), "time" (seconds, 1 if absent), "easetype" (only linear exists) and
	// "oncomplete" (a method name sent to the object). A new MoveTo replaces the one running.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>())
			Destroy(running);
		iTween tween = target.AddComponent<iTween>();
		tween.mTo = (Vector3)args["position"];
		tween.mTime = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.mOnComplete = args["oncomplete"] as string;
	}

	void Update()
	{
		if (!mStarted)
		{
			mStarted = true;
			mFrom = transform.position;
		}
		mElapsed += Time.deltaTime;
		float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		transform.position = Vector3.Lerp(mFrom, mTo, t);
		if (t < 1f)
			return;
		// Removed first, so the message may start a new MoveTo on the same object.
		Destroy(this);
		if (mOnComplete != null)
			gameObject.SendMessage(mOnComplete);
	}
}
