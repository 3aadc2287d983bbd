using UnityEngine;

/// <summary>
/// Draws the predicted flight path as an 80-point line and puts a marker where the path first meets
/// something.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class Trajectory : MonoBehaviour {
	
	public Transform targetMark;
	public Vector3 fireForce;
	
	private Vector3[] segments;
	private int segmentCount = 80;
	private LineRenderer _sightLine;
	private float segmentScale = 1f;
	private LayerMask _layerMask;
	private Collider _hitObject;
	private RaycastHit _hit;
	private Transform _projectile;
	
	public Collider hitObject
	{
		get {
			return _hitObject;
		}
	}
	
	public void Enable(bool state) {
		enabled = state;
		if (!state) {
			if (_sightLine) {
				_sightLine.enabled = false;
			}
			if (targetMark) {
				targetMark.renderer.enabled = false;
			}
		}
	}
	
	public void SetProjectile (Transform proj) {
		_projectile = proj;
	}
	
	void Awake() {
		Enable(false);
		segments = new Vector3[segmentCount];
		_sightLine = gameObject.GetComponent<LineRenderer>();
		// The preview only hits colliders on these layers; other layers are passed through.
		_layerMask.value = 1 << LayerMask.NameToLayer("Default") |
            1 << LayerMask.NameToLayer("Monsters") |
            1 << LayerMask.NameToLayer("Boss") |
            1 << LayerMask.NameToLayer("Decoys") |
            1 << LayerMask.NameToLayer("BossTrigger") |
            1 << LayerMask.NameToLayer("Props") | 
            1 << LayerMask.NameToLayer("Tankie");
	}
	
	public void Update () {
		if (enabled && _projectile != null) {
			simulatePath();	
		}
	}

	void simulatePath() {
		// The path starts half a unit in front of the projectile.
		segments[0] = _projectile.position + _projectile.forward * 0.5f;
		Vector3 segVelocity = fireForce;
		
		_hitObject = null;
		for (int i = 1; i < segmentCount; i++) {
			// time it takes to traverse one segment of length segmentScale (careful if velocity is zero)
			float segTime = (segVelocity.sqrMagnitude != 0) ? segmentScale / segVelocity.magnitude : 0;
			
			// add velocity from gravity for this segment's timestep
			segVelocity = segVelocity + Physics.gravity * segTime;
			
			// check to see if we're going to hit a physics object
			if(Physics.Raycast(segments[i-1], segVelocity, out _hit, segmentScale, _layerMask.value)) { // were we to run the segment, would we hit a Collider?
				_hitObject = _hit.collider;
				for(int j=i; j<segmentCount;j++) {
					// Remaining vertices collapse onto the hit segment's start, so the line stops
					// there while keeping 80 points.
					segments[j] = segments[i-1]; // fill rest of vertex positions with current, last position
				}
				// The marker is lifted 0.25 units off the surface and its up axis is aligned with
				// the surface normal.
				targetMark.position = _hit.point + _hit.normal * 0.25f;
				targetMark.rotation = Quaternion.FromToRotation(Vector3.up, _hit.normal);
				targetMark.renderer.enabled = true;
				break; // don't go any further should we hit
			}
			
			// if we're here, we didn't hit anything; move to next segment position
			segments[i] = segments[i-1] + segVelocity * segTime;
		}
		
		if (!_hitObject) {
			targetMark.renderer.enabled = false;
		}
		
		_sightLine.SetVertexCount(segmentCount);
		for(int i = 0; i < segmentCount; i++) {
			_sightLine.SetPosition(i, segments[i]);
		}
		
		if (_sightLine) {
			_sightLine.enabled = true;
		}
		
		if (targetMark) {
			targetMark.renderer.enabled = _hitObject != null;
		}
	}
}
