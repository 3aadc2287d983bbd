/*
 * Returns an object to its recorded pose some time after it lands on an object named "Floor". It
 * hides after vanishInSeconds and reappears, reset and at rest, at resetInSeconds. With the
 * defaults of 3 and 13 it stays hidden for 10 seconds.
 */
using UnityEngine;

public class ResetTransform : MonoBehaviour
{
	private Transform _transform;
	private Vector3 _position;
	private Quaternion _rotation;
	private Vector3 _scale;
	private Renderer _renderer;
	private Collider _collider;

	public bool resetIfHitsFloor = true;
	public float vanishInSeconds = 3f;
	public float resetInSeconds = 13f;
	void Awake()
	{
		_transform = transform;
		_position = _transform.position;
		_rotation = _transform.rotation;
		_scale = _transform.localScale;
		_renderer = GetComponentInChildren<Renderer>();
		_collider = GetComponentInChildren<Collider>();
	}

	void OnCollisionEnter(Collision col) {
		if (resetIfHitsFloor && col.transform.name == "Floor") {
			Invoke("Vanish", vanishInSeconds);
			Invoke("Show", resetInSeconds);
		}
	}

	/// <summary>
	/// Replaces the stored position and rotation, keeps the scale from Awake, and moves the object
	/// there at once.
	/// </summary>
	public void SetDefaultTransform(Vector3 position, Quaternion rotation) {
		_position = position;
		_rotation = rotation;
		Reset();
	}

	public void Show() { // shows this object again in its default location
		CancelInvoke("Show");
		CancelInvoke("Vanish");
		Reset();
	}

	private void Reset() {
		// Cancels every pending Invoke, so a reset also stops any scheduled Vanish or Show.
		CancelInvoke();
		if (rigidbody) {
			rigidbody.isKinematic = false;
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.velocity = Vector3.zero;
		}

		_transform.position = _position;
		_transform.rotation = _rotation;
		_transform.localScale = _scale;

		if (_renderer) {
			_renderer.enabled = true;
		}
		
		if (_collider) {
			_collider.enabled = true;
		}
	}

	private void Vanish() {
		CancelInvoke("Vanish");
		if (_renderer) {
			_renderer.enabled = false;
		}
		
		if (_collider) {
			_collider.enabled = false;
		}
		
		if (rigidbody) {
			// The object stays kinematic while hidden, so it remains where it vanished until Reset
			// frees it.
			rigidbody.isKinematic = true;
		}
	}
}
