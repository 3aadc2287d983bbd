/*
 * Routes a fired projectile's collisions to the game, camera and award managers. The first contact
 * of a flight reports a missed shot when it is not a target, stops the camera follow and may stick
 * the projectile. After that, each distinct transform is handled once by category (monster, decoy,
 * boss, prop, tankie or other), with a hit sound scaled by impact speed. Every contact then asks
 * for destruction, and only the first request takes effect.
 */
using UnityEngine;
using System.Collections;

public class CollisionHandler : MonoBehaviour {
	private Projectile					_self;
	private Transform					_collisionTransform;
	private int							_collisionCount;
	private int							_monsterHitCount;
	private bool						_setForDestruction;
	private bool						_hitTankie;
	/// <summary>
	/// Transforms already handled this flight. Another contact with one of them only raises
	/// _collisionCount and asks for destruction again.
	/// </summary>
	private ArrayList					_collisionList;
    private AudioSource                 _audio;
    private float                       _volume;


	void Awake() {
		_self = transform.GetComponent<Projectile>();
        _audio = _self.audio;
		_collisionList = new ArrayList();
		Reset();
	}
	
	public void Reset() {
		_collisionCount = 0;
		_monsterHitCount = 0;
		_setForDestruction = false;
		_hitTankie = false;
		_collisionList.Clear();
	}


	void OnCollisionEnter(Collision col) {
		// Unity sends collision messages to disabled behaviours too, so this check keeps an
		// unfired projectile from reacting; Projectile.Reset disables this component.
		if (enabled) {
			_collisionTransform = col.transform;
			_collisionCount ++;

			if (_collisionCount == 1) {
				if (!GameManager.Instance.IsTarget(_collisionTransform)) {
					GameManager.Instance.HandleMissedShot();
				}

				if (CameraManager.Instance.Following(_self.transform)) {
					CameraManager.Instance.StopFollowing();
				}
				
				if (_self.sticksOnCollision) {
					_self.AttachToTarget(_collisionTransform);
					if (GameManager.Instance.IsBoss(_collisionTransform)) {
						AwardManager.Instance.CheckForStickinItToTheMan();
					}
				}
			}
			
			if (!_collisionList.Contains(_collisionTransform)) {
                // Impact speed divided by 120 and clamped to 0..1 sets the volume, so 60 gives 0.5
                // and 150 gives 1.
                _volume = Mathf.Clamp01(col.relativeVelocity.magnitude / 120f);

                if (GameManager.Instance.IsMonster(_collisionTransform)) {
                    Transform parent = _collisionTransform.GetComponent<Parent>().parent;
					MonsterBehaviour monsterBehaviour = parent.GetComponent<MonsterBehaviour>();
					if (monsterBehaviour) {
						if (monsterBehaviour.isActive) {
							monsterBehaviour.HeadShot(col, _self);
							if (!monsterBehaviour.isPowerUp && !monsterBehaviour.isDecoy) {
								// Only real monsters count, so the running count tells the game
								// manager whether this is the first, second or later monster hit
								// this flight.
								_monsterHitCount ++;

                                GameManager.Instance.HandlePossibleMultipleMonsterHit(_monsterHitCount, parent);
							}
							
							if (_self.destroysOnMonsterHit) {
								_self.DestroyNow(false);
							}
						}
						else {
							// An inactive monster as first contact counts as a miss, and returning
							// here leaves it out of _collisionList.
							if (_collisionCount == 1) {
	                            GameManager.Instance.HandleMissedShot();
								SetForDestruction(_collisionTransform);
								return;
							}
						}
					}
				}
                else if (GameManager.Instance.IsDecoy(_collisionTransform) && _collisionCount == 1) {
					MonsterBehaviour monsterBehaviour = _collisionTransform.GetComponent<Parent>().parent.GetComponent<MonsterBehaviour>();
					if (monsterBehaviour) {
						_audio.PlayOneShot(_self.hitOtherSound, _volume);
						monsterBehaviour.HandleDecoyHit(col);
					}
				}
				else if (GameManager.Instance.IsBoss(_collisionTransform)) {
					Parent parent = _collisionTransform.GetComponent<Parent>();
					if (parent) {
						BossBehaviour bossBehaviour = parent.parent.GetComponent<BossBehaviour>();
						if (bossBehaviour) {
							// Active bosses add to the multi-hit count, but BossHit runs whether
							// or not the boss is active.
							if (bossBehaviour.isActive) {
								_monsterHitCount ++;

                                GameManager.Instance.HandlePossibleMultipleMonsterHit(_monsterHitCount, parent.parent);
							}
							bossBehaviour.BossHit(col, _self);
							if (_self.destroysOnMonsterHit) {
								_self.DestroyNow(false);
							}
						}
					}
				}
				else if (GameManager.Instance.IsProp(_collisionTransform)) {
					Reward reward = _collisionTransform.GetComponent<Reward>();
					Parent parent = _collisionTransform.GetComponent<Parent>();
					// A prop counts only if it, or the transform its Parent names, carries a
					// Reward.
					if (!reward && parent) {
						reward = parent.parent.GetComponent<Reward>();
					}

					if (reward) {
						_audio.PlayOneShot(_self.hitOtherSound, _volume);
                        GameManager.Instance.HandlePropHit(_collisionTransform, col, _self);
					}
				}
				else if (!_hitTankie && GameManager.Instance.IsTankie(_collisionTransform)) {
					_hitTankie = true;
					_audio.PlayOneShot(_self.hitOtherSound, _volume);
					GameManager.Instance.HandleTankieHit();
                    GameManager.Instance.tankie.CheckForWaterWaste(_collisionTransform);
				}
				else {
					_audio.PlayOneShot(_self.hitOtherSound, _volume);
				}

				_collisionList.Add(_collisionTransform);
			}

            SetForDestruction(_collisionTransform);

		}
	}
	
	public int CollisionCount {
		get {
			return _collisionCount;
		}
	}
	
	/// <summary>
	/// Runs once per flight. The first contact fixes the delay: 10 seconds when a sticking
	/// projectile hits a boss, otherwise 2.
	/// </summary>
	private void SetForDestruction(Transform target) {
		if (!_setForDestruction) {
			if (GameManager.Instance.IsBoss(target) && _self.sticksOnCollision) {
				_self.DestroyAfterDelay(10f);
			}
			else {
				_self.DestroyAfterDelay(2f);
			}
			
			_setForDestruction = true;
		}
	}
}
