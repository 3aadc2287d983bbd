// Stand-in for the iTween animation library: iTween.Hash, iTween.MoveTo along a path and iTween.Stop. The
// mover is an iTween component added to the moved object: over "time" seconds of game time it carries the
// object from where it is through the path's nodes (straight lines between them, the progress eased by
// "easetype"), turning it to face along the path when "orientToPath" (reaching that facing in about
// "lookTime" seconds), then removes itself.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutSine, easeInOutSine }

	static readonly List<iTween> running = new List<iTween>();

	public Vector3[] path;
	public float time = 1f;
	public EaseType easeType = EaseType.linear;
	public bool orientToPath;
	public float lookTime;
	public float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Stop(target);
		object p = Arg(args, "path");
		Vector3[] nodes = p as Vector3[];
		if (p is Transform[] ts) nodes = Array.ConvertAll(ts, t => t.position);
		if (nodes == null || nodes.Length == 0) { Debug.LogError("[iTween]: MoveTo " + target.name + " without a path"); return; }
		List<Vector3> pts = new List<Vector3>(nodes);
		if (pts[0] != target.transform.position) pts.Insert(0, target.transform.position);
		iTween tw = target.AddComponent<iTween>();
		tw.path = pts.ToArray();
		tw.time = ToFloat(Arg(args, "time"), 1f);
		object e = Arg(args, "easetype");
		if (e is EaseType et) tw.easeType = et;
		else if (e is string s) tw.easeType = (EaseType)Enum.Parse(typeof(EaseType), s, true);
		tw.orientToPath = Arg(args, "orienttopath") is bool b && b;
		tw.lookTime = ToFloat(Arg(args, "looktime"), 0f);
		running.Add(tw);
	}

	public static void Stop(GameObject target)
	{
		Stop(target, false);
	}

	// Removes the movers of the object (and of its children when includeChildren).
	public static void Stop(GameObject target, bool includeChildren)
	{
		foreach (iTween tw in running.ToArray())
		{
			if (!tw) { running.Remove(tw); continue; }
			bool hit = tw.gameObject == target;
			for (Transform t = tw.transform.parent; !hit && includeChildren && t; t = t.parent) hit = t.gameObject == target;
			if (hit) tw.Remove();
		}
	}

	void Remove()
	{
		running.Remove(this);
		enabled = false;
		Destroy(this);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float u = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Vector3 dir;
		Transform tr = transform;
		tr.position = PointAt(Ease(u), out dir);
		if (orientToPath && dir.sqrMagnitude > 0f)
		{
			Quaternion look = Quaternion.LookRotation(dir);
			tr.rotation = lookTime > 0f ? Quaternion.Slerp(tr.rotation, look, Time.deltaTime / lookTime) : look;
		}
		if (u >= 1f) Remove();
	}

	float Ease(float u)
	{
		switch (easeType)
		{
			case EaseType.easeInSine: return 1f - Mathf.Cos(u * Mathf.PI / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(u * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return (1f - Mathf.Cos(u * Mathf.PI)) / 2f;
			default: return u;
		}
	}

	// The point at fraction u of the path's length, and the direction of the line it lies on.
	Vector3 PointAt(float u, out Vector3 dir)
	{
		dir = Vector3.zero;
		float total = 0f;
		for (int i = 0; i + 1 < path.Length; i++) total += Vector3.Distance(path[i], path[i + 1]);
		float d = u * total;
		for (int i = 0; i + 1 < path.Length; i++)
		{
			Vector3 seg = path[i + 1] - path[i];
			float len = seg.magnitude;
			if (len <= 0f) continue;
			dir = seg;
			if (d <= len) return path[i] + seg * (d / len);
			d -= len;
		}
		return path[path.Length - 1];
	}

	static object Arg(Hashtable args, string key)
	{
		foreach (DictionaryEntry e in args)
			if (string.Equals(e.Key as string, key, StringComparison.OrdinalIgnoreCase)) return e.Value;
		return null;
	}

	static float ToFloat(object o, float fallback)
	{
		return o == null ? fallback : Convert.ToSingle(o);
	}
}
