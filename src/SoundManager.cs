using UnityEngine;

/// <summary>
/// Plays the UI and game sound effects, each from its own clip, through the one AudioSource on the
/// same object.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {
	static SoundManager _instance;

	public AudioClip uiPanelSwooshIn;
	public AudioClip uiPanelSwooshOut;
	public AudioClip uiPanelPopIn;
	public AudioClip uiPanelPopOut;
	public AudioClip uiElementPop;
	public AudioClip uiMessageSwooshIn;
	public AudioClip uiMessageSwooshOut;
	public AudioClip storePurchase;
	public AudioClip slowMoBegin;
	public AudioClip slowMoEnd;
	public AudioClip award;

	AudioSource _audio;

	public static SoundManager Instance {
		get {
			if(_instance == null) {
				Debug.Log("[WARNING]: Had to AddComponent<SoundManager>() because it did not already exist!");
				_instance = GameObject.Find("GameManager").AddComponent<SoundManager>();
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
	}

	public void PlayUIPanelSwooshIn () { Play(uiPanelSwooshIn); }
	public void PlayUIPanelSwooshOut () { Play(uiPanelSwooshOut); }
	public void PlayUIPanelPopIn () { Play(uiPanelPopIn); }
	public void PlayUIPanelPopOut () { Play(uiPanelPopOut); }
	public void PlayUIElementPop () { Play(uiElementPop); }
	public void PlayUIMessageSwooshIn () { Play(uiMessageSwooshIn); }
	public void PlayUIMessageSwooshOut () { Play(uiMessageSwooshOut); }
	public void PlayStorePurchase () { Play(storePurchase); }
	public void PlaySlowMoBegin () { Play(slowMoBegin); }
	public void PlaySlowMoEnd () { Play(slowMoEnd); }
	public void PlayAward () { Play(award); }

	/// <summary>
	/// Plays the clip over whatever is already playing. A missing clip is logged, not played.
	/// </summary>
	public void Play (AudioClip clip) {
		if(clip == null) {
			Debug.Log("[SoundManager]: Trying to play a sound that is not assigned in the Inspector");
			return;
		}
		_audio.PlayOneShot(clip);
	}
}
