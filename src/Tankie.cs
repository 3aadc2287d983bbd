/*
 * Three relay components forward projectile collisions from child colliders to Tankie: a body hit
 * plays a random hit animation, a spout hit plays crying, and a tank hit opens a leak and then
 * plays a hit. Hit, cry and laugh lock the animation for their clip length, so other reactions are
 * skipped until Unlock runs. Reset(true) starts idle and a once-per-second counter that plays the
 * bored animation after playBoredAfter seconds without a hit. Leaks are capped by allowedHoles,
 * and each hole is freed when its particle effect's duration has passed.
 */
using UnityEngine;

public class ChildCollision : MonoBehaviour {
    public Tankie parent;

    void OnCollisionEnter(Collision col) {
        if(col.gameObject.layer == LayerMask.NameToLayer("Projectile")) {
            parent.HandleHitTankie(col);
        }
    }
}

public class SpoutHit : MonoBehaviour {
    public Tankie parent;

    void OnCollisionEnter(Collision col) {
        if(col.gameObject.layer == LayerMask.NameToLayer("Projectile")) {
            parent.HandleHitSpout(col);
        }
    }
}

public class TankHit : MonoBehaviour {
    public Tankie parent;

    void OnCollisionEnter(Collision col) {
        if(col.gameObject.layer == LayerMask.NameToLayer("Projectile")) {
            parent.HandleHitTankieTank(col);
        }
    }
}

public class Tankie : MonoBehaviour {

    public Transform tank;
    public Transform spout1;
    public Transform spout2;
    public Transform spoutCollider;
    public float playBoredAfter;
    public Animation coolerAnimation;
    public AnimationClip idle;
    public AnimationClip laugh;
    public AnimationClip cry;
    public AnimationClip bored;
    public AnimationClip[] hit;
    public ParticleSystem waterHole;
    public ParticleSystem tears;
    public AudioClip sfxBored;
    public AudioClip sfxCry;
    public AudioClip sfxHitAngryJump;
    public AudioClip sfxHitAngry;
    public AudioClip sfxHitConfused;
    public AudioClip sfxHitShake;
    public AudioClip sfxHitSurprise;
    public AudioClip sfxLaugh;

    private bool _animationLocked;
    private int _secondsSinceLastHit;
    private int _numberOfHoles;
    /// <summary>
    /// This caps how many leaks can be open at once. Start lowers it to 1 on lower-end devices.
    /// </summary>
    public int allowedHoles= 3;
    private AudioSource _audio;
    
    void Awake() {
        _animationLocked = false;
        coolerAnimation[idle.name].wrapMode = WrapMode.Loop;
        _secondsSinceLastHit = 0;
        _audio = audio;
    }

    void Start() {
        if(QualityManager.IsLowerEndDevice()) {
            allowedHoles = 1;
        }
    }

    public void Reset(bool restartAnimations) {
        // CancelInvoke with no name drops every pending Unlock, PlugHole, EmitTears and timer
        // call. That is why the lock and the hole count are cleared by hand here.
        CancelInvoke();
        coolerAnimation.Stop();
        _animationLocked = false;
        _secondsSinceLastHit = 0;
        _numberOfHoles = 0;

        if(restartAnimations) {
            PlayIdle();
            InvokeRepeating("CheckTimeSinceLastHit", 1f, 1f);
        }
    }

    /// <summary>
    /// Unlike Reset, this keeps the lock and hole count as they are and does not restart the bored
    /// timer.
    /// </summary>
    public void Stop() {
        CancelInvoke();
        coolerAnimation.Stop();
        _secondsSinceLastHit = 0;
    }

    public void HandleHitTankie(Collision col) {
        _secondsSinceLastHit = 0;
        PlayHit();
    }

    public void HandleHitSpout(Collision col) {
        _secondsSinceLastHit = 0;
        PlayCry();
    }

    public void HandleHitTankieTank(Collision col) {
        if(_numberOfHoles < allowedHoles) {
            // The leak is spawned at the first contact point, facing into the surface along the
            // negated normal. It is parented to the tank so it moves with it.
            Vector3 where = col.contacts[0].point;
            Quaternion orientation = Quaternion.LookRotation(col.contacts[0].normal * -1f);
        
            ParticleSystem leak = PoolManager.Pools["Particle"].Spawn(waterHole, where, orientation);
            leak.transform.parent = tank;
            _numberOfHoles++;
            // With allowedHoles 3, a fourth tank hit before any leak's duration ends spawns no
            // leak but still plays a hit.
            Invoke("PlugHole", leak.duration);
        }

        _secondsSinceLastHit = 0;
        PlayHit();
    }

