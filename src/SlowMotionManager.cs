/*
 * Drives Time.timeScale and Time.fixedDeltaTime for two kinds of slow motion, power-up and boss,
 * tracked as entries in _activeSlowMotions. Starting one sets a target scale and eases toward it
 * in real time through LerpTimeScale; stopping eases back to 1. The boss entry takes priority: a
 * power-up started during a boss leaves time alone, a power-up ending waits for the boss to clear,
 * and a boss ending hands time to a running power-up. Coroutines are started by string name so
 * they can be stopped by name.
 */
using UnityEngine;
using System.Collections;

public class SlowMotionManager : MonoBehaviour {
	static SlowMotionManager _instance;

	ArrayList _activeSlowMotions;
	bool _lerpingTime = false;

	float _targetTimeScale;
	/// <summary>
	/// This is the base physics step of 1/60 second. It is multiplied by the speed factor, so fixed
	/// updates per real second stay constant as time slows. A factor of 0.5 gives a step of about
	/// 0.0083 game seconds.
	/// </summary>
	float _timeStep = 0.016666668f;
    
	public static SlowMotionManager Instance {
    	get {
			if(_instance == null) {
				UnityEngine.Debug.Log("[WARNING]: Had to AddComponent<SlowMotionManager>() because it did not already exist!");
                _instance = GameObject.Find("GameManager").AddComponent<SlowMotionManager>();
            }
            return _instance;	
		}
	}

	void Awake () {
		_instance = this;
		Instance.Init();
	}

	void Init () {
		_activeSlowMotions = new ArrayList();
		this.Reset();
	}
	
	public bool LerpingTime {
		get {
			return _lerpingTime;
		}
	}
	
	public void TimeStep (float step) {
		_timeStep = step;
	}

	/// <summary>
	/// The list is emptied and the scale snaps to 1 with no ramp.
	/// </summary>
	public void Reset () {
		_activeSlowMotions.Clear();
		_lerpingTime = false;
		_targetTimeScale = 1;
		Time.timeScale = _targetTimeScale;
	}
	
	#region Public
	
	public void StartSlowMotion (SlowMotionType type) {
		// No slow motion starts once the game is over.
		if (GameManager.Instance.Game.gameOver)
			return;
		
		switch (type) {
		case SlowMotionType.PowerUp:
			// The backdrop is shown only for the first power-up. A repeated pick-up still restarts
			// the power-up timer below.
			if (!_activeSlowMotions.Contains(SlowMotionType.PowerUp))
				CameraManager.Instance.ShowSlowmoBackdrop();
			this.StartSlowMotionPowerUp();
			break;
		case SlowMotionType.Boss:
			// A boss start while a boss entry is already active is ignored.
			if (!_activeSlowMotions.Contains(SlowMotionType.Boss))
				this.StartBossSlowMotion();
			break;
		}
	}

	public void StopSlowMotion (SlowMotionType type) {
		switch (type) {
		case SlowMotionType.PowerUp:
			// A delay of 0 ends the power-up now, apart from still waiting for any active boss
			// entry.
			StartCoroutine("StopSlowMotionPowerUp", 0f);
			break;
		case SlowMotionType.Boss:
			StartCoroutine("StopBossSlowMotion");
			break;
		}
	}
	
	public void ForceStopSlowMotion () {
		// Every pending timer and ramp is cancelled first, then fresh stop routines are started
		// for whichever entries are still listed.
		this.StopAllCoroutines();
		if (_activeSlowMotions.Contains(SlowMotionType.Boss)) {
			this.StopSlowMotion(SlowMotionType.Boss);
		}
		if (_activeSlowMotions.Contains(SlowMotionType.PowerUp)) {
			this.StopSlowMotion(SlowMotionType.PowerUp);
		}
	}

	public void SaveForPaused() {
		StopLerpingTime();
	}

	public void ResumeFromPaused() {
		// This reapplies the target, so a ramp cut short by pausing resumes at its end value
		// rather than mid-way.
		Time.timeScale = _targetTimeScale;
	}
	
	#endregion

	#region Private
	
	void StartSlowMotionPowerUp () {
		//Slow Settings
		StopCoroutine("StopSlowMotionPowerUp");
		_activeSlowMotions.Remove(SlowMotionType.PowerUp);
		_activeSlowMotions.Add(SlowMotionType.PowerUp);
		SoundManager.Instance.PlaySlowMoBegin();

		// With a SlowMotionAmount of 40, the factor is 0.6. Reload time becomes 0.6 of its saved
		// value, the scale eases to 0.6 over 0.75 s, and the timer waits 6 s. WaitForSeconds
		// counts scaled time, so while the scale stays at 0.6 that takes about 10 real seconds.
		float speedFactor = (100-PowerUpManager.Instance.SlowMotionAmount())/100f;
		Slingshot.Instance.SaveReloadTime();
		Slingshot.Instance.reloadTime *= speedFactor;
		Slingshot.Instance.Arm();
		if (!_activeSlowMotions.Contains(SlowMotionType.Boss))
			TurnOnSlowMotion(0.75f, speedFactor);

		StartCoroutine("StopSlowMotionPowerUp", 10*speedFactor);
	}

