// Stand-in for Unity's engine (UnityEngine): Object, the base of every engine object (identity, destruction, cloning, lookup).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int _nextId;
		readonly int _id = ++_nextId;
		internal bool destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() => _id;
		public override int GetHashCode() => _id;
		public override bool Equals(object o) => o is Object x ? this == x : (o == null && destroyed);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); return da || db ? da && db : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);

		// ---- destruction ----
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (Dead(obj)) return;
			EngineHost.ScheduleDestroy(obj, Time.time + Math.Max(t, 0f));
		}
		public static void DestroyImmediate(Object obj) { if (!Dead(obj)) obj.DestroyNow(); }

		internal virtual void DestroyNow() { destroyed = true; }

		// ---- lookup ----
		public static Object[] FindSceneObjectsOfType(Type type) => FindObjectsOfType(type);
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			if (type.IsAssignableFrom(typeof(GameObject))) found.AddRange(EngineHost.Live().Where(g => g.active));
			found.AddRange(EngineHost.Live().Where(g => g.active).SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)));
			var arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}
		public static Object FindObjectOfType(Type type) { var a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		// ---- cloning ----
		public static Object Instantiate(Object original) => Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

		static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
			if (srcRoot == null)
			{
				var copy = (Object)original.MemberwiseClone();
				typeof(Object).GetField("_id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, ++_nextId);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(GameObject src, GameObject dst)>();
			GameObject root = CloneTree(srcRoot, null, map, pairs);
			root.name = srcRoot.name + "(Clone)";
			foreach (var (src, dst) in pairs)
				for (int i = 0; i < src.components.Count; i++)
				{
					var sc = src.components[i];
					if (sc is Transform) continue;
					CopyFields(sc, dst.components[i], map);
					dst.components[i].EngineAfterClone(sc);
				}
			Transform rt = root.transform, st = srcRoot.transform;
			rt.position = pos ?? st.position;
			rt.rotation = rot ?? st.rotation;
			bool fromPrefab = srcRoot.prefab;
			foreach (var (src, dst) in pairs) { dst.activeSelf = src.activeSelf || (fromPrefab && dst == root); dst.prefab = false; }
			foreach (var (src, dst) in pairs) if (dst.activeSelf) dst.Activated();
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(GameObject, GameObject)> pairs)
		{
			var dst = new GameObject(src.name) { activeSelf = false };
			dst.layer = src.layer; dst.tag = src.tag;
			map[src] = dst; pairs.Add((src, dst));
			foreach (var sc in src.components)
			{
				Component dc = sc is Transform ? dst.transform : (Component)Activator.CreateInstance(sc.GetType(), true);
				if (!(sc is Transform)) dst.Attach(dc);
				map[sc] = dc;
			}
			Transform s = src.transform, d = dst.transform;
			d.Adopt(parent);
			d.localPosition = s.localPosition; d.localRotation = s.localRotation; d.localScale = s.localScale;
			foreach (var child in s.children.ToArray()) if (!child.destroyed) CloneTree(child.gameObject, d, map, pairs);
			return dst;
		}

		// Engine built-ins copy every field; scripts copy the fields the inspector serialises (public or
		// [SerializeField], of a type Unity serialises); the rest keep what the new instance's constructor gave them.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool all = !(src is MonoBehaviour);
			for (Type t = src.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (all || Serialised(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, all));
			if (src is Behaviour sb) ((Behaviour)dst).enabledField = sb.enabledField;
		}

		static bool Serialised(FieldInfo f) => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsStatic
			&& (f.Attributes & FieldAttributes.NotSerialized) == 0 && Serialisable(f.FieldType, 0);
		static bool Serialisable(Type t, int depth)
		{
			// Every value type passes here, so a field of a custom struct is copied even without
			// [Serializable], which Unity does not serialise.
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType) return true;
			// Inside an array or List only the kinds accepted on the line above count. So a field
			// holding an array or List of a [Serializable] class is not copied here and keeps its
			// constructor value, although Unity serialises such collections.
			if (depth > 0) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialisable(t.GetElementType(), 1);
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serialisable(t.GetGenericArguments()[0], 1);
			return t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
		}

		// References into the cloned hierarchy point at the clones; arrays and lists are new; a script's serialisable class is copied.
		static object CopyValue(object v, Dictionary<Object, Object> map, bool builtIn)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a)
			{
				var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, builtIn), i);
				return na;
			}
			var vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(vt);
				foreach (var e in (IList)v) nl.Add(CopyValue(e, map, builtIn));
				return nl;
			}
			if (builtIn || !Serialisable(vt, 0)) return v;
			var copy = Activator.CreateInstance(vt, true);
			foreach (var f in vt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (Serialised(f)) f.SetValue(copy, CopyValue(f.GetValue(v), map, false));
			return copy;
		}
	}
}
