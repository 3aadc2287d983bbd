using UnityEngine;

/// <summary>
/// Keeps a fast rigidbody from passing through a collider between two physics steps: each step a ray
/// from the last position to the current one looks for a collider the body skipped, and the body is
/// put back just before it so the collision happens.
/// </summary>
public class DontGoThroughThings : MonoBehaviour {
	// Left empty, the ray hits what a shot can hit (the layers Trajectory aims at) but the boss
	// trigger, which a shot flies through.
	public LayerMask layerMask;
	// The part of the body's smallest half-size that may overlap the surface it is put back to.
	public float skinWidth = 0.1f;

	Vector3 _previousPosition;
	Vector3 _hitPoint;

	void Awake () {
		if(layerMask.value == 0) {
			layerMask.value = 1 << LayerMask.NameToLayer("Default") |
				1 << LayerMask.NameToLayer("Monsters") |
				1 << LayerMask.NameToLayer("Boss") |
				1 << LayerMask.NameToLayer("Decoys") |
				1 << LayerMask.NameToLayer("Props") |
				1 << LayerMask.NameToLayer("Tankie");
		}
	}

	void OnEnable () {
		_previousPosition = transform.position;
	}

	void FixedUpdate () {
		Vector3 movement = transform.position - _previousPosition;
		float distance = movement.magnitude;
		Vector3 extents = collider.bounds.extents;
		float minimumExtent = Mathf.Min(Mathf.Min(extents.x, extents.y), extents.z);
		RaycastHit hit;
		// A step shorter than the body's smallest half-size cannot skip a collider.
		if(distance > minimumExtent && Physics.Raycast(_previousPosition, movement, out hit, distance, layerMask.value)) {
			_hitPoint = hit.point;
			transform.position = hit.point - (movement / distance) * minimumExtent * (1f - skinWidth);
		}
		_previousPosition = transform.position;
	}

	/// <summary>
	/// Where the ray last hit a collider.
	/// </summary>
	public Vector3 HitPoint () {
		return _hitPoint;
	}
}
