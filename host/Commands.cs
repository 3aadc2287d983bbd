// Typed commands, turned into what a device (time, touches, buttons, tilt, focus) and the physics
// engine (collisions) would deliver to the running scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Commands
{
	public const string Usage = "commands: wait SECONDS | click OBJECT METHOD | press OBJECT X Y Z | drag OBJECT X Y Z | release OBJECT"
		+ " | hit OBJECT [OTHER] | gui TEXT | tilt ORIENTATION | focus on|off | quit | show";

	/// <summary>True once "quit" has run.</summary>
	public static bool Quitting;

	static Projectile _lastFired;
	static Vector3 _lastTouch;

	/// <summary>Forgets the previous scene's touches and projectile (Scenes.Build calls it).</summary>
	public static void Reset()
	{
		Quitting = false;
		_lastFired = null;
		_lastTouch = Vector3.zero;
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>Runs one command line; returns what it prints (empty for none).</summary>
	public static string Execute(string line)
	{
		string[] p = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0 || p[0].StartsWith("#")) return "";
		try {
			switch (p[0]) {
				case "wait" when p.Length == 2:
					EngineHost.Run(F(p[1]));
					return "";
				case "click" when p.Length >= 3:
					return Click(p);
				case "press" when p.Length == 5:
				case "drag" when p.Length == 5:
					return Touch(p[1], p[0] == "press", new Vector3(F(p[2]), F(p[3]), F(p[4])));
				case "release" when p.Length == 2:
					return Release(p[1]);
				case "hit" when p.Length == 2 || p.Length == 3:
					return Hit(p[1], p.Length == 3 ? p[2] : null);
				case "gui" when p.Length >= 2:
					EngineHost.PressGuiButton(line.Trim().Substring(4).Trim());
					EngineHost.Step();
					return "";
				case "tilt" when p.Length == 2:
					Input.SetDeviceOrientation((DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), p[1], true));
					return "";
				case "focus" when p.Length == 2 && (p[1] == "on" || p[1] == "off"):
					EngineHost.Broadcast("OnApplicationPause", p[1] == "off");
					EngineHost.Broadcast("OnApplicationFocus", p[1] == "on");
					return "";
				case "quit":
					EngineHost.Broadcast("OnApplicationQuit");
					Quitting = true;
					return "";
				case "show":
					return Show();
				case "help":
					return Usage;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException) {
			return "error: " + e.Message + "\n" + Usage;
		}
		return "unknown command: " + line.Trim() + "\n" + Usage;
	}

	/// <summary>A live scene object by name (a clone may be asked for without "(Clone)"); active ones first.</summary>
	public static GameObject Find(string name)
	{
		var all = EngineHost.Objects.Where(g => (g.name == name || g.name == name + "(Clone)")).ToList();
		return all.FirstOrDefault(g => g.active) ?? all.FirstOrDefault();
	}

	/// <summary>A button press: only a shown button ("click TARGET METHOD", as show lists it) sends its message to its target.</summary>
	static string Click(string[] p)
	{
		string button = string.Join(" ", p);
		if (!EngineHost.Objects.Any(g => g.name == button && Visible(g))) return "error: no button on screen sends " + string.Join(" ", p.Skip(1));
		GameObject go = Find(p[1]);
		if (go == null || !go.active) return "error: " + p[1] + " is not active";
		go.SendMessage(p[2]);
		return "";
	}

	/// <summary>A finger down (press) or moving (drag) on the object, at a point of the pull plane; then a frame.</summary>
	static string Touch(string name, bool press, Vector3 point)
	{
		GameObject go = Find(name);
		if (go == null) return "error: no object named " + name;
		UICamera.lastHit.point = point;
		if (press) go.SendMessage("OnPress", true);
		else go.SendMessage("OnDrag", new Vector2(point.x - _lastTouch.x, point.y - _lastTouch.y));
		_lastTouch = point;
		EngineHost.Step();
		return "";
	}

	/// <summary>The finger lifts: a projectile that leaves the slingshot becomes the "last fired" one.</summary>
	static string Release(string name)
	{
		GameObject go = Find(name);
		if (go == null) return "error: no object named " + name;
		var waiting = Projectiles().Where(p => p.rigidbody.isKinematic).ToList();
		go.SendMessage("OnPress", false);
		Projectile fired = waiting.FirstOrDefault(p => p && !p.rigidbody.isKinematic);
		if (fired != null) _lastFired = fired;
		EngineHost.Step();
		return fired != null ? "fired " + fired.type : "";
	}

	static IEnumerable<Projectile> Projectiles()
	{
		return EngineHost.Objects.Where(g => g.active).Select(g => g.GetComponent<Projectile>()).Where(p => p != null);
	}

	/// <summary>The object's collider (its own or its first live child's), or null with the error line when there is none or it is off.</summary>
	static Collider LiveCollider(string name, out string error)
	{
		GameObject go = Find(name);
		Collider c = go == null ? null : go.GetComponent<Collider>() ?? go.GetComponentsInChildren<Collider>().FirstOrDefault(k => k.enabled && k.gameObject.active);
		error = go == null ? "error: no object named " + name : c == null ? "error: " + name + " has no collider"
			: !c.enabled || !Visible(c.gameObject) ? "error: " + name + "'s collider is off" : null;
		return error == null ? c : null;
	}

	/// <summary>The last fired projectile (or, given OTHER, the named object) collides with the target's live collider.</summary>
	static string Hit(string name, string other)
	{
		Collider target = LiveCollider(other ?? name, out string error);
		if (target == null) return error;
		if (other != null) {
			Collider mover = LiveCollider(name, out error);
			if (mover == null) return error;
			EngineHost.Collide(mover.gameObject, target.gameObject, target.bounds.center);
			return "";
		}
		Projectile proj = _lastFired ? _lastFired : Projectiles().LastOrDefault(p => !p.rigidbody.isKinematic);
		if (proj == null) return "error: no projectile in flight";
		Vector3 point = target.bounds.center;
		proj.transform.position = point;
		EngineHost.Collide(proj.gameObject, target.gameObject, point);
		return "";
	}

	/// <summary>True when the object and every parent are active (what would be drawn), and not on a main menu that is away.</summary>
	static bool Visible(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent) {
			if (!t.gameObject.active) return false;
			var menu = t.GetComponent<MainMenuManager>();
			if (menu != null && !menu.Active) return false;
		}
		return true;
	}

	/// <summary>The screen as text: each visible panel with its visible labels (buttons as their click command).</summary>
	public static string Show()
	{
		var sb = new StringBuilder();
		var groups = new Dictionary<GameObject, List<string>>();
		var order = new List<GameObject>();
		foreach (var go in EngineHost.Objects) {
			if (!Visible(go)) continue;
			var label = go.GetComponent<UILabel>();
			var panel = go.GetComponent<UIPanel>();
			var slider = go.GetComponent<UISlider>();
			if (panel == null && label == null && slider == null) continue;
			GameObject owner = null;
			for (Transform t = go.transform; t != null && owner == null; t = t.parent) if (t.GetComponent<UIPanel>() != null) owner = t.gameObject;
			owner = owner ?? go.transform.root.gameObject;
			if (!groups.ContainsKey(owner)) { groups[owner] = new List<string>(); order.Add(owner); }
			if (slider != null) groups[owner].Add(go.name + ": " + (int)Math.Round(slider.sliderValue * 100) + "%");
			if (label == null || string.IsNullOrEmpty(label.text)) continue;
			string text = label.text.Replace("\n", " / ");
			groups[owner].Add(go.name.StartsWith("click ") ? "[" + text + "] -> " + go.name : go.name + ": " + text);
		}
		foreach (var owner in order) {
			if (owner.GetComponent<UIPanel>() == null && groups[owner].Count == 0) continue;
			sb.AppendLine((owner.GetComponent<UIPanel>() != null ? "panel " : "scene ") + owner.name);
			foreach (var l in groups[owner]) sb.AppendLine("  " + l);
		}
		foreach (var go in EngineHost.Objects)
			if (Visible(go) && go.GetComponent<GUIText>() != null) sb.AppendLine("text " + go.name + ": " + go.GetComponent<GUIText>().text);
		var office = new List<string>();
		foreach (var m in UnityEngine.Object.FindObjectsOfType(typeof(MonsterBehaviour)).Cast<MonsterBehaviour>())
			if (m.state != MonsterState.Seated)
				office.Add(m.name + " " + (m.isDecoy ? "decoy " : m.isPowerUp ? m.powerUp + " " : "") + m.state);
		foreach (var b in UnityEngine.Object.FindObjectsOfType(typeof(BossBehaviour)).Cast<BossBehaviour>())
			if (b.isActive) office.Add(b.name + " on a coffee run");
		foreach (var t in UnityEngine.Object.FindObjectsOfType(typeof(Tankie)).Cast<Tankie>())
			foreach (AnimationState a in t.coolerAnimation) if (a.enabled && a.name != t.idle.name) office.Add("Tankie " + a.name);
		foreach (var m in UnityEngine.Object.FindObjectsOfType(typeof(MonsterAnimation)).Cast<MonsterAnimation>())
			if (m.transform.parent == null || m.transform.parent.GetComponent<MonsterBehaviour>() == null)
				foreach (AnimationState a in m.animation) if (a.enabled) office.Add(m.name + " " + a.name);
		foreach (var e in UnityEngine.Object.FindObjectsOfType(typeof(HTExplosion)).Cast<HTExplosion>()) office.Add("explosion " + e.name);
		if (office.Count > 0) sb.AppendLine("office: " + string.Join(", ", office));
		foreach (var p in Projectiles()) sb.AppendLine("projectile " + p.type + (p.rigidbody.isKinematic ? " in the slingshot" : " flying") + " at " + p.transform.position);
		var traj = UnityEngine.Object.FindObjectOfType<Trajectory>();
		if (traj && traj.enabled && traj.hitObject) sb.AppendLine("aiming at " + traj.hitObject.name);
		if (Time.timeScale != 1) sb.AppendLine("time runs at " + Time.timeScale.ToString("0.##", CultureInfo.InvariantCulture) + "x");
		if (GUI.Buttons.Count > 0) sb.AppendLine("gui buttons: " + string.Join(", ", GUI.Buttons));
		return sb.ToString().TrimEnd();
	}
}
