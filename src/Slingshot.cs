/*
 * Runs the slingshot's aim-and-fire cycle from touch input. A first drag starts aiming, later
 * drags place the projectile at the raycast point on a pull plane and turn the slingshot and
 * projectile toward a rotation point, and a release fires with a force that grows with the pull.
 * Arm takes the next projectile from the projectile manager and is invoked again reloadTime
 * seconds after each shot. The _usable, _armed, _aiming and _pulling flags gate each step, so
 * arming comes before aiming and pulling must be set when a release fires. Update separately eases
 * the rig between the menu and firing poses and keeps the stretch band on the projectile.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class Slingshot : MonoBehaviour {
	private static Slingshot _instance;
	
	public float reloadTime = 0.5f;
	public float maximumPull = 1f;
	public float forwardForce = 75f;
	public float forceThreshholdForTrajectory = 10f;
	
	public Transform targetMark;
	public Transform slingshotTransform;
	public Transform slingstretchTransform;
	public Trajectory trajectory;
	
	public Transform menuPosition;
	public Transform firingPosition;
	public Transform trajectoryPoint;
	
	public AudioClip[] swooshSounds;
	public AudioClip raiseSlingshotSound, lowerSlingshotSound;
	
	private bool _usable, _armed, _aiming, _pulling, _transitioningPositions;
	
	private Vector3 _currProjPos;
	
	private Transform _newPosition, _rotationPoint, _pullPlane, _spawn, _self;
	
	private Projectile _projectile;
	
	private Vector3 _originalProjectileAngles;
	
	private float _savedReloadTime;
	
	private AudioSource _audio;
	private float _volume;
	
	public static Slingshot Instance {
		get {
			if(_instance == null) {
				Debug.Log("[WARNING]: Had to AddComponent<Slingshot>() because it did not already exist!");
				
				_instance = GameObject.Find("Slingshot").AddComponent<Slingshot>();
			}
				
			return _instance;
		}
	}
	
	// Use the Awake method instead of a Singleton script for initialization to reduce function calls
	// 	(which get repeated by every object on this layer using the Singleton class)
	void Awake() {
		// Registering first means the Instance getter below finds this component and does not add
		// a second one.
		_instance = this;
		
		Instance.Init();
	}
	
	private void Init() {
		_usable = false;
		_armed = false;
		_aiming = false;
		_pulling = false;
		_transitioningPositions = false;
		
		_self = transform;
		
		// Init needs scene objects named PullPlane with children Spawn and RotationPoint.
		_pullPlane = GameObject.Find("PullPlane").transform;
		_spawn = _pullPlane.FindChild("Spawn");
		_rotationPoint = _pullPlane.FindChild("RotationPoint");
		
		_audio = audio;
			
		slingstretchTransform.position = _spawn.position;
		
		SetPosition(menuPosition);
	}
	
	// Update all the time (usually used with updating actual transforms)
	void Update () {
		if(_transitioningPositions) {
			// Each frame covers a share of the remaining gap, about 10% at 60 fps, so the pose
			// only closes in and the checks below snap each part once it is within 0.0001. The
			// target's local values are used as world values.
			_self.position = Vector3.Slerp(_self.position, _newPosition.localPosition, Time.deltaTime * 6f);
			_self.rotation = Quaternion.Slerp(_self.rotation, _newPosition.localRotation, Time.deltaTime * 6f);
			_self.localScale = Vector3.Slerp(_self.localScale, _newPosition.localScale, Time.deltaTime * 6f);
			
			if(Vector3.Distance(_self.position, _newPosition.localPosition) <= 0.0001f)
				_self.position = _newPosition.localPosition;
			if(Quaternion.Angle(_self.rotation, _newPosition.localRotation) <= 0.0001f)
				_self.rotation = _newPosition.localRotation;
			if(Vector3.Distance(_self.localScale, _newPosition.localScale) <= 0.0001f)
				_self.localScale = _newPosition.localScale;
				
			// This is for maximum accuracy of relative movements
			if(_self.position == _newPosition.localPosition && _self.rotation == _newPosition.localRotation && _self.localScale == _newPosition.localScale) {
				SetPosition(_newPosition);
				_transitioningPositions = false;
			}
		}
		
		if(_projectile) {
			slingstretchTransform.position = _projectile.transform.position;
		} else {
			slingstretchTransform.position = _spawn.position;
		}
		
		// Outside aiming, a band at or ahead of the spawn's z is pulled back to the spawn.
		if(!_aiming) {
			if(slingstretchTransform.position.z >= _spawn.position.z) {
				slingstretchTransform.position = _spawn.position;
			}
		}
	}
	
	public void PrepareToStart(float delay) {
		_transitioningPositions = false;

		ResetSlingshotRotation();
		
		Invoke("ShowSlingshotForFiring", delay);
	}
	
	public void CancelPreparations() {
		// Also cancels a pending Arm from a reload.
		CancelInvoke();
	}
	
	public void Arm() {
		if(!_armed && _usable) {
			_projectile = ProjectileManager.Instance.NextProjectile(_spawn.position, targetMark);
			
			// NextProjectile can return nothing, and then _armed stays false so a later Arm can
			// try again.
			if(_projectile) {
				// Save to allow balls to have custom angling against the base as a uiSprite
				_originalProjectileAngles = _projectile.transform.eulerAngles;
				
				// Re-orient after getting fresh projectile
				RotateProjectile();
				
				trajectory.SetProjectile(_projectile.transform);
				
				_armed = true;
			}
		}
	}
	
	public void Aim() {
		if(_armed) {
			if(!_projectile) {
				print("[Slingshot]: Attemping to aim with null projectile");
				return; // rare null occurances
			}
			
			_aiming = true;
		}
	}
	
	public void StopAiming() {
		_aiming = false;
	}
	
	private void MoveProjectileToTouchPosition() {
		if(!_projectile) {
			print("[Slingshot]: Attemping to move null projectile");
		}
		
		if(_armed && _aiming && _pulling) {
			PullProjectileToPosition(_currProjPos);
			
			RotateSlingshot();
			RotateProjectile();
			
			trajectory.fireForce = GetPotentialForce();
			
			EnableTrajectory(true);	
			
			CameraManager.Instance.LookAtBasedOnProjectile(_projectile.transform);
		}
	}
	
	private void FireProjectile() {
		if(!_projectile) {
			print("[Slingshot]: Attemping to fire null projectile");
		}
		
		if(_armed && _aiming && _pulling) {
			// Volume is magnitude / 150 + 0.15, clamped to 0..1; a force of 75 gives 0.65, and
			// 127.5 or more gives 1.
			_volume = Mathf.Clamp01(trajectory.fireForce.magnitude / 150f + 0.15f);
			_audio.PlayOneShot(swooshSounds[Random.Range(0, swooshSounds.Length)], _volume);
			
			CameraManager.Instance.StopLookingAt();
			
			EnableTrajectory(false);
			
			_projectile.Fire(trajectory.fireForce);
			
			// The monster check runs only when the boss trigger was not the trajectory's hit.
			if(!PossibleBossHitCheck()) {
				PossibleMonsterHitCheck();
			}
			
			// Clearing all three flags blocks further fires until the reload re-arms.
			_armed = _aiming = _pulling = false;
			
			Invoke("Arm", reloadTime);
		}
	}
	
	public void GameOver() {
		_usable = false;
		_armed = false;
		_aiming = false;
		_pulling = false;
		
		_audio.PlayOneShot(lowerSlingshotSound);
		
		targetMark.renderer.enabled = false;
		trajectory.Enable(false);
		if(_projectile) {
			_projectile.DestroyNow(true);
		}
		
		MoveToNewPosition(menuPosition);
	}
	
	public void SaveReloadTime() {
		_savedReloadTime = reloadTime;
	}
	
	/// <summary>
	/// Pairs with SaveReloadTime; before any save the stored value is 0.
	/// </summary>
	public void RestoreReloadTime() {
		reloadTime = _savedReloadTime;
	}
	
	public bool Usable {
		set { _usable = value; }
	}
	
	private void EnableTrajectory(bool on) {
		if(trajectory) {
			trajectory.Enable(on);
		} else {
			print("[Projectile Properties]: Warning! Trying to enable/disable Trajectory component when there is no such component. Add Component to GameObject.");
		}
	}
	
	private void ShowSlingshotForFiring() {
		CancelInvoke("ShowSlingshotForFiring");
	
		_audio.PlayOneShot(raiseSlingshotSound);
		
		MoveToNewPosition(firingPosition);
	}
	
	private void MoveToNewPosition(Transform position) {
		_newPosition = position;
		
		_transitioningPositions = true;
	}
	
	private void SetPosition(Transform position) {
		_self.position = position.localPosition;
		_self.rotation = position.localRotation;
		_self.localScale = position.localScale;
	
		slingshotTransform.localRotation = Quaternion.identity;
	}
	
	private void PullProjectileToPosition(Vector3 posInPullPlane) {
		// The projectile may not pass ahead of the spawn: its z is held at the spawn's and its y
		// is kept.
		if(posInPullPlane.z >= _spawn.position.z) {
			_projectile.transform.position = new Vector3(posInPullPlane.x, _projectile.transform.position.y, _spawn.position.z);
		} else {	
			_projectile.transform.position = posInPullPlane;
		}	
	}
	
	private Vector3 GetPotentialForce() {
		Vector3 forceDirection = _rotationPoint.position - _projectile.transform.position;
		float mag = Vector3.Magnitude(forceDirection);
		// The direction is not normalized, so the force grows with the square of the pull. A pull
		// of 0.5 with maximumPull 1 and forwardForce 75 gives a magnitude of 0.5 × 37.5 = 18.75,
		// and a pull of 1 gives 75.
		float pullPowPct = mag / maximumPull; // pull strength is 0 to 1 (or 0 to 100% - max pull)
		
		return forceDirection * (forwardForce * pullPowPct);
	}

	private void RotateSlingshot() {
		Quaternion look = Quaternion.LookRotation(_rotationPoint.position - _projectile.transform.position);
		slingshotTransform.rotation = look;
	}
	
	private void RotateProjectile() {
		// Adds the slingshot's Euler angles to the angles the projectile had when armed.
		Quaternion newAngles = Quaternion.Euler(_originalProjectileAngles + slingshotTransform.eulerAngles);
		_projectile.transform.rotation = newAngles;
	}
	
	private bool PossibleMonsterHitCheck() {
		Collider hitObject = trajectory.hitObject;
		if(hitObject) {
			if(GameManager.Instance.IsMonster(hitObject.transform)) {
				// Expects the hit collider to carry a Parent component whose parent has a
				// MonsterBehaviour.
				hitObject.GetComponent<Parent>().parent.GetComponent<MonsterBehaviour>().HandlePossibleHit();
				
				return true;
			}
		}
		
		return false;
	}
	
	private bool PossibleBossHitCheck() {
		Collider hitObject = trajectory.hitObject; 
		if(hitObject) {
			// The boss is recognised by the collider's GameObject name.
			if(hitObject.name.Equals("BossTrigger")) {
				// Gotta make the look rotation from the projectile to the BOSS because the raycast is not accurate in this object (since its meant for the head)
				Quaternion look = Quaternion.LookRotation(hitObject.transform.position - _projectile.transform.position);			
				CameraManager.Instance.FollowProjectile(_projectile.transform, look);

				GameManager.Instance.HandlePossibleBossHit(_projectile.transform);
				
				return true;
			}
		}
		
		return false;
	}
	
	private void ResetSlingshotRotation() {
		slingshotTransform.rotation = Quaternion.LookRotation(_rotationPoint.position - _spawn.position);
	}
	
	// INPUT Methods
	
	public void OnPress(bool isDown) {
		if(_usable) {
			// A release always calls FireProjectile, which fires only when armed, aiming and
			// pulling.
			if(!isDown) {
				FireProjectile();
				
				if(!TutorialManager.Instance.playOnNextGame) {
					HUDManager.Instance.EnablePauseButton(true, 0.1f);
				}
			}
		}
	}
	
	public void OnDrag(Vector2 delta) {
		if(_usable) {
			// The first drag only starts aiming, and positioning begins with the next drag.
			if(_aiming) {
				FindProjectilePositionInPullPlane();
					
				MoveProjectileToTouchPosition();
			} else {
				// if we are not in the midst of aiming and HAVE moved the finger, begin aiming
				Aim();
			}
		
			if(!TutorialManager.Instance.playOnNextGame) {
				HUDManager.Instance.EnablePauseButton(false, 0f);
			}
		}
	}
	
	private void FindProjectilePositionInPullPlane() {
		// Takes the hit of the latest UI camera raycast as the touch point on the pull plane.
		RaycastHit hit = UICamera.lastHit;
		
		_pulling = false;
		
		_currProjPos = hit.point;

		// A point ahead of the spawn leaves _pulling false, so the projectile is not moved and a
		// release there does not fire.
		if(_currProjPos.z <= _spawn.position.z) // have a tighter grip for pulling (projectile must not go too far forward)
			_pulling = true;

	}
}
