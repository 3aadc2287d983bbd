/*
 * Plays the character's voice clips through the AudioSource on this object. Rage clips are picked
 * by rage level and held to at most one every two seconds. Each calming item has its own chill
 * clip, and a random clip plays for a breakdown. The chill methods reset the shared rage
 * timestamp, so no rage clip can follow within two seconds of calming down.
 */
using UnityEngine;
using System;
using System.Collections;

public class SelfManager : MonoBehaviour {
	static SelfManager _instance;
	
	public AudioClip[] rageSounds;
	public AudioClip[] chillSounds;
	public AudioClip[] mentalBreakdownSounds;
	public AudioClip getUpSound;

	AudioSource _audio;
	float _timeOfLastRageSound;
	
	/// <summary>
	/// If no instance has woken yet, the component is added to the object named "UI" and returned.
	/// </summary>
	public static SelfManager Instance {
    	get {
			if(_instance == null) {
				UnityEngine.Debug.Log("[WARNING]: Had to AddComponent<SelfManager>() because it did not already exist!");
                _instance = GameObject.Find("UI").AddComponent<SelfManager>();
            }
            return _instance;	
		}
	}
	
	void Awake () {
		_instance = this;
		Instance.Init();
	}

	void Init () {
		_audio = audio;
		_timeOfLastRageSound = Time.time;
		if(!_audio) {
			print("Camera Has No Audio Component!");
		}
	}

	public void PlayRageWithLevel(float rageLevel, float delay) {
		// The index is each whole 0.2 step of rageLevel, clamped to the array. For example, 0.45
		// gives 45/20 = 2.25, floored to clip 2, and 1.0 gives 5, which is clamped to clip 4 when
		// there are five clips.
		int index = Mathf.Clamp(Mathf.FloorToInt((rageLevel*100)/20), 0, rageSounds.Length-1);
		StartCoroutine(PlayRageSound(index, delay));
	}

	IEnumerator PlayRageSound(int index, float delay) {
		yield return new WaitForSeconds(delay);
		// The two-second gap is checked after the delay, so a delayed clip is dropped if another
		// rage or chill clip played during the wait.
		if (Time.time - _timeOfLastRageSound > 2) {
			_audio.PlayOneShot(rageSounds[index]);
			_timeOfLastRageSound = Time.time;
		}
	}
	
	/// <summary>
	/// The chill clips are fixed by index: 0 for the tablet, 1 for the pill and 2 for the shot, so
	/// chillSounds needs at least three entries.
	/// </summary>
	public void PlayTakeChillTablet () {
		_timeOfLastRageSound = Time.time;
		_audio.PlayOneShot(chillSounds[0]);
	}

	public void PlayTakeChillPill () {
		_timeOfLastRageSound = Time.time;
		_audio.PlayOneShot(chillSounds[1]);
	}

	public void PlayTakeChillShot () {
		_timeOfLastRageSound = Time.time;
		_audio.PlayOneShot(chillSounds[2]);
	}
	
	public void PlayMentalBreakdown () {
		_audio.Stop();
		_audio.PlayOneShot(mentalBreakdownSounds[UnityEngine.Random.Range(0, mentalBreakdownSounds.Length)]);
	}
	
	public void PlayGetUp () {
		_audio.PlayOneShot(getUpSound);
	}
}
