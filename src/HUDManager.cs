using UnityEngine;

/// <summary>
/// The in-round HUD: the score and bucks counters, the pause button and the counters' triple
/// power-up badges.
/// </summary>
public class HUDManager : MonoBehaviour {
	static HUDManager _instance;

	public UIPanel hudPanel;
	public UILabel scoreLabel;
	public UILabel bucksLabel;
	// Each counter's Animation holds the "Counter-Up" and "Counter-Down" bumps.
	public Animation scoreAnimation;
	public Animation bucksAnimation;
	// The "x3" badges beside the counters; their default clip loops while the power-up lasts.
	public Animation triplePoints;
	public Animation tripleBucks;
	public GameObject pauseButton;

	bool _pauseButtonState;

	public static HUDManager Instance {
		get {
			if(_instance == null) {
				Debug.Log("[WARNING]: Had to AddComponent<HUDManager>() because it did not already exist!");
				_instance = GameObject.Find("HUD").AddComponent<HUDManager>();
			}
			return _instance;
		}
	}

	void Awake () {
		_instance = this;
		Instance.Init();
	}

	void Init () {
		StopTriplePoints();
		StopTripleBucks();
	}

	/// <summary>
	/// Shows the value. With animate the counter bumps, up when increased is true, down when not; the
	/// per-second score tick updates without it.
	/// </summary>
	public void UpdateScore (int score, bool animate, bool increased) {
		UpdateCounter(scoreLabel, scoreAnimation, score, animate, increased);
	}

	public void UpdateBucks (int bucks, bool animate, bool increased) {
		UpdateCounter(bucksLabel, bucksAnimation, bucks, animate, increased);
	}

	/// <summary>
	/// Shows or hides the pause button after delay seconds of game time. A later call replaces a
	/// pending one, so a drag right after a release keeps the button hidden.
	/// </summary>
	public void EnablePauseButton (bool state, float delay) {
		_pauseButtonState = state;
		CancelInvoke("ApplyPauseButton");
		if(delay > 0f) {
			Invoke("ApplyPauseButton", delay);
		} else {
			ApplyPauseButton();
		}
	}

	public void StartTriplePoints () { Badge(triplePoints, true); }
	public void StopTriplePoints () { Badge(triplePoints, false); }
	public void StartTripleBucks () { Badge(tripleBucks, true); }
	public void StopTripleBucks () { Badge(tripleBucks, false); }

	void UpdateCounter (UILabel label, Animation anim, int value, bool animate, bool increased) {
		label.text = value.ToString();
		if(animate && anim != null) {
			anim.Play(increased ? "Counter-Up" : "Counter-Down");
		}
	}

	void ApplyPauseButton () {
		NGUITools.SetActive(pauseButton, _pauseButtonState);
	}

	void Badge (Animation badge, bool state) {
		NGUITools.SetActive(badge.gameObject, state);
		if(state) {
			badge.wrapMode = WrapMode.Loop;
			badge.Play();
		} else {
			badge.Stop();
		}
	}
}
