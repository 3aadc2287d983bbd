using UnityEngine;

/// <summary>
/// Runs the boss coffee-run loop: wait for the interval, drive out, drive back, reset, then repeat.
/// A hit breaks the loop into a fall and a run back.
/// </summary>
public class BossBehaviour : MonoBehaviour {
	private float _coffeeRunDuration = 12.5f;
	private float _interval = 75f;
	
	public Transform head;
	public Transform segway;
	public Transform boss;
	public Collider bossTriggerBox;
	public Door officeDoor;
	public AudioClip[] hitSounds;
	public AudioClip fallSound;
	public AudioClip runSound;
	
	private GameObject _self;
	
	private float _animationSpeed;
	
	private bool _wasHit;
	private bool _active, _falling, _ready, _doorOpen;
	
	private Vector3 _selfDefaultPos;
	private Vector3 _bossDefaultPos, _segwayDefaultPos;
	private Quaternion _bossDefaultRot, _segwayDefaultRot, _selfDefaultRot;
	
	private Vector3 _groundPosition;
	
	private AudioSource _audio;
	
	void Awake () {
		_self = gameObject;
		
		_selfDefaultPos = _self.transform.position;
		_selfDefaultRot = _self.transform.rotation;
		
		_bossDefaultPos = boss.localPosition;
		_bossDefaultRot = boss.localRotation;
		_segwayDefaultPos = segway.localPosition;
		_segwayDefaultRot = segway.localRotation;
		
		_doorOpen = false;
		
		_audio = audio;

		ResetBoss();
	}
	
	// Update is called once per frame
	void Update () {
		if(_falling) {
			boss.position = Vector3.Lerp(boss.position, _groundPosition, Time.deltaTime * 15f);
			
			// The fall snaps and ends once it is within 0.01 above the ground height.
			if(boss.position.y - _groundPosition.y <= 0.01f) { // 0.005f too small // 0.01f small but works for all (closer to 0.02f would be maximum - any larger breaks all)
				boss.position = _groundPosition;
				
				_falling = false;
			}
		}
	}
	
	public void Reset() {
		ResetBoss();
	}
	
	public void Stop() {
		CancelInvoke();
			
		ResetBoss();
	}
	
	public bool isActive {
		get { return _active; }
	}
	
	public void BossHit(Collision col, Projectile projectile) {
		if(_active) {	
			_wasHit = true;
			
			HitHard();
			
			GameManager.Instance.HandleBossHit(_self.transform, col, projectile);
		}
	}
	
	// Intended to call one time upon starting the game
	public void StartBoss(float interval) {
		// Any pending cycle is cancelled so repeated calls do not queue duplicate runs.
		CancelInvoke();
		
		_interval = interval;
		Invoke("PlayCoffeeRunAnimation", _interval);
	}
	
	private void PlayCoffeeRunAnimation() {
		CancelInvoke("PlayCoffeeRunAnimation");

		// _ready is set only by ResetBoss, so a run never starts while the previous one is
		// unfinished.
		if(_ready) {
			_active = true;
			_ready = false;
			
			bossTriggerBox.enabled = true;
			
			// Open door to create route for coffee run
			officeDoor.OpenDoor();
			_doorOpen = true;
			
			StartDriving();
			
			iTween.MoveTo(_self, iTween.Hash("path", iTweenPath.GetPath("CoffeeOut"), "time", _coffeeRunDuration, "easetype", iTween.EaseType.easeOutSine, "orientToPath", true, "lookTime", 0.2));
			
			Invoke("ReturnToOffice", _coffeeRunDuration);
		}
	}
	
	private void ResetBoss() {
		// PlayCoffeeRunAnimation is not cancelled here, so a reset at the end of a run keeps the
		// next scheduled run.
		CancelInvoke("ResetBoss");
		CancelInvoke("CloseDoor");
		CancelInvoke("ReturnToOffice");
		CancelInvoke("RunBackToOffice");
		CancelInvoke("Fall");
		
		boss.animation.Stop();
		segway.animation.Stop();
		iTween.Stop(_self, true);
		
		_self.transform.position = _selfDefaultPos;
		_self.transform.rotation = _selfDefaultRot;
		
		boss.localPosition = _bossDefaultPos;
		segway.localPosition = _segwayDefaultPos;
		boss.localRotation = _bossDefaultRot;
		segway.localRotation = _segwayDefaultRot;
		
		_active = false;
		_falling = false;
		_wasHit = false;
		
		_ready = true;
		
		if(_doorOpen) {
			CloseDoor();
		}
		
		bossTriggerBox.enabled = false;
		
		_audio.Stop();
	}
	
