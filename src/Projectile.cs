/*
 * Drives one slingshot projectile from spawn to removal. Reset leaves it kinematic, with its
 * collision handler, DontGoThroughThings, trail and collider switched off. Fire turns them on,
 * sets velocity and random spin, and schedules Vanish after 5 seconds. CollisionHandler calls
 * AttachToTarget to stick it to what it hit, and DestroyAfterDelay or DestroyNow to end it. Update
 * eases the scale for launch growth, the spawn pop and the final shrink, which ends in DestroyNow.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CollisionHandler))]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(TrailRenderer))]
[RequireComponent(typeof(DontGoThroughThings))]

public class Projectile : MonoBehaviour {
	public ProjectileName				type;
	public ProjectileWeight				weight;
	public Vector3						spinOnAxis = new Vector3(1f, 1f, 1f);
	public float						spinFactor = 1f;
	public bool							scaleOnLaunch = true;
	public float						scaleFactor = 1f;
	public bool							destroysOnMonsterHit;
	public bool							sticksOnCollision;
	public bool							stickOnlyToMonsters = true;
	public bool							faceCollisionNormal;
	public bool							standingUp;
	public float						distanceFromCenter;
	public bool							loopAnimation;
	public bool							animateOnlyOnFire;
	public Transform					hitParticles;
	public bool							emitParticlesOnDestroy;
	public AudioClip					onDestroySound;
	public AudioClip					hitOtherSound;
	private CollisionHandler			_collisionHandler;
	private DontGoThroughThings			_dontGoThroughThings;
	private TrailRenderer				_trailRenderer;
	private Transform					_transform;
	private bool						_scaling;
	private Vector3						_targetScale;
	private bool						_animatingSpawn;
	private Vector3						_targetAnimatedSpawn;
	private bool						_revertingAnimation;
	private Transform					_targetMark;
	private bool						_vanishing;
	private Material					_material;
	private float						_originalOutlineThickness;
	private Vector4						_originalColor;
    private Vector3                     _originalScale;

    public void Awake() {
		_collisionHandler = gameObject.GetComponent<CollisionHandler>();
		_dontGoThroughThings = gameObject.GetComponent<DontGoThroughThings>();
		_trailRenderer = gameObject.GetComponent<TrailRenderer>();
		_transform = gameObject.transform;
		_material = _transform.renderer.material;
		_originalScale = _transform.localScale;
		Reset();
	}
	
	
	private void Reset() {
		_scaling = false;
		_animatingSpawn = false;
		_vanishing = false;
		
		// Mass follows weight: Light 0.5, Medium 1.5, Heavy 3. Any other weight leaves the
		// rigidbody's mass unchanged.
		_transform.rigidbody.isKinematic = true;
		if (weight == ProjectileWeight.Light) {
			_transform.rigidbody.mass = 0.5f;
		}
		else if (weight == ProjectileWeight.Medium) {
			_transform.rigidbody.mass = 1.5f;
		}
		else if (weight == ProjectileWeight.Heavy) {
			_transform.rigidbody.mass = 3f;
		}
		EnableAll(false);
		
		if (loopAnimation && animation) {
			animation.wrapMode = WrapMode.Loop;
		}
	}
	
	void Update() {
		// Launch scaling takes precedence, and the spawn animation waits while _scaling is set. A
		// Lerp factor of deltaTime*10 closes a share of the remaining gap each frame, so the scale
		// snaps to the target once it is within 0.01.
		if (_scaling) {
			_transform.localScale = Vector3.Lerp(_transform.localScale, _targetScale, Time.deltaTime * 10f);
			if(Vector3.Magnitude(_transform.localScale - _targetScale) < 0.01f) {
				_scaling = false;
				_transform.localScale = _targetScale;
			}
		}
		
		else if (_animatingSpawn) {
			_transform.localScale = Vector3.Lerp(_transform.localScale, _targetAnimatedSpawn, Time.deltaTime * 30f);
			if(Vector3.Magnitude(_transform.localScale - _targetAnimatedSpawn) < 0.01f) {
				_targetAnimatedSpawn = _originalScale;
				_revertingAnimation = true;
			}
			
			if(_revertingAnimation && Vector3.Magnitude(_transform.localScale - _targetAnimatedSpawn) < 0.01f) {
				_revertingAnimation = false;
				_animatingSpawn = false;
				_transform.localScale = _originalScale;
			}
		}
		
		// Shrinking runs alongside the other two and destroys the object once the scale's length
		// is 0.05 or less.
		if (_vanishing) {
			_transform.localScale = Vector3.Slerp(_transform.localScale, Vector3.zero, Time.deltaTime * 15f);
			if (_transform.localScale.magnitude <= 0.05f) {
				_vanishing = false;
				DestroyNow(true);
			}
		}
	}
	
	
	public void EnableAll(bool state)
	{
		EnableCollisionHandler(state);
		EnableDontGoThroughThings(state);
		EnableTrailRenderer(state);
		collider.enabled = state;
	}
	
	public void EnableCollisionHandler(bool state) {
		if (_collisionHandler) {
			_collisionHandler.enabled = state;
		}
		else {
			print("[Projectile Properties]: Warning! Trying to enable/disable CollisionHandler component when there is no such component. Add Component to GameObject.");
		}
	}

	public void EnableDontGoThroughThings(bool state) {
		if (_dontGoThroughThings) {
			_dontGoThroughThings.enabled = state;
		}
		else {
			print("[Projectile Properties]: Warning! Trying to enable/disable DontGoThroughThings component when there is no such component. Add Component to GameObject.");
		}
	}
	
	public void EnableTrailRenderer(bool state) {
		if (_trailRenderer) {
			_trailRenderer.enabled = state;
		}
		else {
			print("[Projectile Properties]: Warning! Trying to enable/disable TrailRenderer component when there is no such component. Add Component to GameObject.");
		}
	}

	public void AnimateSpawn() {
		_targetAnimatedSpawn = _originalScale * 1.1f;
		_transform.localScale = Vector3.zero;
		_revertingAnimation = false;
		_animatingSpawn = true;
	}

	
	public Vector3 GetPosition() {
		return _dontGoThroughThings.HitPoint();
	}
	
	public void Fire(Vector3 force) {
		EnableAll(true);
		_transform.rigidbody.isKinematic = false;
		_transform.rigidbody.velocity = force;
		// Each axis spins at a random 2 to 5, times its spinOnAxis component and spinFactor. With
		// spinOnAxis (1, 0, 1) and spinFactor 2, x and z land in 4 to 10 and y stays 0.
		_transform.rigidbody.angularVelocity = new Vector3(Random.Range(2f, 5f) * spinOnAxis.x * spinFactor, 
		                                                   Random.Range(2f, 5f) * spinOnAxis.y * spinFactor, 
		                                                   Random.Range(2f, 5f) * spinOnAxis.z * spinFactor);
		if (animateOnlyOnFire) {
			animation.Play();
		}
		if (scaleOnLaunch) {
			_scaling = true;
			_targetScale = _originalScale * scaleFactor;
		}
		
		if (type == ProjectileName.blueApple) {
			AwardManager.Instance.CheckForFeelingBlueAward();
		}
		
		// Fallback removal. Whichever pending Vanish call fires first starts the shrink and
		// cancels the others.
		Invoke("Vanish", 5.0f);
	}
	
	public void StopScaling() {
		_scaling = false;
		_animatingSpawn = false;
		_revertingAnimation = false;
		_transform.localScale = _originalScale * scaleFactor;
	}
	
	
	/// <summary>
	/// Hides Component.transform and returns the value cached in Awake, so it is null before Awake
	/// runs.
	/// </summary>
	public new Transform transform {
		get {
			return _transform;
		}
		set {
			_transform = value;
		}
	}
	
	public void DestroyAfterDelay(float delay) {
		Invoke("Vanish", delay);
	}
	
	public void DestroyNow(bool showParticles) {
	    // Clears every pending Invoke, including scheduled Vanish calls.
	    CancelInvoke();
		
		if (onDestroySound != null) {
			SoundManager.Instance.Play(onDestroySound);
		}

        if (emitParticlesOnDestroy && showParticles && !QualityManager.IsLowerEndDevice()) {
            ParticleManager.Instance.Emit(hitParticles, transform.position);
        }

        if (type == ProjectileName.Grenade) {
            ParticleManager.Instance.MakeItRain();
            CameraManager.Instance.PlayExplosion();
		}
		
		// Destroys the material instance that renderer.material created in Awake, then the object.
		Destroy(_material);
		Destroy(gameObject);
	}
	
	public void AttachToTarget(Transform target) {
		bool isMonster = GameManager.Instance.IsMonster(target);
		bool isBoss = GameManager.Instance.IsBoss(target);
		// With stickOnlyToMonsters off it sticks to anything; with it on, only to monsters and
		// bosses. An inactive monster or boss stops the attach before anything changes.
		if ((stickOnlyToMonsters && (isMonster || isBoss)) || !stickOnlyToMonsters) {
			if (isMonster) {
				Transform monster = target.GetComponent<Parent>().parent;
				if (!monster.GetComponent<MonsterBehaviour>().isActive) {
					return;
				}
			}
			
			if (isBoss) {
				Transform boss = target.GetComponent<Parent>().parent;
				if (!boss.GetComponent<BossBehaviour>().isActive) {
					return;
				}
			}
			
			StopScaling();
			
			_transform.rigidbody.isKinematic = true;
			_transform.collider.isTrigger = true;
			
			EnableDontGoThroughThings(false);
			
			if (isMonster || isBoss) {
				if (faceCollisionNormal) {
					_transform.LookAt(target.collider.bounds.center);
				}
				
				// With the projectile aimed at the centre, this moves it along local z until its
				// distance matches distanceFromCenter. For 1 wanted and 1.4 measured,
				// correctiveMove is -0.4, and Vector3.back * -0.4 steps 0.4 forward, toward the
				// centre.
				if (distanceFromCenter > 0) {
					float actualDistance = Vector3.Distance(_transform.position, target.collider.bounds.center);
					float correctiveMove = distanceFromCenter - actualDistance;
					
					_transform.Translate(Vector3.back * correctiveMove, Space.Self);
				}
				
				if (standingUp) {
					_transform.Rotate(90, 0, 0, Space.Self);
				}
			}
			
			// Reuses an existing FixedJoint. It is connected only when the target has a rigidbody.
			FixedJoint fj = _transform.GetComponent<FixedJoint>();
			if (!fj) {
				fj = _transform.gameObject.AddComponent<FixedJoint>();
			}
			if (target.rigidbody) {
				fj.connectedBody = target.rigidbody;
			}
			
			EnableTrailRenderer(false);
			_transform.rigidbody.isKinematic = false;
		}
	}
	
	private void Vanish() {
		if (!_vanishing) {
			// Guards against repeat calls and cancels any other scheduled Vanish, and Update then
			// shrinks the object. Materials with an outline colour property first get their
			// outline width and colour set to zero.
			CancelInvoke("Vanish");
			_vanishing = true;
			if (_material.HasProperty("_OutlineColor")) {
				_material.SetFloat("_Outline", 0f);
				_material.SetVector("_OutlineColor", Vector4.zero);
			}
		}
	}
}