	IEnumerator StopSlowMotionPowerUp (float delay) {
		yield return new WaitForSeconds(delay);
		CameraManager.Instance.HideSlowmoBackdrop();
		// The backdrop is already hidden, but restoring time waits frame by frame until no boss
		// entry remains.
		while (_activeSlowMotions.Contains(SlowMotionType.Boss)) {
			yield return 0;
		}
		SoundManager.Instance.PlaySlowMoEnd();
		Slingshot.Instance.RestoreReloadTime();
		yield return StartCoroutine("TurnOffSlowMotion", 0.2f);
		// The power-up entry is removed only after the ramp back to 1 finishes, so a boss end
		// during that ramp still sees it.
		_activeSlowMotions.Remove(SlowMotionType.PowerUp);
	}

	void StartBossSlowMotion () {
		_activeSlowMotions.Remove(SlowMotionType.Boss);
		_activeSlowMotions.Add(SlowMotionType.Boss);
		SoundManager.Instance.PlaySlowMoBegin();
		// A boss slows time to a tenth, reached over 0.2 real seconds.
		TurnOnSlowMotion(0.2f, 0.10f);
	}

	IEnumerator StopBossSlowMotion () {
		_activeSlowMotions.Remove(SlowMotionType.Boss);
		// A running power-up takes over: time and the physics step snap to its factor rather than returning to 1.
		if (_activeSlowMotions.Contains(SlowMotionType.PowerUp)) {
			float speedFactor = (100-PowerUpManager.Instance.SlowMotionAmount())/100f;
			this.StopLerpingTime();		
			Time.fixedDeltaTime = _timeStep * speedFactor;
			Time.timeScale = _targetTimeScale = speedFactor;
		} else {
			SoundManager.Instance.PlaySlowMoEnd();
			yield return StartCoroutine("TurnOffSlowMotion", 0.5f);
		}
	}
	
	void TurnOnSlowMotion (float seconds, float speedFactor) {
		// StopLerpingTime snaps to the previous target before the new one is set, so the new ramp
		// starts from a settled value.
		this.StopLerpingTime();		
		Time.fixedDeltaTime = _timeStep * speedFactor;
		_targetTimeScale = speedFactor;
		StartCoroutine("LerpTimeScale", seconds);
	}

	IEnumerator TurnOffSlowMotion (float seconds) {
		this.StopLerpingTime();		
		Time.fixedDeltaTime = _timeStep;
		_targetTimeScale = 1;
		yield return StartCoroutine("LerpTimeScale", seconds);
		Time.timeScale = 1;
	}

	/// <summary>
	/// Progress is measured with realtimeSinceStartup, so the ramp length does not stretch as the
	/// scale it changes drops. With rampUp 0.5 and 0.25 s elapsed, t is 0.5, halfway between the
	/// start and target scales.
	/// </summary>
	IEnumerator LerpTimeScale (float rampUp) {
		//Completed Immediately
		if (rampUp <= 0) {
  			Time.timeScale = _targetTimeScale;
			// Yielding here does not end the routine. On the next frame the loop test fails,
			// because rampUp is 0 or less, and StopLerpingTime clears the flag.
			yield return false;
		}

		float beginning = Time.realtimeSinceStartup;
		float delta = 0;
		
		float originalTimeScale = Time.timeScale;
		_lerpingTime = true;
		
		while (delta < rampUp) {
			if (GameManager.Instance.IsPaused) {
				// A pause exits the ramp where it stands, leaving _lerpingTime set until
				// StopLerpingTime runs.
				yield break;
			}

			delta = Time.realtimeSinceStartup - beginning;
			float t = delta/rampUp;
			Time.timeScale = Mathf.Lerp(originalTimeScale, _targetTimeScale, t);
			yield return true;
		}
		
		// The last pass has t of at least 1, which Mathf.Lerp clamps to the target. This call then
		// clears the flag.
		this.StopLerpingTime();		
	}
	
	void StopLerpingTime () {
		// Because it stops by name, this ends every LerpTimeScale started by string.
		StopCoroutine("LerpTimeScale");
		Time.timeScale = _targetTimeScale;
		_lerpingTime = false;
	}
	
	#endregion
}
