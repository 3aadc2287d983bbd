// Stand-in for Unity's engine (UnityEngine): legacy Animation, AnimationState, AnimationClip and AnimationEvent.
// Nothing is posed: a playing state's time advances each frame and the clip's events are sent at their times.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public sealed class AnimationEvent
	{
		public string functionName, stringParameter;
		public float time, floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions = SendMessageOptions.RequireReceiver;
		public AnimationState animationState { get; internal set; }
	}

	public sealed class AnimationClip : Object
	{
		List<AnimationEvent> _events = new List<AnimationEvent>();
		public float length { get; set; }
		public WrapMode wrapMode;
		public AnimationEvent[] events { get { return _events.ToArray(); } set { _events = new List<AnimationEvent>(value ?? new AnimationEvent[0]); } }
		public void AddEvent(AnimationEvent e) => _events.Add(e);
		internal List<AnimationEvent> EventList => _events;
	}

	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1, weight;
		public WrapMode wrapMode;
		public int layer;
		public bool enabled;
		internal bool fresh;   // just started at its first frame: events at the start time fire too
		public float length => clip != null ? clip.length : 0;
		internal AnimationState Copy() => (AnimationState)MemberwiseClone();
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		List<AnimationState> _states = new List<AnimationState>();
		List<(AnimationState state, PlayMode mode)> _queue = new List<(AnimationState, PlayMode)>();

		public AnimationState this[string name] => State(name);
		AnimationState State(string name)
		{
			var s = _states.FirstOrDefault(x => x.name == name);
			if (s == null && clip != null && clip.name == name) s = AddState(clip, name);
			return s;
		}
		AnimationState AddState(AnimationClip c, string name)
		{
			var s = new AnimationState { name = name, clip = c };
			_states.Add(s);
			return s;
		}

		public void AddClip(AnimationClip c, string newName)
		{
			var s = _states.FirstOrDefault(x => x.name == newName);
			if (s != null) s.clip = c; else AddState(c, newName);
		}
		public IEnumerator GetEnumerator() => _states.ToArray().GetEnumerator();

		public bool isPlaying => _states.Any(s => s.enabled);
		public bool IsPlaying(string name) => _states.Any(s => s.name == name && s.enabled);

		public bool Play()
		{
			if (clip == null) { Debug.LogWarning("[Animation]: default clip could not be found on " + name); return false; }
			return Play(clip.name);
		}
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			var s = State(animation);
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			Start(s, mode, 1);
			return true;
		}
		/// <summary>
		/// fadeLength is ignored: the state starts at full weight at once and the others stop at
		/// once, unlike Unity, which fades them over fadeLength.
		/// </summary>
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => Play(animation, mode);
		/// <summary>
		/// fadeLength is ignored here, so the weight jumps to targetWeight at once, where Unity
		/// moves it there over fadeLength.
		/// </summary>
		public void Blend(string animation, float targetWeight = 1, float fadeLength = 0.3f)
		{
			var s = State(animation);
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be blended because it couldn't be found!"); return; }
			if (!s.enabled) { Begin(s); }
			s.weight = targetWeight;
		}
		/// <summary>
		/// fadeLength is ignored: a state started or taken from the queue comes in at full weight
		/// at once, unlike Unity's fade.
		/// </summary>
		public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			var s = State(animation);
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be queued because it couldn't be found!"); return null; }
			if (queue == QueueMode.PlayNow || !isPlaying) Start(s, mode, 1);
			else _queue.Add((s, mode));
			return s;
		}

		public void Stop() { foreach (var s in _states) Halt(s); _queue.Clear(); }
		public void Stop(string name) { foreach (var s in _states) if (s.name == name) Halt(s); }
		static void Halt(AnimationState s) { s.enabled = false; s.time = 0; s.weight = 0; }

		void Start(AnimationState s, PlayMode mode, float weight)
		{
			foreach (var o in _states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) Halt(o);
			if (!s.enabled) Begin(s);
			s.weight = weight;
		}
		// A stopped reverse play starts from the end.
		static void Begin(AnimationState s)
		{
			s.enabled = true; s.fresh = true;
			if (s.speed < 0 && s.time <= 0) s.time = s.length;
		}

		WrapMode Wrap(AnimationState s) => s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode != WrapMode.Default ? wrapMode : s.clip != null && s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : WrapMode.Once;

		internal override void EngineAwake()
		{
			if (playAutomatically && clip != null) Play();
		}

		internal override void EngineAfterClone(Component source)
		{
			_states = ((Animation)source)._states.Select(s => s.Copy()).ToList();
			_queue = new List<(AnimationState, PlayMode)>();
		}

		internal override void EngineFrame()
		{
			foreach (var s in _states.ToArray())
			{
				if (!s.enabled || destroyed) continue;
				float len = s.length, prev = s.time, now = prev + Time.deltaTime * s.speed;
				WrapMode wrap = Wrap(s);
				bool once = wrap == WrapMode.Once, clamp = wrap == WrapMode.ClampForever;
				bool ended = once && (s.speed >= 0 ? now >= len : now <= 0);
				if (once || clamp) now = Mathf.Clamp(now, 0, len);
				s.time = now;
				Fire(s, prev, now, wrap);
				s.fresh = false;
				if (ended && s.enabled && s.time == now) Halt(s);
			}
			if (_queue.Count > 0 && !isPlaying && !destroyed)
			{
				var (q, mode) = _queue[0];
				_queue.RemoveAt(0);
				Start(q, mode, 1);
			}
		}

		// Sends the events whose time the play passed between prev and now (in clip time, looping as the wrap mode does).
		void Fire(AnimationState s, float prev, float now, WrapMode wrap)
		{
			var evs = s.clip?.EventList;
			if (evs == null || evs.Count == 0 || prev == now && !s.fresh) return;
			float len = s.length;
			var due = new List<AnimationEvent>();
			if ((wrap == WrapMode.Loop || wrap == WrapMode.PingPong) && len > 0)
			{
				// Walk the clip-time segments crossed; a ping-pong's backward legs are walked backwards.
				float a = Math.Min(prev, now), b = Math.Max(prev, now);
				for (int k = (int)Math.Floor(a / len); k * len <= b && due.Count < 1000; k++)
				{
					float lo = Math.Max(a, k * len) - k * len, hi = Math.Min(b, (k + 1) * len) - k * len;
					bool back = wrap == WrapMode.PingPong && k % 2 != 0;
					foreach (var e in evs)
					{
						float et = back ? len - e.time : e.time;
						if ((et > lo || (s.fresh && et == lo)) && et <= hi) due.Add(e);
					}
				}
			}
			else
			{
				float lo = Math.Min(prev, now), hi = Math.Max(prev, now);
				foreach (var e in evs)
					if (now >= prev ? (e.time > lo || s.fresh && e.time == lo) && e.time <= hi : e.time >= lo && (e.time < hi || s.fresh && e.time == hi)) due.Add(e);
				if (now < prev) due.Reverse();
			}
			foreach (var e in due) if (!destroyed && go.Running) Send(e, s);
		}

		void Send(AnimationEvent e, AnimationState s)
		{
			e.animationState = s;
			bool found = false;
			foreach (var c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				var m = EngineHost.Find(mb.GetType(), e.functionName, 1);
				object arg = null;
				if (m != null)
				{
					Type pt = m.GetParameters()[0].ParameterType;
					arg = pt == typeof(float) ? e.floatParameter : pt == typeof(int) ? e.intParameter : pt == typeof(string) ? e.stringParameter
						: pt == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
				}
				else if (EngineHost.Find(mb.GetType(), e.functionName, 0) == null) continue;
				found = true;
				var r = EngineHost.Invoke(mb, e.functionName, arg, out _);
				if (r is IEnumerator routine) mb.StartCoroutine(routine);
			}
			if (!found && e.messageOptions == SendMessageOptions.RequireReceiver)
				Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver! Are you missing a component?");
		}
	}
}
