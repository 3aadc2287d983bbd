// Scene building: Unity would load these objects from a scene file; here they are made in code.
// Every object is made inactive, wired, then activated in Activate's order (Awake runs then).
// Missing art is a blank placeholder: clips and sounds have a name and a length, widgets are blank.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public static readonly List<string> Names = new List<string> { "game", "monster-viewer", "tankie-viewer", "explosions" };

	static List<GameObject> made = new List<GameObject>();
	static HashSet<GameObject> hidden = new HashSet<GameObject>();

	/// <summary>Forgets every object, builds the named scene, activates it and runs its first frame.</summary>
	public static void Build(string name)
	{
		EngineHost.Reset();
		// A fresh start of the app: the plug-ins forget their sessions, records and listeners too.
		IABAndroid.Reset(); Prime31.FacebookAndroid.Reset(); Prime31.TwitterAndroid.Reset(); P31.FlurryAndroid.Reset();
		PlayHavenManager.Reset(); PoolManager.Pools.Clear();
		Commands.Reset();
		made.Clear();
		hidden.Clear();
		switch (name) {
			case "game": BuildGame(); break;
			case "monster-viewer": BuildMonsterViewer(); break;
			case "tankie-viewer": BuildTankieViewer(); break;
			case "explosions": BuildExplosions(); break;
			default: throw new ArgumentException("unknown scene " + name);
		}
		EngineHost.Step(); // the first frame: every Start runs
		EngineHost.Broadcast("OnApplicationPause", false); // the device gives the started app its focus
		EngineHost.Broadcast("OnApplicationFocus", true);
	}

	// ---- helpers ----

	/// <summary>A new inactive object.</summary>
	public static GameObject Obj(string name, GameObject parent = null, string layer = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.active = false;
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		if (layer != null) go.layer = LayerMask.NameToLayer(layer);
		made.Add(go);
		return go;
	}

	/// <summary>An object that stays inactive at start (a hidden panel and everything under it).</summary>
	static GameObject Hidden(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = Obj(name, parent, null, x, y, z);
		hidden.Add(go);
		return go;
	}

	/// <summary>Turns a hierarchy into a template (never runs, not found); Instantiate gives live clones.</summary>
	static Transform Prefab(GameObject root)
	{
		foreach (var t in root.GetComponentsInChildren<Transform>(true)) made.Remove(t.gameObject);
		EngineHost.MakePrefab(root);
		return root.transform;
	}

	/// <summary>
	/// Activates the trees of the given objects first, in order, then every other tree: in a tree the children
	/// wake before their parent (an Awake may look into its children). Hidden objects stay inactive, and an
	/// object a script has already switched off is not switched on again.
	/// </summary>
	static void Activate(params GameObject[] first)
	{
		var done = new HashSet<GameObject>();
		foreach (var go in first) ActivateTree(go, done);
		foreach (var go in made.ToArray()) if (go.transform.parent == null) ActivateTree(go, done);
	}

	static void ActivateTree(GameObject go, HashSet<GameObject> done)
	{
		if (!go || hidden.Contains(go) || !done.Add(go)) return;
		foreach (var c in go.GetComponentsInChildren<Transform>(true))
			if (c.parent == go.transform) ActivateTree(c.gameObject, done);
		go.active = true;
	}

	public static AnimationClip Clip(string name, float length = 1f)
	{
		return new AnimationClip { name = name, length = length };
	}

	public static AudioClip Snd(string name)
	{
		return new AudioClip { name = name, length = 1f };
	}

	/// <summary>An Animation holding blank clips of the given names (length 0.5 s unless "name:length").</summary>
	public static Animation Anim(GameObject go, params string[] clips)
	{
		var a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (var c in clips) {
			var parts = c.Split(':');
			var clip = Clip(parts[0], parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 0.5f);
			a.AddClip(clip, clip.name);
			if (a.clip == null) a.clip = clip;
		}
		return a;
	}

	/// <summary>Adds a clip object to an Animation under its own name and returns it.</summary>
	static AnimationClip AddTo(Animation a, AnimationClip clip)
	{
		if (a[clip.name] == null) a.AddClip(clip, clip.name);
		return clip;
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		var l = Obj(name, parent).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	/// <summary>A button: a label named after the message it sends ("click TARGET METHOD"), so show lists it.</summary>
	static UILabel Button(GameObject parent, string target, string method, string text)
	{
		return Label("click " + target + " " + method, parent, text);
	}

	public static UISprite Sprite(string name, GameObject parent, string sprite = "")
	{
		var s = Obj(name, parent).AddComponent<UISprite>();
		s.spriteName = sprite;
		return s;
	}

	static T Widget<T>(string name, GameObject parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>A box collider of the given size, centred on the object.</summary>
	static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false)
	{
		var b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
		return b;
	}

	static Renderer Mesh(GameObject go)
	{
		var r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = new Material(baseShader);
		return r;
	}

	static ParticleSystem Particles(GameObject go, float duration = 1f)
	{
		var p = go.AddComponent<ParticleSystem>();
		p.duration = duration;
		return p;
	}

	/// <summary>
	/// Gives every empty public clip field of a component a named placeholder: AudioClip fields a sound named
	/// after the field, AudioClip[] fields three sounds, AnimationClip fields a clip added to anim.
	/// </summary>
	static void Fill(object c, Animation anim = null)
	{
		foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null) f.SetValue(c, Snd(f.Name));
			else if (f.FieldType == typeof(AudioClip[]) && (f.GetValue(c) == null || ((AudioClip[])f.GetValue(c)).Length == 0))
				f.SetValue(c, new[] { Snd(f.Name + "1"), Snd(f.Name + "2"), Snd(f.Name + "3") });
			else if (f.FieldType == typeof(AnimationClip) && f.GetValue(c) == null) f.SetValue(c, AddTo(anim, Clip(f.Name)));
		}
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field).SetValue(target, value);
	}

	static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

	static Shader baseShader = Shader.Find("Toon/Basic");
	static Shader outlinedShader = Shader.Find("Toon/Basic Outline");

	// ---- the monster: used by the game and by the monster viewer ----

	static readonly string[] taunts = { "Taunt-Giggle", "Taunt-Scratch", "Taunt-Yawn", "Taunt-Confused", "Taunt-Lookaround", "Taunt-Stop", "Taunt-Wave", "Taunt-Ear", "Taunt-Yell" };

	/// <summary>A monster's model: MonsterAnimation with its Animation, every clip and sound.</summary>
	static MonsterAnimation MonsterModel(string name, GameObject parent)
	{
		var model = Obj(name + "Model", parent);
		Mesh(model);
		var anim = model.AddComponent<Animation>();
		var ma = model.AddComponent<MonsterAnimation>();
		ma.tauntAnimations = Array.ConvertAll(taunts, t => AddTo(anim, Clip(t, 1.5f)));
		ma.dodgeAnimations = new[] { AddTo(anim, Clip("Taunt-Dodge1")), AddTo(anim, Clip("Taunt-Dodge2")), AddTo(anim, Clip("Taunt-Dodge3")) };
		ma.raise = AddTo(anim, Clip("Raise", 0.6f));
		ma.lower = AddTo(anim, Clip("Lower", 0.6f));
		ma.popUp = AddTo(anim, Clip("PopUp", 0.6f));
		ma.sitDown = AddTo(anim, Clip("SitDown", 0.6f));
		ma.evilLaugh = AddTo(anim, Clip("EvilLaugh", 2f));
		ma.powerUp = AddTo(anim, Clip("PowerUp", 1.5f));
		Fill(ma, anim);
		anim.clip = ma.idle;
		return ma;
	}

	// ---- viewers ----

	static GUIText Text(string name, float y)
	{
		var g = Obj(name, null, null, 0.05f, y, 0).AddComponent<GUIText>();
		return g;
	}

	static void ViewerCamera()
	{
		var cam = Obj("Camera", null, null, 0, 1, -5);
		cam.AddComponent<Camera>();
		cam.tag = "MainCamera";
	}

	static void BuildMonsterViewer()
	{
		ViewerCamera();
		var root = Obj("Hottie");
		var ma = MonsterModel("Hottie", root);
		var show = Obj("AnimationViewer").AddComponent<ShowAnimations>();
		show.animations = ma;
		show.guiName = Text("ClipName", 0.95f);
		show.guiLength = Text("ClipLength", 0.9f);
		Activate();
	}

	static void BuildTankieViewer()
	{
		ViewerCamera();
		var t = Obj("Tankie");
		Mesh(t);
		var anim = t.AddComponent<Animation>();
		t.AddComponent<AudioSource>();
		var ta = t.AddComponent<TankieAnimations>();
		ta.hitAngry = AddTo(anim, Clip("Hit-Angry"));
		ta.hitAngryJump = AddTo(anim, Clip("Hit-Angry-Jump"));
		ta.hitConfused = AddTo(anim, Clip("Hit-Confused"));
		ta.hitShake = AddTo(anim, Clip("Hit-Shake"));
		ta.hitSurprised = AddTo(anim, Clip("Hit-Surprised"));
		Fill(ta, anim);
		ta.guiName = Text("ClipName", 0.95f);
		ta.guiLength = Text("ClipLength", 0.9f);
		Activate();
	}

	/// <summary>An explosion effect: a prefab marked as an explosion, with its particles and sound.</summary>
	static GameObject Explosion(string name)
	{
		var e = Obj(name);
		e.AddComponent<HTExplosion>();
		Particles(e, 1f);
		e.AddComponent<AudioSource>();
		Prefab(e);
		return e;
	}

	static void BuildExplosions()
	{
		ViewerCamera();
		var demo = Obj("Demo").AddComponent<demoGUI>();
		demo.explosions = new[] { Explosion("Fireball"), Explosion("Smoke"), Explosion("Sparks"), Explosion("Shockwave"), Explosion("Nuke") };
		Activate();
	}
}
