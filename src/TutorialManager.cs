using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the first-play tutorial: a timed chain of messages that ends by starting a real game,
/// plus a saved flag for whether to run it again.
/// </summary>
public class TutorialManager : MonoBehaviour {

	static TutorialManager _instance;
	public static TutorialManager Instance{
		get{
			if(_instance == null){
				Debug.Log ("[WARNING]: Had to AddComponent<TutorialManager>() because it did not already exist!");
				// Finds the scene object by name; if no object is named "Tutorial",
				// GameObject.Find returns null and the AddComponent call throws.
				_instance = GameObject.Find("Tutorial").AddComponent<TutorialManager>();
			}
			return _instance;
		}
	}

	public bool playOnNextGame = true;
	public UILabel messageLabel;
	public Animation arrowAnimation;
	public Animation messageAnimation;
	public string[] messageSequence;
	public float[] messageTiming;
	bool _showingMessage = false;
	bool _waitingForUserAction = false;

	// Use this for initialization
	void Awake() {
		_instance = this;
		// Init runs here in Awake, so the saved flag is restored before any Start method reads
		// playOnNextGame.
		Instance.Init ();
	}

	void Init() {
		Reset ();
		RestoreFromSaved ();
	}

	void Reset() {
		playOnNextGame = true;
		_showingMessage = false;
		_waitingForUserAction = false;
	}

	void Save() {
		PlayerPrefs.SetInt(Key.Make("Pref.TutorialPlayOnNextGame"), playOnNextGame ? 1 : 0);
		PlayerPrefs.Save ();
	}

	void RestoreFromSaved() {
		// A missing key reads as 1, so a first install shows the tutorial.
		playOnNextGame = PlayerPrefs.GetInt (Key.Make("Pref.TutorialPlayOnNextGame"), 1) == 1;
	}

	public void ToggleTutorialCheckbox() {
		if (playOnNextGame) {
			TurnOffTutorial();
		}
		else {
			TurnOnTutorial();
		}
	}

	public void TurnOnTutorial() {
		playOnNextGame = true;
		Save ();
	}

	public void TurnOffTutorial() {
		playOnNextGame = false;
		Save ();
	}

	public void BeginTutorial() {
		// Both arrays are indexed with the same index in ShowMessage, so a length mismatch would
		// run past the end of the shorter one.
		if (messageSequence.Length != messageTiming.Length) {
			Debug.Log ("[TutorialManager]: MessageSequence array is NOT the same size of MessageTiming. This will lead to a crash. Aborting Tutorial.");
			return; 
		} 
		StartCoroutine (StartTutorialSequence ());
	}

	/// <summary>
	/// Releases a message that is waiting for user action; it has no effect unless ShowMessage is
	/// in its wait loop.
	/// </summary>
	public void MonsterHit() {
		_waitingForUserAction = false;
	}

	IEnumerator StartTutorialSequence() {
		// delay
		yield return new WaitForSeconds(1);
		// show the panel
		NGUITools.SetActive (messageLabel.gameObject, true);
		// hello friend
		yield return StartCoroutine(ShowMessage (0));

		// show throw here and the monster stands
		WaveManager.Instance.StandUpOneTutorialMonster();
		// The slingshot is enabled alongside the standing monster so message 1 can wait for a hit
		// when its timing is 0.
		GameManager.Instance.EnableSlingShot(true);
		yield return StartCoroutine(ShowMessage (1));

		// show youve been fired
		yield return StartCoroutine(ShowMessage (2));

		// show rage meter stuff
		RagemeterManager.Instance.Show(true);
		// The arrow stays visible only while message 3 is showing.
		NGUITools.SetActive(arrowAnimation.gameObject, true);
		yield return StartCoroutine(ShowMessage (3));
		NGUITools.SetActive(arrowAnimation.gameObject, false);

		// make rage meter go red
		RageManager.Instance.Begin();
		WaveManager.Instance.StandUpOneTutorialMonster();
		yield return StartCoroutine(ShowMessage(4));

		// show AMMO, HEALTH
		yield return StartCoroutine(ShowMessage(5));

		// show BUCKS
		yield return StartCoroutine(ShowMessage (6));
		WaveManager.Instance.StandUpOneTutorialMonster();

		// show SCORE
		yield return StartCoroutine(ShowMessage (7));

		// show STORE, NO MORE MONSTERS AT WORK
		yield return StartCoroutine(ShowMessage (8));

		// show store info
		yield return StartCoroutine(ShowMessage (9));

		// show FACTOIDS and GAMECENTER
		yield return StartCoroutine(ShowMessage (10));


		// hide the panel
		NGUITools.SetActive (messageLabel.gameObject, false);

		// zero out the score
		ScoreManager.Instance.ZeroScore ();

		// turn off the tutorial
		TurnOffTutorial ();

		// stop the ragemeter
		RageManager.Instance.Stop();

		// log
		UserTracking.Instance.LogUserCompletedTutorial();

		// kick off game
		GameManager.Instance.StartGameAfterTutorial ();
	}

	/// <summary>
	/// Hides any message still on screen, then shows messageSequence[index] and holds it for
	/// messageTiming[index] seconds. A timing of 0 holds it until MonsterHit is called, with no
	/// timeout. It ends with the message hidden and _showingMessage false.
	/// </summary>
	IEnumerator ShowMessage(int index) {
		// hide the last message
		if (_showingMessage) {
			SoundManager.Instance.PlayUIMessageSwooshOut();
			ActiveAnimation.Play (messageAnimation, messageAnimation.clip.name, AnimationOrTween.Direction.Reverse,
			             AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse);
			// Waits one clip length so the reverse animation finishes before the label text
			// changes.
			yield return new WaitForSeconds(messageAnimation.clip.length);
		}

		messageLabel.text = messageSequence [index];
		_showingMessage = true;
		SoundManager.Instance.PlayUIMessageSwooshIn();
		ActiveAnimation.Play (messageAnimation, messageAnimation.clip.name, AnimationOrTween.Direction.Forward,
		                      AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);

		// if set to zero, wait for user action
		if(messageTiming[index] == 0) {
			_waitingForUserAction = true;
			// yield while waiting for user action
			do { 
				yield return new WaitForEndOfFrame(); 
			} while (_waitingForUserAction);
		} else {
			yield return new WaitForSeconds(messageTiming[index]);
		}

		ActiveAnimation.Play (messageAnimation, messageAnimation.clip.name, AnimationOrTween.Direction.Reverse,
		                      AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse);
		// _showingMessage is cleared only after the hide animation has had time to finish.
		yield return new WaitForSeconds(messageAnimation.clip.length);
		_showingMessage = false;
	}
}
