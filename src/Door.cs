using UnityEngine;

/// <summary>
/// The boss's office door: opens for the coffee run and closes behind him, faster after he was hit.
/// </summary>
[RequireComponent(typeof(Animation))]
public class Door : MonoBehaviour {
	public string openClip = "Door-Open";
	public string closeClip = "Door-Close";
	public float fastCloseSpeed = 3f;

	public void OpenDoor () {
		PlayClip(openClip, 1f);
	}

	public void CloseDoor () {
		PlayClip(closeClip, 1f);
	}

	public void CloseDoorFast () {
		PlayClip(closeClip, fastCloseSpeed);
	}

	void PlayClip (string clip, float speed) {
		animation[clip].speed = speed;
		animation.Play(clip);
	}
}
