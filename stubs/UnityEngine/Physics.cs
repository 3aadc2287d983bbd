// Stand-in for Unity's engine (UnityEngine): physics without an engine. Rigidbodies move by velocity and
// gravity (no collision response; joints hold their bodies), colliders give world bounds, Physics.Raycast tests
// those bounds; collisions themselves come from the host (EngineHost.Collide).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// Nearest hit against the world bounds of enabled colliders of active scene objects in the mask.
		// Like Unity, a collider that holds the ray's origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			if (direction.sqrMagnitude < 1e-12f) return false;
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (Collider c in AllColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (!HitBox(c.bounds, origin, dir, out float t, out Vector3 n) || t > distance || (found && t >= hit.distance)) continue;
				found = true;
				hit = new RaycastHit { point = origin + dir * t, normal = n, distance = t, collider = c };
			}
			return found;
		}
		internal static IEnumerable<Collider> AllColliders()
		{
			// FindSceneObjectsOfType gives only live colliders on active objects.
			foreach (Collider c in Object.FindSceneObjectsOfType(typeof(Collider)))
				if (c.enabled) yield return c;
		}

		static bool HitBox(Bounds b, Vector3 o, Vector3 d, out float tEnter, out Vector3 normal)
		{
			Vector3 mn = b.min, mx = b.max;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = -1;
			tEnter = 0; normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
				float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (axis < 0 || tmin < 0) return false;
			tEnter = tmin;
			normal[axis] = d[axis] > 0 ? -1 : 1;
			return true;
		}

		// World scale of a transform: the product of the local scales up the parent chain.
		internal static Vector3 WorldScale(Transform t)
		{
			Vector3 s = Vector3.one;
			for (; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
			return s;
		}
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Projectile", "Monsters", "Boss", "Decoys", "BossTrigger", "Props", "Tankie" };
		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static int NameToLayer(string layerName) { int i = Array.IndexOf(names, layerName); return string.IsNullOrEmpty(layerName) ? -1 : i; }
		public static implicit operator int(LayerMask m) => m.m_Mask;
		public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	// What OnCollisionEnter receives; EngineHost.Collide fills it in.
	public class Collision
	{
		GameObject _gameObject; Transform _transform; Rigidbody _rigidbody;
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return _gameObject ?? (collider != null ? collider.gameObject : null); } internal set { _gameObject = value; } }
		public Transform transform { get { return _transform ?? (gameObject != null ? gameObject.transform : null); } internal set { _transform = value; } }
		public Rigidbody rigidbody { get { return _rigidbody ?? (collider != null ? collider.attachedRigidbody : null); } internal set { _rigidbody = value; } }
		public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
		public Vector3 relativeVelocity { get; internal set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag = 0, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		// A force applied over one fixed step; off the centre it also spins the body (inertia taken as mass times one unit squared).
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			if (isKinematic) return;
			velocity += force * (Time.fixedDeltaTime / mass);
			angularVelocity += Vector3.Cross(position - transform.position, force) * (Time.fixedDeltaTime / mass);
		}

		internal override void EngineFixedStep(float dt)
		{
			if (isKinematic) return;
			Joint joint = GetComponent<Joint>();
			if (joint != null && joint.Hold(this, dt)) return;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= Math.Max(0, 1 - drag * dt);
			angularVelocity *= Math.Max(0, 1 - angularDrag * dt);
			transform.position += velocity * dt;
			Spin(dt);
		}
		internal void Spin(float dt)
		{
			float w = angularVelocity.magnitude;
			if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * transform.rotation;
		}
	}

	public abstract class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, axis = Vector3.right;
		// Moves the body as the joint allows; true when the joint has placed it this step.
		internal abstract bool Hold(Rigidbody body, float dt);
	}

	// Keeps the body's pose relative to the connected body (or to the world) as it was when first held.
	public class FixedJoint : Joint
	{
		Rigidbody _heldTo; bool _held; Vector3 _relPos; Quaternion _relRot;
		internal override bool Hold(Rigidbody body, float dt)
		{
			Transform other = connectedBody != null ? connectedBody.transform : null;
			if (!_held || (object)_heldTo != connectedBody)
			{
				_held = true; _heldTo = connectedBody;
				_relPos = other != null ? Quaternion.Inverse(other.rotation) * (transform.position - other.position) : transform.position;
				_relRot = other != null ? Quaternion.Inverse(other.rotation) * transform.rotation : transform.rotation;
			}
			if (other == null) { transform.position = _relPos; transform.rotation = _relRot; }
			else { transform.position = other.position + other.rotation * _relPos; transform.rotation = other.rotation * _relRot; }
			body.velocity = connectedBody != null ? connectedBody.velocity : Vector3.zero;
			return true;
		}
	}

	// Pins the anchor in place; the body swings about the hinge axis as a pendulum under gravity.
	public class HingeJoint : Joint
	{
		bool _held; Vector3 _pivot;
		internal override bool Hold(Rigidbody body, float dt)
		{
			Vector3 scale = Physics.WorldScale(transform);
			if (!_held) { _held = true; _pivot = transform.position + transform.rotation * Vector3.Scale(anchor, scale); }
			Vector3 worldAxis = (transform.rotation * axis).normalized;
			Vector3 r = transform.position - _pivot;
			if (body.useGravity && r.sqrMagnitude > 1e-6f) body.angularVelocity += Vector3.Cross(r, Physics.gravity) / r.sqrMagnitude * dt;
			body.angularVelocity = Vector3.Project(body.angularVelocity, worldAxis) * Math.Max(0, 1 - body.angularDrag * dt);
			body.velocity = Vector3.zero;
			body.Spin(dt);
			transform.position = _pivot - transform.rotation * Vector3.Scale(anchor, scale);
			return true;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody rb = t.GetComponent<Rigidbody>(); if (rb != null) return rb; } return null; }
		}
		// World axis-aligned box around a local box given by its centre and size.
		protected Bounds Box(Vector3 center, Vector3 size)
		{
			Vector3 s = Physics.WorldScale(transform);
			Quaternion q = transform.rotation;
			Vector3 e = Vector3.Scale(size, s) * 0.5f, ext = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				Vector3 axis = Vector3.zero; axis[i] = e[i];
				Vector3 w = q * axis;
				ext += new Vector3(Math.Abs(w.x), Math.Abs(w.y), Math.Abs(w.z));
			}
			return new Bounds(transform.position + q * Vector3.Scale(center, s), ext * 2);
		}
		public virtual Bounds bounds => Box(Vector3.zero, Vector3.zero);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds => Box(center, size);
	}
}
