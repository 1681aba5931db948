// Stand-in for NGUI's EventDelegate: a callback kept in a list, as the tweens' onFinished holds them.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		if (mCallback != null)
			mCallback();
	}

	public static void Execute(List<EventDelegate> list)
	{
		// A copy, so a callback may add to or clear the list it is called from.
		foreach (EventDelegate del in list.ToArray())
			del.Execute();
	}
}
