/*
 * Drives the menu panels. Each public Press or Show method answers a button or game event by
 * playing a panel clip through PlayAnimation, playing a UI sound, showing or hiding the camera's
 * dark backdrops and calling other managers. When a panel must wait for an outgoing clip, the next
 * step is scheduled with Invoke using that clip's length, and each scheduled method cancels any
 * pending repeat of itself. _state records whether the item store was opened from the score panel
 * or from the main menu, so closing the store returns to the right place. Backdrop level 2 sits
 * behind pop-ups such as the more-bucks sign, alert, unlocked and warning panels.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
	
	static UIManager _instance;
	/// <summary>
	/// Returns the instance set in Awake. If it is read before any Awake has run, it logs a warning
	/// and adds a UIManager to the object named "UI", which must exist in the scene.
	/// </summary>
	public static UIManager Instance{
		get{
			if(_instance == null){
				Debug.Log ("[WARNING]: Had to AddComponent<UIManager>() because it did not already exist!");
				_instance = GameObject.Find("UI").AddComponent<UIManager>();
			}
			return _instance;
		}
	}
	
	public UISprite storeBadge;
	public UILabel storeInBudgetLabel;
	public UISprite gameCenterButton;
	public UISprite bestScoreRibbon;
	public UISprite bestBucksRibbon;
	public UISprite bestTimeRibbon;
	public UISprite scoreGameCenterButton;

	public Animation awardsPanelAnim;
	public Animation itemsStorePanelAnim;
	public Animation buckStorePanelAnim;
	public Animation moreBucksSignPanelAnim;
	public Animation lorePanelAnim;
	public Animation statsPanelAnim;
	public Animation infoPanelAnim;
	public Animation scorePanelAnim;
	public Animation pausePanelAnim;
	public Animation warningPanelAnim;
	public Animation creditsPabelAnim;
	public Animation unlockedPanelAnim;
	public Animation alertPanelAnim;
	public Animation activityPanelAnim;
	public Animation settingsPanelAnim;
	public Animation settingsButtonAnim;

	public Transform nuke;
	/// <summary>
	/// Chooses where the item store goes when closed: ShowingScorePanel makes PressStoreBackButton
	/// raise the score panel, and ShowingMainMenu makes it go to ShowMainMenu.
	/// </summary>
	ShowingState _state = ShowingState.ShowingMainMenu;

	void Awake() {
		// The instance is set before Instance is read on the next line, so the getter does not add
		// a second component.
		_instance = this;
		Instance.Init ();
	}

	void Init () {
		_state = ShowingState.ShowingMainMenu;
	}

	void Start () {
		// Needs a UIRoot on this same object; its manual height is set to the current screen
		// height in pixels.
		UIRoot ui = transform.GetComponent<UIRoot>();
		ui.manualHeight = Screen.height;
		Debug.Log("Setting Screen Height of UI to: " + ui.manualHeight);
	}

#region user actions
	// main menu
	public void PressStoreButtonInMainMenu () {
		ShowBackDropL1();
		ShowItemStore ();
		// Marks the store as opened from the main menu, so its back button returns there and not
		// to the score panel.
		_state = ShowingState.ShowingMainMenu;
		HideSettingsButton();
	}
	public void PressAwardsButtonInMainMenu () {
		ShowBackDropL1();
		ShowAwardsPanel();
		HideSettingsButton();
	}
	public void PressTPSButtonInMainMenu () {
		// Stats are refreshed before the panel animates in, so it shows current values.
		StatsManager.Instance.UpdateUI ();
		ShowBackDropL1();
		SoundManager.Instance.PlayUIPanelSwooshIn ();
		PlayAnimation(statsPanelAnim, "Panel-Show", false, false);
		HideSettingsButton();
	}
	public void PressLoreButtonInMainMenu () {
		ShowBackDropL1();
		SoundManager.Instance.PlayUIPanelSwooshIn ();
		PlayAnimation(lorePanelAnim, "Panel-Show", false, false);
		LoreManager.Instance.ShowButtons();
		HideSettingsButton();
	}
	public void PressInfoButtonInMainMenu () {
		ShowBackDropL1();
		SoundManager.Instance.PlayUIPanelSwooshIn ();
		PlayAnimation(infoPanelAnim, "Panel-Show", false, false);
		HideSettingsButton();
	}
	// pause panel
	public void PressPauseButton () {
		ShowBackDropL1();
		SoundManager.Instance.PlayUIPanelSwooshIn ();
		PlayAnimation(pausePanelAnim, "Panel-Show", false, false);
		GameManager.Instance.PauseGame ();
	}
	// more bucks, bucks store, and sign panel
	public void PressMoreBucksButton () {
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		// Lowers the item store, which is disabled when the clip ends, then opens the bucks store
		// once that clip's length in seconds has passed.
		PlayAnimation(itemsStorePanelAnim, "Panel-Lower", false, true);
		Invoke ("ShowBucksStore", itemsStorePanelAnim["Panel-Lower"].length);
	}
	public void PressYesButtonOnMoreBucksPanel () {
		HideBackDropL2();
		SoundManager.Instance.PlayUIPanelPopOut ();
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		// Closes the more-bucks pop-up by reversing its clip, then runs the same
		// lower-then-open-bucks-store sequence as PressMoreBucksButton.
		PlayAnimation(moreBucksSignPanelAnim, "Panel-PopUp", true, true);
		PlayAnimation(itemsStorePanelAnim, "Panel-Lower", false, true);
		Invoke ("ShowBucksStore", itemsStorePanelAnim["Panel-Lower"].length);
	}
	public void PressNoButtonOnMoreBucksPanel () {
		HideBackDropL2();
		SoundManager.Instance.PlayUIPanelPopOut ();
		PlayAnimation(moreBucksSignPanelAnim, "Panel-PopUp", true, true);
	}
	public void PressBucksStoreBackButton () {
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		PlayAnimation(buckStorePanelAnim, "Panel-Show", true, true);
		// Once the bucks store's hide clip has finished, RaiseItemStore reverses the item store's
		// Panel-Lower clip to bring it back up.
		Invoke ("RaiseItemStore", buckStorePanelAnim["Panel-Show"].length);
		UserTracking.Instance.LogUserEndBrowsingBuckStore();
	}
	// STORE PANEL
	public void PressStoreBackButton () {
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		PlayAnimation(itemsStorePanelAnim, "Panel-Show", true, true);
		// Only a store opened from the score panel waits for its hide clip and then raises the
		// score panel; otherwise the main menu returns at once.
		if (_state == ShowingState.ShowingScorePanel) {
			Invoke ("RaiseScorePanel", itemsStorePanelAnim["Panel-Show"].length);
		}
		else {
			ShowMainMenu ();
		}
		UserTracking.Instance.LogUserEndBrowsingStore ();
	}
	// score panel
	public void PressPlayAgainButton () {
		HideBackDropL1();
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		PlayAnimation(scorePanelAnim, "Panel-Show", true, true);
		GameManager.Instance.BeginGameAfterPlayButtonPress ();
	}
	public void PressStoreButtonInScorePanel () {
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		// The score panel is lowered, not hidden, so RaiseScorePanel can later reverse the same
		// clip; the state set below sends the store's back button here.
		PlayAnimation(scorePanelAnim, "Panel-Lower", false, true);
		Invoke ("ShowItemStore", scorePanelAnim["Panel-Lower"].length);
		_state = ShowingState.ShowingScorePanel;
	}
	public void PressCloseScorePanel () {
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		PlayAnimation(scorePanelAnim, "Panel-Show", true, true);
		ShowMainMenu ();
	}
	// unlocked panel
	public void ShowUnlockedPanel () {
		ShowBackDropL2();
		SoundManager.Instance.PlayUIPanelPopIn();
		PlayAnimation(unlockedPanelAnim, "Panel-PopUp", false, false);
		// Shows the icon chosen earlier by UnlockedMessageManager.SelectAmmo; if nothing was
		// chosen, every icon stays hidden.
		UnlockedMessageManager.Instance.ShowSelectedAmmo();
	}
	public void PressBackButtonOnUnlockedPanel () {
		HideBackDropL2();
		SoundManager.Instance.PlayUIPanelPopOut ();
		PlayAnimation(unlockedPanelAnim, "Panel-PopUp", true, true);
	}
	// REUSABLE ALERT PANEL
	public void ShowAlertPanel () {
		ShowBackDropL2();
		SoundManager.Instance.PlayUIPanelPopIn();
		PlayAnimation(alertPanelAnim, "Panel-PopUp", false, false);
	}
	public void PressBackButtonOnAlertPanel () {
		HideBackDropL2();
		SoundManager.Instance.PlayUIPanelPopOut ();
		PlayAnimation(alertPanelAnim, "Panel-PopUp", true, true);
	}
	// ACTIVITY PANEL
	public void ShowActivityPanel () {
		// Unlike the other pop-ups, the activity panel uses no backdrop and no sound.
		PlayAnimation(activityPanelAnim, "Panel-PopUp", false, false);
	}
	public void HideActivityPanel () {
		PlayAnimation(activityPanelAnim, "Panel-PopUp", true, true);
	}
	// SETTINGS PANEL
	public void ShowSettingsPanel () {
		// Does nothing unless the main menu reports itself active. The buttons disabled here are
		// enabled again by ShowMainMenu, which HideSettingsPanel calls.
		if(MainMenuManager.Instance.Active) {
			MainMenuManager.Instance.ActivateButtons(false); // disable the buttons once
			ShowBackDropL1();
			HideSettingsButton();
			SoundManager.Instance.PlayUIPanelPopIn();
			PlayAnimation(settingsPanelAnim, "Panel-PopUp", false, false);
			SettingsPanelManager.Instance.UpdateUI ();
		}
	}
	public void HideSettingsPanel () {						// this is the same as the regular main menu normal "hide"
		SoundManager.Instance.PlayUIPanelPopOut();
		PlayAnimation (settingsPanelAnim, "Panel-PopUp", true, true);
		ShowMainMenu ();
	}
	// credits & warning
	public void PressCloseCreditsPanel () {
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		PlayAnimation(creditsPabelAnim, "Panel-Show", true, true);
		ShowMainMenu ();
	}
	public void PressWarningBackButton () {
		HideBackDropL2();
		SoundManager.Instance.PlayUIPanelPopOut ();
		PlayAnimation(warningPanelAnim, "Panel-PopUp", true, true);
	}
	public void PressWarningNukeButton () {
		CameraManager.Instance.PlayExplosion ();
		// Spawns a copy of the nuke object under the warning panel, wipes the game data through
		// GameManager, then closes the warning pop-up after half a second.
		Transform n = Instantiate(nuke) as Transform;
		// The parent is set before localPosition, so the copy's position is taken relative to the
		// warning panel.
		n.parent = warningPanelAnim.transform;
		n.localPosition = nuke.localPosition;
		n.rotation = Quaternion.identity;
		GameManager.Instance.ResetAllGameData ();
		Invoke ("PressWarningBackButton", 0.5f);
	}
	// stats
	public void PressCloseStatsPanel () {
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		PlayAnimation(statsPanelAnim, "Panel-Show", true, true);
		ShowMainMenu ();
	}
	// lore
	public void PressCloseLorePanel () {
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		PlayAnimation(lorePanelAnim, "Panel-Show", true, true);
		ShowMainMenu ();
	}
	// awards
	public void PressCloseAwardPanel () {
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		PlayAnimation(awardsPanelAnim, "Panel-Show", true, true);
		ShowMainMenu ();
		UserTracking.Instance.LogUserEndBrowsingAwards();
	}
	// highscore stuff
	public void PressGameCenterButton () {
		RankingAndAchievementsManager.Instance.ShowAchievementUI ();
	}
	public void PressGameCenterButtonOnScorePanel () {
		RankingAndAchievementsManager.Instance.ShowLeaderboardUI();
	}
	// not the best piece of code...
	public void PressStartOver () {
		HideBackDropL1();
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		PlayAnimation(pausePanelAnim, "Panel-Show", true, true);
		GameManager.Instance.StartOver ();
	}
	public void PressBackToWork () {
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		PlayAnimation(pausePanelAnim, "Panel-Show", true, true);
		// Unlike PressStartOver and PressResumeButton, this does not hide backdrop level 1 itself,
		// because ShowMainMenu does it.
		GameManager.Instance.SitDown ();
		ShowMainMenu ();
	}
	public void PressResumeButton () {
		HideBackDropL1();
		SoundManager.Instance.PlayUIPanelSwooshOut ();
		PlayAnimation(pausePanelAnim, "Panel-Show", true, true);
		GameManager.Instance.ResumeGame ();
	}
	public void PressResetButton () {
		ShowBackDropL2();
		SoundManager.Instance.PlayUIPanelPopIn();
		PlayAnimation(warningPanelAnim, "Panel-PopUp", false, false);
	}

	// reduced
	public void ShowScorePanel (bool newFactoid) {
		ShowBackDropL1();
		SoundManager.Instance.PlayUIPanelSwooshIn ();
		PlayAnimation(scorePanelAnim, "Panel-Show", false, false);
		UpdateScorePanel(newFactoid);
		_state = ShowingState.ShowingScorePanel;
	}

	/// <summary>
	/// Shared return path for the panel closes that go back to the menu. It removes backdrop level
	/// 1, resets _state, enables the menu buttons again and pops the settings button back in.
	/// </summary>
	public void ShowMainMenu () {
		HideBackDropL1();
		_state = ShowingState.ShowingMainMenu;
		MainMenuManager.Instance.ActivateButtons (true);		// enable buttons when going back to normal menu
		PlayAnimation(settingsButtonAnim, "Panel-PopUp", false, false);
		ShowSettingsButton();
	}

	public void ShowMoreBucksSign () {
		ShowBackDropL2();
		SoundManager.Instance.PlayUIPanelPopIn();
		PlayAnimation(moreBucksSignPanelAnim, "Panel-PopUp", false, false);
	}
	
	public void ShowBackDropL1 () {
		CameraManager.Instance.ShowDarkBackdropLevel1();
	}

	public void ShowBackDropL2 () {
		CameraManager.Instance.ShowDarkBackdropLevel2 ();
	}
	
	public void HideBackDropL1 () {
		CameraManager.Instance.HideDarkBackdropL1 ();
	}
	
	public void HideBackDropL2 () {
		CameraManager.Instance.HideDarkBackdropL2 ();
	}

	/// <summary>
	/// Refreshes the score panel: the store badge, the three best-result ribbons from StatsManager,
	/// the leaderboard button, the social panel and the factoid.
	/// </summary>
	void UpdateScorePanel (bool newFactoid) {
		UpdateStoreBadge ();
		
		// check if internet works on this phone
		bool internetReachable = Application.internetReachability != NetworkReachability.NotReachable;

		// turn on the appropriate ribbons
		NGUITools.SetActive (bestScoreRibbon.gameObject, StatsManager.Instance.HadBestScore ());
		NGUITools.SetActive (bestBucksRibbon.gameObject, StatsManager.Instance.HadBestBucks ());
		NGUITools.SetActive (bestTimeRibbon.gameObject, StatsManager.Instance.HadBestTime ());

		// turn on gamecenter, based on their authentication status
		NGUITools.SetActive (scoreGameCenterButton.gameObject, RankingAndAchievementsManager.Instance.IsUserAuthenticated() && internetReachable);

		// update the social stuff
		SocialManager.Instance.UpdateSocialPanel();

		// update the food fact
		ScoreManager.Instance.UpdateScorePanel (newFactoid);
	}
	
	/// <summary>
	/// Shows a badge with the number of store items in budget. For example, 3 shows the badge
	/// reading "3". At 0 or below, both the badge and the label are hidden, though the label text
	/// is still set.
	/// </summary>
	public void UpdateStoreBadge () {
		int itemsInBudget = StoreManager.Instance.ItemsInBudget();
		if(itemsInBudget>0) {
			storeInBudgetLabel.text = itemsInBudget.ToString();
			NGUITools.SetActive (storeBadge.gameObject, true);
			NGUITools.SetActive (storeInBudgetLabel.gameObject, true);
		}
		else {
			storeInBudgetLabel.text = itemsInBudget.ToString();
			NGUITools.SetActive (storeBadge.gameObject, false);
			NGUITools.SetActive (storeInBudgetLabel.gameObject, false);
		}
	}
	
	void ShowItemStore () {
		// This method runs both directly and through Invoke, so any call still pending is
		// cancelled to keep the store from opening twice.
		CancelInvoke("ShowItemStore");
		SoundManager.Instance.PlayUIPanelSwooshIn ();
		PlayAnimation(itemsStorePanelAnim, "Panel-Show", false, false);
		StoreManager.Instance.UpdateItemStoreUI ();
		StoreManager.Instance.ShowSwipeHint ();
		UserTracking.Instance.LogUserBeginBrowsingStore();
	}
	
	void RaiseItemStore () {
		CancelInvoke("RaiseItemStore");
		SoundManager.Instance.PlayUIPanelSwooshIn ();
		// Plays Panel-Lower in reverse without disabling the store, which brings the lowered store
		// back up, and starts the timed store-browsing event again.
		PlayAnimation(itemsStorePanelAnim, "Panel-Lower", true, false);
		StoreManager.Instance.UpdateItemStoreUI ();
		StoreManager.Instance.ShowSwipeHint ();
		UserTracking.Instance.LogUserBeginBrowsingStore();
	}
	
	void ShowBucksStore () {
		CancelInvoke("ShowBucksStore");
		SoundManager.Instance.PlayUIPanelSwooshIn ();
		PlayAnimation(buckStorePanelAnim, "Panel-Show", false, false);
		StoreManager.Instance.UpdateBuckStoreUI ();
		UserTracking.Instance.LogUserBeginBrowsingBuckStore();
	}
	
	void RaiseScorePanel () {
		CancelInvoke("RaiseScorePanel");
		SoundManager.Instance.PlayUIPanelSwooshIn ();
		PlayAnimation(scorePanelAnim, "Panel-Lower", true, false);
		// Refreshes the panel with no new factoid, since it is only returning from the store.
		UpdateScorePanel (false);
		_state = ShowingState.ShowingScorePanel;
	}

	void ShowSettingsButton () {
		PlayAnimation (settingsButtonAnim, "Panel-PopUp", false, false);
	}

	public void HideSettingsButton () {
		// Plays the button's pop-up clip backwards and disables the button when the reverse ends.
		PlayAnimation (settingsButtonAnim, "Panel-PopUp", true, true);
	}

	void ShowAwardsPanel () {
		SoundManager.Instance.PlayUIPanelSwooshIn ();
		PlayAnimation(awardsPanelAnim, "Panel-Show", false, false);
		// The awards panel's Game Center button depends only on authentication, not on network
		// reachability as on the score panel.
		NGUITools.SetActive(gameCenterButton.gameObject, RankingAndAchievementsManager.Instance.IsUserAuthenticated());
		AwardManager.Instance.RepositionAndShowAwardsPanelAwards ();
		UserTracking.Instance.LogUserBeginBrowsingAwards();
	}
	
	/// <summary>
	/// The object is always enabled before the clip plays. backwards picks reverse direction, and
	/// disableWhenDone disables the object once the clip ends in that direction. For example,
	/// (statsPanelAnim, "Panel-Show", true, true) hides the stats panel by playing its show clip in
	/// reverse and then disabling it.
	/// </summary>
	void PlayAnimation (Animation anim, string clip, bool backwards, bool disableWhenDone) {
		ActiveAnimation.Play (
			anim,													// animation
			clip,													// name of clip
			backwards ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward,    			// direction
			AnimationOrTween.EnableCondition.EnableThenPlay,	// enableCondition
			disableWhenDone ? (backwards ? AnimationOrTween.DisableCondition.DisableAfterReverse : AnimationOrTween.DisableCondition.DisableAfterForward) :
			AnimationOrTween.DisableCondition.DoNotDisable
			);		// disableCondition
	}

#endregion
	
	/// <summary>
	/// The two places the item store can return to when it is closed.
	/// </summary>
	enum ShowingState{
		ShowingScorePanel,
		ShowingMainMenu
		};
}
