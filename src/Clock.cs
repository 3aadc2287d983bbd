/*
 * Sets the three hand transforms from the system time once a second, and on a projectile collision
 * detaches the clock from its hinge, destroys it three seconds later and asks the prop manager to
 * restore it.
 */
using UnityEngine;
using System;

public class Clock : MonoBehaviour {
	private const float hoursToDegrees = 30f;
	private const float minutesToDegrees = 6f;
	private const float secondsToDegrees = 6f;

    public Transform hours, minutes, seconds;
	
	private Transform _transform;
	
	private bool _inPlace;
	
	private int _hitCount;
	
	public float restoreInSeconds = 15f;
	
	// Use this for initialization
	void Awake () {
		_transform = transform;

		InvokeRepeating("SetTime", 0f, 1f);
		
		_inPlace = true;
		_hitCount = 0;
	}
	
	private void SetTime () {
		DateTime time = DateTime.Now;
		
		// DateTime.Hour runs 0 to 23, so hour 15 gives 450 degrees, the same pose as 3 o'clock at
		// 90.
		hours.localRotation = Quaternion.Euler(0f, time.Hour * hoursToDegrees, 0f);
        minutes.localRotation = Quaternion.Euler(0f, time.Minute * minutesToDegrees, 0f);
        seconds.localRotation = Quaternion.Euler(0f, time.Second * secondsToDegrees, 0f);
	}
	
	void OnCollisionEnter (Collision col) {
		if(col.gameObject.layer == LayerMask.NameToLayer("Projectile")) {
			// The sound and the stat count happen only on the first hit.
			if(_hitCount == 0) {
				audio.Play();
				StatsManager.Instance.HitClock();
			}
			
			_inPlace = false;
			
			Destroy(_transform.hingeJoint);
			Destroy(gameObject, 3f);
			
			PropManager.Instance.RestoreClock(restoreInSeconds);
			
			_hitCount++;
		}
	}
	
	public bool inPlace {
		get { return _inPlace; }
	}
}
