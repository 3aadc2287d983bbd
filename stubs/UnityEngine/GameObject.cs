// Stand-in for Unity's engine (UnityEngine): GameObject (components, per-object active state, lookup, messages).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, prefab;
		readonly Transform _transform;
		public int layer;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which rejects a tag that is not
		/// defined.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			EngineHost.Register(this);
		}

		public Transform transform => _transform;
		public GameObject gameObject => this;
		internal bool Running => activeSelf && !prefab && !destroyed;

		// Unity 3: active is per object; children keep their own flag.
		public bool active
		{
			get { return activeSelf; }
			set
			{
				if (value == activeSelf || destroyed) { activeSelf = value; return; }
				activeSelf = value;
				if (prefab) return;
				if (value) Activated(); else Deactivated();
			}
		}
		// Every flag in the hierarchy is set first, then each object wakes (so Awake sees its children active).
		public void SetActiveRecursively(bool state)
		{
			var changed = Tree(true).Where(g => g.activeSelf != state).ToList();
			foreach (var g in changed) g.activeSelf = state;
			foreach (var g in changed)
				if (!g.prefab && !g.destroyed && g.activeSelf == state) { if (state) g.Activated(); else g.Deactivated(); }
		}

		internal void Activated()
		{
			foreach (var c in components.ToArray())
			{
				if (!Running) return;
				if (!c.destroyed) c.Wake();
			}
		}

		void Deactivated()
		{
			foreach (var c in components.ToArray())
			{
				if (c is Behaviour b && b.onEnabled) { b.onEnabled = false; EngineHost.Call(c, "OnDisable"); }
				if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
			}
		}

		internal void Attach(Component c) { c.go = this; components.Add(c); }

		// ---- components ----
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			if (type == typeof(Transform)) return _transform;
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (Running) c.Wake();
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().Where(c => !c.destroyed).ToArray();

		// This object and its descendants, depth first; Unity 3 skips an inactive object's own components but still searches its children.
		IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (includeInactive || activeSelf) yield return this;
			foreach (var c in _transform.children.ToArray())
				if (!c.destroyed) foreach (var g in c.gameObject.Tree(includeInactive)) yield return g;
		}
		public Component GetComponentInChildren(Type type) => Tree(false).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
		public T GetComponentInChildren<T>() where T : Component => (T)GetComponentInChildren(typeof(T));
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

		// ---- old shortcuts ----
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public HingeJoint hingeJoint => GetComponent<HingeJoint>();
		public GUIText guiText => GetComponent<GUIText>();

		// ---- lookup ----
		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				var parts = name.TrimStart('/').Split('/', 2);
				foreach (var g in EngineHost.Live())
					if (g.activeSelf && g.name == parts[0] && (!name.StartsWith("/") || g._transform.parent == null))
					{
						var t = g._transform.Find(parts[1]);
						if (t != null && t.gameObject.activeSelf) return t.gameObject;
					}
				return null;
			}
			return EngineHost.Live().FirstOrDefault(g => g.activeSelf && g.name == name);
		}

		// ---- messages ----
		public void SendMessage(string methodName) => SendMessage(methodName, null);
		public void SendMessage(string methodName, object value)
		{
			bool received = Running && EngineHost.Deliver(this, methodName, value);
			if (!received && Running)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			if (Running) Deactivated();
			foreach (var c in components.ToArray()) c.DestroyNow();
			foreach (var ch in _transform.children.ToArray()) ch.gameObject.DestroyNow();
			_transform.Adopt(null);
			_transform.destroyed = true;
			destroyed = true;
			EngineHost.Unregister(this);
		}
	}
}
