// Stand-in for Unity's engine (UnityEngine): Component and Behaviour (ownership, shortcuts, enabled state).
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get { return go != null ? go.name : ""; } set { if (go != null) go.name = value; } }

		// Hooks for built-in components: awake, per frame (after Update), per fixed step, after cloning.
		internal virtual void EngineAwake() { }
		internal virtual void EngineFrame() { }
		internal virtual void EngineFixedStep(float dt) { }
		internal virtual void EngineAfterClone(Component source) { }

		internal bool Running => go != null && go.Running && !destroyed && (!(this is Behaviour b) || b.enabledField);

		internal void Wake()
		{
			if (!awoken) { awoken = true; EngineAwake(); EngineHost.Call(this, "Awake"); }
			if (this is Behaviour b && b.enabledField && !b.onEnabled && !destroyed && go.Running) { b.onEnabled = true; EngineHost.Call(this, "OnEnable"); }
		}

		internal override void DestroyNow()
		{
			// Destroying a Transform is silently skipped here, where Unity refuses it and logs an
			// error.
			if (destroyed || this is Transform) return;
			if (this is Behaviour b && b.onEnabled) { b.onEnabled = false; EngineHost.Call(this, "OnDisable"); }
			if (awoken) EngineHost.Call(this, "OnDestroy");
			if (this is MonoBehaviour mb) { Coroutines.StopAll(mb); mb.CancelInvoke(); }
			go.components.Remove(this);
			destroyed = true;
		}

		// ---- forwards to the GameObject ----
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);

		// ---- old shortcuts ----
		public Renderer renderer => go.renderer;
		public AudioSource audio => go.audio;
		public Animation animation => go.animation;
		public Rigidbody rigidbody => go.rigidbody;
		public Collider collider => go.collider;
		public Camera camera => go.camera;
		public ParticleSystem particleSystem => go.particleSystem;
		public ParticleEmitter particleEmitter => go.particleEmitter;
		public HingeJoint hingeJoint => go.hingeJoint;
		public GUIText guiText => go.guiText;
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true, onEnabled;
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (go == null || !go.Running || !awoken || destroyed) return;
				if (value && !onEnabled) { onEnabled = true; EngineHost.Call(this, "OnEnable"); }
				else if (!value && onEnabled) { onEnabled = false; EngineHost.Call(this, "OnDisable"); }
			}
		}
	}
}
