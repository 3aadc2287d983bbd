// Stand-in for Unity's engine (UnityEngine): MonoBehaviour (Invoke timers, coroutines, print).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal sealed class Timer { public MonoBehaviour owner; public string method; public float due, rate; public bool dead; }
		internal static readonly List<Timer> timers = new List<Timer>();

		public void Invoke(string methodName, float time) => timers.Add(new Timer { owner = this, method = methodName, due = Time.time + time, rate = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => timers.Add(new Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		public void CancelInvoke() { foreach (var t in timers) if (t.owner == (object)this) t.dead = true; timers.RemoveAll(t => t.dead); }
		public void CancelInvoke(string methodName) { foreach (var t in timers) if (t.owner == (object)this && t.method == methodName) t.dead = true; timers.RemoveAll(t => t.dead); }

		// Runs due timers in scaled time; they go on while the object is inactive, and end with it.
		internal static void RunTimers()
		{
			foreach (var t in timers.ToArray())
			{
				if (t.dead || t.due > Time.time) continue;
				if (t.owner.destroyed) { t.dead = true; continue; }
				if (t.rate > 0) t.due += t.rate; else t.dead = true;
				// Whether the method was found is ignored, so a missing method is skipped silently
				// here, whereas Unity logs an error for it. A method with one parameter can also
				// be called here, with a default argument, whereas Unity only calls a method with
				// no parameters.
				EngineHost.Invoke(t.owner, t.method, null, out _);
			}
			timers.RemoveAll(t => t.dead);
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var routine = EngineHost.Invoke(this, methodName, value, out bool found) as IEnumerator;
			if (!found) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return routine == null ? null : Coroutines.Start(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) => Coroutines.Stop(this, methodName);
		public void StopAllCoroutines() => Coroutines.StopAll(this);

		public static void print(object message) => Debug.Log(message);
	}
}