	private void ReturnToOffice () {
		CancelInvoke("ReturnToOffice");
		
		iTween.MoveTo(_self, iTween.Hash("path", iTweenPath.GetPath("CoffeeIn"), "time", _coffeeRunDuration, "easetype", iTween.EaseType.easeInSine, "orientToPath", true, "lookTime", 0.2));
			
		Invoke("CloseDoor", _coffeeRunDuration);
		// The next run is counted from the start of the return: duration plus interval.
		Invoke("ResetBoss", _coffeeRunDuration);
		
		Invoke("PlayCoffeeRunAnimation", _coffeeRunDuration + _interval);
	}
	
	private void CloseDoor() {
		CancelInvoke("CloseDoor");
		
		_audio.Stop();
		
		if(_wasHit) {
			officeDoor.CloseDoorFast();
		} else {
			officeDoor.CloseDoor();
		}
		
		_doorOpen = false;
	}
	
	private void StartDriving() {
		segway.animation["wheels-one-rev"].wrapMode = WrapMode.ClampForever;
		boss.animation["boss-idle"].wrapMode = WrapMode.ClampForever;
		
		segway.animation.Play("wheels-one-rev");
		boss.animation.Play("boss-idle");
	}
	
	private void StopDriving() {
		if(boss.animation.IsPlaying("boss-idle"))
			boss.animation.Stop("boss-idle");
		if(segway.animation.IsPlaying("wheels-one-rev"))
			segway.animation.Stop("wheels-one-rev");
	}
	
	private void HitHard() {
		// Cancelling everything also drops the queued next run. RunBackToOffice schedules a new
		// one.
		CancelInvoke();
		
		_active = false;
	
		bossTriggerBox.enabled = false;
	
		iTween.Stop(_self);
		
		segway.animation.Play("segway-hit-hard");
		boss.animation.Play("boss-hit-hard");
		PlayHitSound();
		
		// Allow fall to happen at specific point in the animation - matches the collider falling also
		Invoke("Fall", boss.animation["boss-hit-hard"].length * 0.4f);
		
		Invoke("RunBackToOffice", boss.animation["boss-hit-hard"].length);
	}
	
	private void Fall() {
		CancelInvoke("Fall");
		
		// The landing point is shifted 1 unit on x from where the fall starts.
		_groundPosition = new Vector3(boss.position.x - 1f, -2.266115f, boss.position.z);

		_falling = true;
		PlayFallSound();
	}
	
	private void RunBackToOffice() {
		CancelInvoke("RunBackToOffice");
		
		// Speed should never fluctuate (no backward play or pausing) - only set once here due to continuing issues
		boss.animation["boss-run"].wrapMode = WrapMode.ClampForever;
		boss.animation["boss-run"].speed = 2f;
		boss.animation.CrossFade("boss-run");

		float distFromPickup = Vector3.Distance(boss.position, iTweenPath.GetPath("RunBackToOffice")[0]);
		// A distance of 20 from the path start gives 3 + 20 * 0.05 = 4 seconds.
		float timeToReturn = 3f + distFromPickup * 0.05f;
		
		// Special added time (additive 1) in scene view that helps it move (because it has to move away from the position) -- this is not benefiting us during physics repositioning so needs its own as well
		iTween.MoveTo(boss.gameObject, iTween.Hash("path", iTweenPath.GetPath("RunBackToOffice"), "time", timeToReturn, "easetype", iTween.EaseType.easeInSine, "orientToPath", true, "lookTime", 0.2));
		
		PlayRunSound();

		Invoke("CloseDoor", timeToReturn);
		// The reset comes 1 second after the door starts closing.
		Invoke("ResetBoss", timeToReturn + 1f);
		
		Invoke("PlayCoffeeRunAnimation", timeToReturn + _interval);
	}
	
	// HELP
	
	private void PlayHitSound() {
		_audio.PlayOneShot(hitSounds[Random.Range(0, hitSounds.Length)]);
	}
	
	private void PlayFallSound() {
		_audio.PlayOneShot(fallSound);
	}
	
	private void PlayRunSound() {
		_audio.PlayOneShot(runSound);
	}
}