    public void CheckForWaterWaste(Transform hit) {
        
        // Transforms other than the tank and the spout collider are not counted.
        if(hit == tank) {
            StatsManager.Instance.HitTankie(1);
        }
        else if(hit == spoutCollider) {
            StatsManager.Instance.HitTankie(2);
        }
    }

    /// <summary>
    /// Laugh ignores any existing lock and locks again itself. No idle is queued after it.
    /// </summary>
    public void PlayLaugh() {
        Lock();

        Invoke("Unlock", laugh.length);
        _audio.Stop();
        _audio.PlayOneShot(sfxLaugh);
        coolerAnimation.CrossFade(laugh.name);
    }

    private void PlayIdle() {
        coolerAnimation.CrossFade(idle.name);
    }

    private void PlayHit() {
        // Callers have already reset the idle counter, so a hit skipped here still delays the
        // bored animation.
        if(_animationLocked) return;

        // The int overload of Random.Range excludes its upper bound, so any index from 0 to
        // hit.Length - 1 can be picked.
        AnimationClip clip = hit[UnityEngine.Random.Range(0, hit.Length)];

        PlayHitSound(clip.name);

        coolerAnimation.CrossFade(clip.name);
        coolerAnimation.CrossFadeQueued(idle.name);

        Lock();
        Invoke("Unlock", clip.length);
    }

    private void PlayCry() {
        if(_animationLocked) return;
            
        _audio.Stop();
        _audio.PlayOneShot(sfxCry);
        coolerAnimation.CrossFade(cry.name);
        coolerAnimation.CrossFadeQueued(idle.name);

        Lock();
        Invoke("Unlock", cry.length);

        Invoke("EmitTears", 0.5f);
        AwardManager.Instance.CheckForBelowTheBelt();
    }

    private void PlayBored() {
        // Bored does not take the lock, so a hit can interrupt it at once.
        if(_animationLocked) return;

        _audio.Stop();
        _audio.PlayOneShot(sfxBored);
        coolerAnimation.CrossFade(bored.name);
        coolerAnimation.CrossFadeQueued(idle.name);
    }

    private void PlayHitSound(string clipName) {
        _audio.Stop();

        // The sound is matched by the clip's name. A clip named otherwise plays no sound and only
        // logs a message.
        if(clipName == "Hit-Angry") {
            _audio.PlayOneShot(sfxHitAngry);
        }
        else if(clipName == "Hit-Confused") {
            _audio.PlayOneShot(sfxHitConfused);
        }
        else if(clipName == "Hit-Surprised") {
            _audio.PlayOneShot(sfxHitSurprise);
        }
        else if(clipName == "Hit-Angry-Jump") {
            _audio.PlayOneShot(sfxHitAngryJump);
        }
        else if(clipName == "Hit-Shake") {
            _audio.PlayOneShot(sfxHitShake);
        }
        else {
            print("[TANKIE]: Trying to play sound that doesnt exist!");
        }
    }

    private void CheckTimeSinceLastHit() {
        _secondsSinceLastHit++;

        // With playBoredAfter 10, the tenth tick without a hit plays bored and sets the count back
        // to 0, so bored repeats every 10 seconds while nothing hits.
        if(_secondsSinceLastHit >= playBoredAfter) {
            _secondsSinceLastHit = 0;
            PlayBored();
        }

    }

    private void PlugHole() {
        // The upper bound is the current count, so at 0 this gives Clamp(-1, 0, 0) = 0 and the
        // count never goes negative.
        _numberOfHoles = Mathf.Clamp(_numberOfHoles - 1, 0, _numberOfHoles);
    }

    private void EmitTears() {
        // This drops any other pending EmitTears call, then spawns one tear effect at each spout,
        // facing right and left, parented so they follow the spouts.
        CancelInvoke("EmitTears");

        ParticleSystem tears1 = PoolManager.Pools["Particle"].Spawn(tears, spout1.position, Quaternion.LookRotation(Vector3.right));
        tears1.transform.parent = spout1;

        ParticleSystem tears2 = PoolManager.Pools["Particle"].Spawn(tears, spout2.position, Quaternion.LookRotation(Vector3.left));
        tears2.transform.parent = spout2;
    }

    private void Lock() {
        _animationLocked = true;
    }

    private void Unlock() {
        // Several Unlock calls can be pending, for example a laugh during a hit. The first one to
        // fire clears the lock and cancels the rest.
        CancelInvoke("Unlock");

        _animationLocked = false;
    }
}
