using UnityEngine;

/// <summary>
/// The icon over a power-up creature's head. AddTo moves it onto the head and picks the sprite for
/// the power-up; Show pops it in; Hide pops it out, or hides it at once.
/// </summary>
[RequireComponent(typeof(Animation))]
public class PowerUpSprite : MonoBehaviour {
	public UISprite sprite;
	public Vector3 offset = new Vector3(0f, 1.5f, 0f);
	public string criticalHitSprite = "PowerUp-CriticalHit";
	public string triplePointsSprite = "PowerUp-TriplePoints";
	public string tripleBucksSprite = "PowerUp-TripleBucks";
	public string slowMotionSprite = "PowerUp-SlowMotion";
	public string officeVaultSprite = "PowerUp-OfficeVault";
	public string showClip = "PowerUp-Show";
	public string hideClip = "PowerUp-Hide";

	public void AddTo (Transform head, PowerUpType type) {
		transform.parent = head;
		transform.localPosition = offset;
		transform.localRotation = Quaternion.identity;
		switch(type) {
		case PowerUpType.CriticalHit: sprite.spriteName = criticalHitSprite; break;
		case PowerUpType.TriplePoints: sprite.spriteName = triplePointsSprite; break;
		case PowerUpType.TripleBucks: sprite.spriteName = tripleBucksSprite; break;
		case PowerUpType.SlowMotion: sprite.spriteName = slowMotionSprite; break;
		case PowerUpType.OfficeVault: sprite.spriteName = officeVaultSprite; break;
		default: Debug.Log("[PowerUpSprite]: No icon for power-up " + type); break;
		}
	}

	public void Show () {
		CancelInvoke("Deactivate");
		NGUITools.SetActive(gameObject, true);
		animation.Play(showClip);
	}

	public void Hide (bool animated) {
		CancelInvoke("Deactivate");
		if(animated && gameObject.active) {
			animation.Play(hideClip);
			Invoke("Deactivate", animation[hideClip].length);
		} else {
			Deactivate();
		}
	}

	void Deactivate () {
		NGUITools.SetActive(gameObject, false);
	}
}
