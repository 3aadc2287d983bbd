// Stand-in for Unity's engine (UnityEngine): EngineHost, the player loop the host and tests drive
// (scene registry, frames, message delivery, prefabs, collisions, logs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 1f / 60f;
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		// The text of the GUI button the host pressed; GUI.Button consumes it.
		public static string PendingGuiButton;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
		internal static bool inFrame;
		internal static int phase;
		internal const int PhaseFixed = 1, PhaseUpdate = 2, PhaseLate = 3, PhaseGui = 4, PhaseEndOfFrame = 5;

		static string _dataPath;
		public static string DataPath
		{
			get
			{
				if (_dataPath == null)
				{
					_dataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(_dataPath))
						_dataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-data");
				}
				return _dataPath;
			}
			set { _dataPath = value; PlayerPrefs.Load(); }
		}

		public static IEnumerable<GameObject> Objects => Live().ToList();
		internal static IEnumerable<GameObject> Live() { foreach (var g in objects.ToArray()) if (!g.prefab && !g.destroyed) yield return g; }
		internal static void Register(GameObject g) => objects.Add(g);
		internal static void Unregister(GameObject g) => objects.Remove(g);

		public static void Reset()
		{
			// Like a scene unload: every old object now compares equal to null (no callbacks run).
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			objects.Clear(); doomed.Clear(); MonoBehaviour.timers.Clear(); Coroutines.Clear();
			Time.Reset();
			Log.Clear(); Errors.Clear(); PendingGuiButton = null;
			AudioSource.Played.Clear(); Application.Reset(); EngineSettings.Reset();
			inFrame = false; phase = 0;
			PlayerPrefs.Load();
		}

		// The hierarchy becomes a template: it never runs and is not found; every object in it is
		// marked active (set a child's active to false afterwards for clones that start inactive).
		public static void MakePrefab(GameObject root)
		{
			foreach (var t in Walk(root.transform)) { var g = t.gameObject; if (g.Running) g.active = false; g.prefab = true; g.activeSelf = true; }
		}
		static IEnumerable<Transform> Walk(Transform t) { yield return t; foreach (var c in t.children.ToArray()) foreach (var d in Walk(c)) yield return d; }

		public static void PressGuiButton(string text) => PendingGuiButton = text;

		// Sends a message with an optional argument to every running script in the scene (OnApplicationFocus, OnApplicationPause ...).
		public static void Broadcast(string message, object arg = null)
		{
			foreach (var g in Live().ToList()) if (g.Running) Deliver(g, message, arg);
		}

		// A collision as the physics engine reports it (or a trigger when either collider is a trigger).
		public static void Collide(GameObject a, GameObject b, Vector3 point)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger))
			{
				if (a.Running) Deliver(a, "OnTriggerEnter", cb);
				if (b.Running) Deliver(b, "OnTriggerEnter", ca);
				return;
			}
			Rigidbody ra = ca != null ? ca.attachedRigidbody : a.GetComponent<Rigidbody>(), rb = cb != null ? cb.attachedRigidbody : b.GetComponent<Rigidbody>();
			Vector3 va = ra != null ? ra.velocity : Vector3.zero, vb = rb != null ? rb.velocity : Vector3.zero;
			Collision Make(GameObject other, Collider mine, Collider theirs, Rigidbody otherBody, Vector3 rel) => new Collision
			{
				collider = theirs, gameObject = other, transform = other.transform, rigidbody = otherBody, relativeVelocity = rel,
				contacts = new[] { new ContactPoint { point = point, normal = (point - other.transform.position).normalized, thisCollider = mine, otherCollider = theirs } }
			};
			var forA = Make(b, ca, cb, rb, vb - va);
			var forB = Make(a, cb, ca, ra, va - vb);
			if (a.Running) Deliver(a, "OnCollisionEnter", forA);
			if (b.Running) Deliver(b, "OnCollisionEnter", forB);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step();
		}

		// One frame: Start, fixed steps, Start for scripts enabled by them, Update, Invoke timers, coroutines, built-in components, LateUpdate, OnGUI,
		// end-of-frame coroutines, destroys.
		public static void Step()
		{
			inFrame = true;
			FlushDestroys();
			Time.Advance(FrameTime);
			float dt = Time.deltaTime;
			phase = PhaseUpdate;
			foreach (var c in Running()) if (!c.started && c.Running) { c.started = true; Call(c, "Start"); }
			phase = PhaseFixed;
			for (int n = 0; Time.fixedDeltaTime > 0 && Time.fixedTime + Time.fixedDeltaTime <= Time.time && n < 200; n++)
			{
				float fdt = Time.fixedDeltaTime;
				Time.fixedTime += fdt; Time.deltaTime = fdt;
				foreach (var c in Running()) c.EngineFixedStep(fdt);
				Each("FixedUpdate");
			}
			if (Time.fixedTime + Time.fixedDeltaTime <= Time.time) Time.fixedTime = Time.time;
			Time.deltaTime = dt;
			phase = PhaseUpdate;
			foreach (var c in Running()) if (!c.started && c.Running) { c.started = true; Call(c, "Start"); }
			Each("Update");
			MonoBehaviour.RunTimers();
			Coroutines.Tick(Coroutines.Frame);
			Coroutines.Tick(Coroutines.Seconds);
			foreach (var c in Running()) if (c.Running) c.EngineFrame();
			phase = PhaseLate;
			Each("LateUpdate");
			phase = PhaseGui;
			Each("OnGUI");
			PendingGuiButton = null;
			phase = PhaseEndOfFrame;
			Coroutines.Tick(Coroutines.EndOfFrame);
			FlushDestroys();
			phase = 0;
			inFrame = false;
		}

		static List<Component> Running()
		{
			var list = new List<Component>();
			foreach (var g in objects.ToArray())
				if (g.Running) foreach (var c in g.components) if (c.Running) list.Add(c);
			return list;
		}
		static void Each(string message)
		{
			foreach (var c in Running())
				if (c.started && c.Running) Call(c, message);
		}

		internal static void ScheduleDestroy(Object obj, float due)
		{
			int i = doomed.FindIndex(d => ReferenceEquals(d.obj, obj));
			if (i < 0) doomed.Add((obj, due)); else if (due < doomed[i].due) doomed[i] = (obj, due);
		}
		static void FlushDestroys()
		{
			foreach (var d in doomed.ToArray())
				if (d.due <= Time.time) { doomed.Remove(d); if (!d.obj.destroyed) d.obj.DestroyNow(); }
		}

		// ---- messages by reflection ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// A method of that name with the given parameter count, private ones too, declared on the script's own classes.
		internal static MethodInfo Find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out var m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethodDefinition);
			return methods[(type, name, args)] = m;
		}

		// Calls a lifecycle message without arguments; an IEnumerator result runs as a coroutine.
		internal static void Call(Component c, string message)
		{
			if (c is MonoBehaviour mb && Find(c.GetType(), message, 0) != null) Routine(mb, Invoke(mb, message, null, out _));
		}

		// Calls the named method and returns its result (one taking the argument if there is one, else one without); reports exceptions.
		internal static object Invoke(MonoBehaviour mb, string name, object arg, out bool found)
		{
			Type t = mb.GetType();
			MethodInfo m1 = Find(t, name, 1), m0 = Find(t, name, 0);
			MethodInfo m = arg != null && m1 != null && m1.GetParameters()[0].ParameterType.IsInstanceOfType(arg) ? m1 : m0 ?? m1;
			found = m != null;
			if (m == null) return null;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				if (arg != null && !pt.IsInstanceOfType(arg))
				{
					try { arg = Convert.ChangeType(arg, pt); }
					catch { Debug.LogError("Failed to call function " + name + " of class " + t.Name + ": wrong argument type " + arg.GetType().Name); return null; }
				}
				args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			object result;
			try { result = m.Invoke(mb, args); }
			catch (Exception e) { Report(e, mb); return null; }
			return result;
		}

		static void Routine(MonoBehaviour mb, object result) { if (result is IEnumerator r) Coroutines.Start(mb, r, null); }

		// Sends to every script on the object (enabled or not); true when one had the method.
		internal static bool Deliver(GameObject g, string name, object arg)
		{
			bool found = false;
			foreach (var c in g.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) { Routine(mb, Invoke(mb, name, arg, out bool f)); found |= f; }
			return found;
		}

		internal static void Report(Exception e, Object context)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string where = context is Component c && c.go != null ? " [" + c.go.name + "/" + c.GetType().Name + "]" : "";
			string line = e.GetType().Name + ": " + e.Message + where;
			Console.WriteLine(line + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains("System.Reflection."))));
			Errors.Add(line);
			Log.Add(line);
		}
	}
}
