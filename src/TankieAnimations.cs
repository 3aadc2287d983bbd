/*
 * Plays a character's eight reactions in a fixed order, each one twice, pairing every animation
 * clip with its sound. Start begins one coroutine that calls each Play method, waits for the clip
 * length it returns plus two seconds, and then moves on. Each Play method goes through
 * PlayAnimation and PlaySound. These show the clip's name and length in the two GUI texts and play
 * the clip by name on the attached Animation component.
 */
using UnityEngine;
using System.Collections;

public class TankieAnimations : MonoBehaviour {

	public GUIText guiName;
	public GUIText guiLength;
	
	public AnimationClip idle;

	public AnimationClip bored;
	public AnimationClip cry;
	public AnimationClip hitAngry;
	public AnimationClip hitAngryJump;
	public AnimationClip hitConfused;
	public AnimationClip hitShake;
	public AnimationClip hitSurprised;
	public AnimationClip laugh;

	public AudioClip sfxBored;
	public AudioClip sfxCry;
	public AudioClip sfxHitAngry;
	public AudioClip sfxHitAngryJump;
	public AudioClip sfxHitConfused;
	public AudioClip sfxHitShake;
	public AudioClip sfxHitSurprised;
	public AudioClip sfxLaugh;

	void Start () {
		StartCoroutine("StartAnimations");
	}

	IEnumerator StartAnimations() {
		// Calling twice gives each reaction two runs, so a 1.2-second clip takes (1.2 + 2) × 2 =
		// 6.4 seconds for the pair.
		yield return new WaitForSeconds(PlayBored() + 2f);
		yield return new WaitForSeconds(PlayBored() + 2f);

		yield return new WaitForSeconds(PlayCry() + 2f);
		yield return new WaitForSeconds(PlayCry() + 2f);

		yield return new WaitForSeconds(PlayHitAngry() + 2f);
		yield return new WaitForSeconds(PlayHitAngry() + 2f);

		yield return new WaitForSeconds(PlayHitAngryJump() + 2f);
		yield return new WaitForSeconds(PlayHitAngryJump() + 2f);

		yield return new WaitForSeconds(PlayHitConfused() + 2f);
		yield return new WaitForSeconds(PlayHitConfused() + 2f);

		yield return new WaitForSeconds(PlayHitShake() + 2f);
		yield return new WaitForSeconds(PlayHitShake() + 2f);

		yield return new WaitForSeconds(PlayHitSurprised() + 2f);
		yield return new WaitForSeconds(PlayHitSurprised() + 2f);

		yield return new WaitForSeconds(PlayLaugh() + 2f);
		yield return new WaitForSeconds(PlayLaugh() + 2f);
	}

	float PlayBored() {
		PlayAnimation(bored);
		PlaySound(sfxBored);
		// An unassigned clip returns 0, so the coroutine still waits the two-second gap and
		// continues.
		return bored ? bored.length : 0f;
	}
	float PlayCry() {
		PlayAnimation(cry);
		PlaySound(sfxCry);
		return cry ? cry.length : 0f;
	}

	float PlayHitAngry() {
		PlayAnimation(hitAngry);
		PlaySound(sfxHitAngry);
		return hitAngry ? hitAngry.length : 0f;
	}

	float PlayHitAngryJump() {
		PlayAnimation(hitAngryJump);
		PlaySound(sfxHitAngryJump);
		return hitAngryJump ? hitAngryJump.length : 0f;
	}

	float PlayHitConfused() {
		PlayAnimation(hitConfused);
		PlaySound(sfxHitConfused);
		return hitConfused ? hitConfused.length : 0f;
	}

	float PlayHitShake() {
		PlayAnimation(hitShake);
		PlaySound(sfxHitShake);
		return hitShake ? hitShake.length : 0f;
	}

	float PlayHitSurprised() {
		PlayAnimation(hitSurprised);
		PlaySound(sfxHitSurprised);
		return hitSurprised ? hitSurprised.length : 0f;
	}

	float PlayLaugh() {
		PlayAnimation(laugh);
		PlaySound(sfxLaugh);
		return laugh ? laugh.length : 0f;
	}

	void PlayAnimation(AnimationClip clip) {
		// Unity's bool conversion is false for unassigned or destroyed objects, so those only log
		// and their Play method returns a length of 0.
		if (clip) {
			guiName.text = "Name: " + clip.name;
			guiLength.text = "Length: " + clip.length;
			// The clip plays by name, so it must be in the Animation component's list under that
			// name; Play without a mode stops other clips on the same layer.
			animation.Play(clip.name);
		} else {
			print("[Tankie Animations]: Trying to play null animation.");
		}
	}

	/// <summary>
	/// A missing sound only logs and leaves the animation that was already started playing.
	/// </summary>
	void PlaySound(AudioClip clip) {
		if (clip) {
			// PlayOneShot lets a new sound overlap one still playing from the previous step
			// instead of cutting it off.
			audio.PlayOneShot(clip);
		} else {
			print("[Tankie Animations]: Trying to play null sound.");
		}
	}
}
