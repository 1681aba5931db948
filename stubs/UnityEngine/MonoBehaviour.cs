// Stand-in for Unity's engine: MonoBehaviour (Invoke, InvokeRepeating, CancelInvoke, coroutines) and the yield instructions; EngineLoop runs them each frame on scaled game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;      // Awake has been called
		internal bool isOn;        // OnEnable has been called, and no OnDisable since
		internal bool started;     // Start has been called (or there is none)
		internal Action updateCall;
		internal Action lateUpdateCall;

		public void Invoke(string methodName, float time) { Invocation.Add(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Invocation.Add(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Invocation.Cancel(this, null); }

		public void CancelInvoke(string methodName) { Invocation.Cancel(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, false);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Coroutine.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName) { Coroutine.Stop(c => c.owner == this && c.methodName == methodName); }

		public void StopCoroutine(IEnumerator routine) { Coroutine.Stop(c => c.owner == this && c.routine == routine); }

		public void StopCoroutine(Coroutine routine) { Coroutine.Stop(c => c == routine); }

		public void StopAllCoroutines() { Coroutine.Stop(c => c.owner == this); }
	}

	public class YieldInstruction { }

	// Resumes the coroutine once this much scaled game time (Time.time) has passed.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine. It first runs at StartCoroutine up to its first yield; EngineLoop.Frame
	// resumes it after the Updates, once what it yielded is over: null or any other value waits a
	// frame, WaitForSeconds the time, WWW and AsyncOperation until isDone, a nested IEnumerator or
	// Coroutine until it ends. An exception is logged and ends the coroutine.
	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();

		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		object wait;
		double resumeAt;
		int stepFrame;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			running.Add(c);
			c.Step();
			return c;
		}

		void Step()
		{
			stepFrame = EngineLoop.frameCount;
			try
			{
				if (!routine.MoveNext())
				{
					done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				done = true;
				return;
			}
			wait = routine.Current;
			if (wait is WaitForSeconds w)
				resumeAt = EngineLoop.time + w.seconds;
			else if (wait is IEnumerator nested)
				wait = Start(owner, nested, null);
		}

		bool Ready()
		{
			if (stepFrame >= EngineLoop.frameCount)
				return false;
			if (wait is WaitForSeconds)
				return EngineLoop.time >= resumeAt;
			if (wait is Coroutine c)
				return c.done;
			if (wait is WWW www)
				return www.isDone;
			if (wait is AsyncOperation op)
				return op.isDone;
			return true;
		}

		internal static void RunAll()
		{
			int count = running.Count;
			for (int i = 0; i < count; i++)
			{
				Coroutine c = running[i];
				if (!c.done && c.Ready())
					c.Step();
			}
			running.RemoveAll(c => c.done);
		}

		internal static void Stop(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in running)
				if (!c.done && match(c))
				{
					c.done = true;
					if (c.wait is Coroutine nested)
						Stop(n => n == nested);
				}
		}
	}

	// An Invoke or InvokeRepeating waiting for its time (scaled game time).
	sealed class Invocation
	{
		internal static readonly List<Invocation> pending = new List<Invocation>();

		MonoBehaviour target;
		string methodName;
		double at;
		float repeatRate;
		bool cancelled;

		internal static void Add(MonoBehaviour target, string methodName, float time, float repeatRate)
		{
			pending.Add(new Invocation { target = target, methodName = methodName, at = EngineLoop.time + time, repeatRate = repeatRate });
		}

		internal static void Cancel(MonoBehaviour target, string methodName)
		{
			foreach (Invocation inv in pending)
				if (inv.target == target && (methodName == null || inv.methodName == methodName))
					inv.cancelled = true;
		}

		internal static void RunAll()
		{
			int count = pending.Count;
			for (int i = 0; i < count; i++)
			{
				Invocation inv = pending[i];
				if (inv.cancelled || inv.target.destroyed || EngineLoop.time < inv.at)
					continue;
				if (inv.repeatRate > 0f)
					inv.at += inv.repeatRate;
				else
					inv.cancelled = true;
				MethodInfo m = Messages.Find(inv.target.GetType(), inv.methodName, false);
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.methodName + " couldn't be called.");
				else
					Messages.Call(inv.target, m, null);
			}
			pending.RemoveAll(inv => inv.cancelled || inv.target.destroyed);
		}
	}
}
