// Stand-in for Unity's engine (UnityEngine): coroutines and their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done, running, stopped;
		internal int kind, frame;   // what it waits for: 0 next frame, 1 seconds, 2 end of frame, 4 another coroutine
		internal float until;
		internal Coroutine inner, waiter;
	}

	internal static class Coroutines
	{
		internal const int Frame = 0, Seconds = 1, EndOfFrame = 2, Inner = 4;
		static readonly List<Coroutine> all = new List<Coroutine>();

		internal static void Clear() => all.Clear();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!owner.gameObject.Running)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			all.Add(c);
			Advance(c);
			return c;
		}

		// Runs the routine to its next yield and files what it waits for.
		static void Advance(Coroutine c)
		{
			while (true)
			{
				bool more;
				c.running = true;
				try { more = c.routine.MoveNext(); }
				catch (Exception e) { EngineHost.Report(e, c.owner); more = false; }
				finally { c.running = false; }
				if (!more) { Finish(c); return; }
				if (c.stopped || c.owner.destroyed) { c.done = true; return; }
				object y = c.routine.Current;
				c.frame = Time.frameCount;
				switch (y)
				{
					case WaitForSeconds w: c.kind = Seconds; c.until = Time.time + w.seconds; return;
					case WaitForEndOfFrame _: c.kind = EndOfFrame; c.frame = EngineHost.phase >= EngineHost.PhaseEndOfFrame || !EngineHost.inFrame ? Time.frameCount + 1 : Time.frameCount; return;
					case Coroutine inner:
						if (inner.done) continue;
						c.kind = Inner; c.inner = inner; inner.waiter = c; return;
					default: c.kind = Frame; return;
				}
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			var w = c.waiter;
			if (w != null && !w.done && !w.stopped && w.inner == c && !w.owner.destroyed) { w.inner = null; Advance(w); }
		}

		// Called by the frame loop in each phase; resumes the coroutines whose wait is over.
		internal static void Tick(int kind)
		{
			foreach (var c in all.ToArray())
			{
				if (c.done || c.kind != kind || c.kind == Inner) continue;
				if (c.owner.destroyed) { c.done = true; continue; }
				bool due = kind == Frame ? Time.frameCount > c.frame
					: kind == Seconds ? Time.frameCount > c.frame && Time.time >= c.until
					: Time.frameCount >= c.frame;
				if (due) Advance(c);
			}
			all.RemoveAll(c => c.done);
		}

		internal static void Stop(MonoBehaviour owner, string method)
		{
			foreach (var c in all) if (c.owner == (object)owner && c.method == method && !c.done) Kill(c);
		}
		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (var c in all) if (c.owner == (object)owner && !c.done) Kill(c);
		}
		// A routine stopped while it runs ends at its next yield (or finishes normally); others end now.
		static void Kill(Coroutine c) { c.stopped = true; if (!c.running) c.done = true; }
	}
}
