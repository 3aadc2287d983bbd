/*
 * Keeps the settings panel's tutorial checkmark matching TutorialManager's playOnNextGame flag,
 * either by showing the flag or by flipping it.
 */
using UnityEngine;

public class SettingsPanelManager : MonoBehaviour {
	static SettingsPanelManager _instance;
	
	public UISprite tutorialCheckmark;

	public static SettingsPanelManager Instance {
    	get {
			if(_instance == null) {
				UnityEngine.Debug.Log("[WARNING]: Had to AddComponent<SettingsPanelManager>() because it did not already exist!");
                _instance = GameObject.Find("Settings").AddComponent<SettingsPanelManager>();
            }
            return _instance;	
		}
	}
	
	void Awake () {
		_instance = this;
	}

	public void UpdateUI () {
		NGUITools.SetActive(tutorialCheckmark.gameObject, TutorialManager.Instance.playOnNextGame);
	}

	public void ToggleTutorial () {
		bool playOn = TutorialManager.Instance.playOnNextGame;
		if (playOn) {
			TutorialManager.Instance.TurnOffTutorial();
		} else {
			TutorialManager.Instance.TurnOnTutorial();
		}
		// The flag is read before toggling, and the checkmark shows the opposite of that old
		// value, so it is not read again after the change.
		NGUITools.SetActive(tutorialCheckmark.gameObject, !playOn);
	}
}
