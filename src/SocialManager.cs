/*
 * Shares the player's score to Twitter and Facebook on Android through the Prime31 plugins, and
 * pays RewardForPosting store bucks once per network per game. A post request stores its message
 * and starts a login when no session exists. The login-success event handlers then resume the post
 * from that stored state. Every success path goes through AddReward, whose per-game flags block a
 * second payment, and the panel methods work out the remaining reward from the same flags. Reset
 * clears the flags for the next game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class SocialManager : MonoBehaviour {
	static SocialManager _instance;
    public string AppStoreURL;
    public string GooglePlayURL;
	public string AppIconURL;
    /// <summary>
    /// The keys and app id are passed to the plugins' init calls in Start.
    /// </summary>
    public string TwitterConsumerKey;
    public string TwitterConsumerSecret;
    public string FacebookAppId;
    public string FacebookAppPageURL;
	public UILabel availableRewardLabel;
	public UISprite facebookActivityIndicator;
	public UILabel facebookRewardLabel;
	public Animation facebookReward;
	public UISprite twitterActivityIndicator;
	public UILabel twitterRewardLabel;
	public Animation twitterReward;
	/// <summary>
	/// The panel offers at most twice this amount, once per network.
	/// </summary>
	public int RewardForPosting = 150;
    public string activitySpriteName;
    public string checkmarkSpriteName;

	/// <summary>
	/// A tweet waiting for a login. TwitterLoginSucceeded sends it only while this flag is set.
	/// </summary>
	bool _sendSavedTweetOnLogin = false;
	string _savedTweet;
	
	/// <summary>
	/// This is set on every Facebook post request and is not cleared after posting; repeat posts
	/// are stopped by _facebookedThisGame instead.
	/// </summary>
	bool _sendSavedFacebookPostOnLogin = false;
    string _savedFacebookPost;

	string _savedScreenshotPath;
	/// <summary>
	/// These are set only in AddReward and cleared only in Reset.
	/// </summary>
	bool _tweetedThisGame = false;
	bool _facebookedThisGame = false;
	
	/// <summary>
	/// The reward still shown as available on the social panel.
	/// </summary>
	int _availableReward;
	
	public static SocialManager Instance {
    	get {
			if(_instance == null) {
				UnityEngine.Debug.Log("[WARNING]: Had to AddComponent<SocialManager>() because it did not already exist!");
                _instance = GameObject.Find("Social").AddComponent<SocialManager>();
            }
            return _instance;	
		}
	}
	
	void Awake () {
		_instance = this;
	}
	
	void Start () {
		AddEventsToListenTo();
        TwitterAndroid.init(TwitterConsumerKey, TwitterConsumerSecret);
        FacebookAndroid.init(FacebookAppId);
		// Reset runs after AddEventsToListenTo, so its remove-then-add still leaves one login
		// handler.
		this.Reset();
	}

    void AddEventsToListenTo () {
        TwitterAndroidManager.loginDidSucceedEvent += TwitterLoginSucceeded;
		TwitterAndroidManager.loginDidFailEvent += TwitterLoginFailed;
        TwitterAndroidManager.requestSucceededEvent += TwitterPostSucceeded;
		TwitterAndroidManager.requestFailedEvent += TwitterPostFailed;
		
		FacebookManager.loginSucceededEvent += FacebookLoginSucceeded;
		FacebookManager.loginFailedEvent += FacebookLoginFailed;
		FacebookManager.facebookComposerCompletedEvent += FacebookCompletedComposer;
        FacebookManager.dialogCompletedEvent += FacebookDialogPostSuccessful;
        FacebookManager.dialogFailedEvent += FacebookDialogPostFailed;
		FacebookManager.facebookReauthorizationWithPublishPermissionsSucceededEvent += FacebookReauthorizedForPublishingSucceeded;
		FacebookManager.facebookReauthorizationWithPublishPermissionsFailedEvent += FacebookReauthorizedForPublishingFailed;
    }
	
	public void Reset () {
		_tweetedThisGame = false;
		_facebookedThisGame = false;
		_availableReward = 0;
		// Removing before adding keeps exactly one subscription. FacebookLoginSucceeded
		// unsubscribes itself after firing, and this puts it back for the next game without
		// doubling it when it is still attached.
		FacebookManager.loginSucceededEvent -= FacebookLoginSucceeded;
		FacebookManager.loginSucceededEvent += FacebookLoginSucceeded;
	}
	
	#region Public
	
    public void UpdateSocialPanel () {
		// The amount starts at twice the reward and each button subtracts what is already paid.
		// With 150, it goes from 300 to 150 after one post and to 0 after both, which switches the
		// label to the no-reward text.
		_availableReward = RewardForPosting * 2;
		this.UpdateFacebookButton();
		this.UpdateTwitterButton();
	}

    void UpdateFacebookButton () {
		// The reward animation object is hidden each time. The indicator is hidden before a post,
		// or shown as a checkmark with its animation stopped and rewound to frame 0 after one.
		NGUITools.SetActive(facebookReward.gameObject, false);

		//Show Base
		if (!_facebookedThisGame) {
			facebookActivityIndicator.spriteName = activitySpriteName;
			NGUITools.SetActive(facebookActivityIndicator.gameObject, false);
		} else {
			_availableReward -= RewardForPosting;
			facebookActivityIndicator.spriteName = checkmarkSpriteName;
			NGUITools.SetActive(facebookActivityIndicator.gameObject, true);
			facebookActivityIndicator.animation.Stop();
			facebookActivityIndicator.animation[facebookActivityIndicator.animation.clip.name].time = 0;
		}
		
		//Update Rewards Panel
		this.UpdateAvailableRewardsPanel();
	}

	void UpdateTwitterButton () {
		NGUITools.SetActive(twitterReward.gameObject, false);

		//Show Base
		if (!_tweetedThisGame) {
			twitterActivityIndicator.spriteName = activitySpriteName;
			NGUITools.SetActive(twitterActivityIndicator.gameObject, false);
		} else {
			_availableReward -= RewardForPosting;
			twitterActivityIndicator.spriteName = checkmarkSpriteName;
			NGUITools.SetActive(twitterActivityIndicator.gameObject, true);
			twitterActivityIndicator.animation.Stop();
			twitterActivityIndicator.animation[twitterActivityIndicator.animation.clip.name].time = 0;
		}
		
		//Update Rewards Panel
		this.UpdateAvailableRewardsPanel();
	}
	
	void UpdateAvailableRewardsPanel () {
		if (_availableReward > 0) {
			availableRewardLabel.text = "+"+_availableReward+"\nBucks";
		} else {
			availableRewardLabel.text = "Cha\nChing!";
		}
	}

    /// <summary>
    /// Does nothing once a tweet has been rewarded this game. Otherwise it starts the spinner and
    /// builds a tweet holding the score and the store URL. It yields once, only so it can run as a
    /// coroutine.
    /// </summary>
    public IEnumerator PostToTwitter () {
		if (!_tweetedThisGame) {
			UnityEngine.Debug.Log("[Twitter]: Attempting to post to Twitter");
			NGUITools.SetActive(twitterActivityIndicator.gameObject, true);
			twitterActivityIndicator.animation.Play();
		
			string url = GooglePlayURL;
			int score = ScoreManager.Instance.Score;
			string tweet = "I just got "+score+" Anger Management Points on Corp. Monsters! Any challengers? "+url;
			// The pending flag is cleared first, so only a fresh login prompt in
			// PostToTwitterLegacy can set it again.
			_sendSavedTweetOnLogin = false;
			PostToTwitterLegacy(tweet);
		}

		yield return 0;
	}

    public IEnumerator PostToFacebook () {
		if (!_facebookedThisGame) {
			UnityEngine.Debug.Log("[Facebook]: Attempting to post to Facebook");
			NGUITools.SetActive(facebookActivityIndicator.gameObject, true);
            facebookActivityIndicator.animation.Play();

			string url = GooglePlayURL;
			int score = ScoreManager.Instance.Score;
			string status = "I just got "+score+" Anger Management Points on Corp. Monsters! Any challengers? "+url;

			// The status and pending flag are stored before the session check, because the post
			// may only happen later from a login or reauthorization callback.
			_sendSavedFacebookPostOnLogin = true;
			_savedFacebookPost = status;

			GetFacebookPermissions();
		}

		yield return 0;
    }
	
	
	void PostToFacebookLegacy () {
		string link = GooglePlayURL;
		// These are Graph API feed parameters; the message is the status stored by PostToFacebook.
		Dictionary<string,object> parameters = new Dictionary<string,object>
                {
                    {"link", link },
                    {"name", "Join The Mayhem For FREE!"},
                    {"picture", AppIconURL },
                    {"caption", "sent from Corp. Monsters" },
                    {"message", _savedFacebookPost}
                };

		if (_sendSavedFacebookPostOnLogin) {
			UnityEngine.Debug.Log("[Facebook]: Trying to post to user feed.");
			
			if (!_facebookedThisGame) {
				// The request is sent only while a post is pending and no Facebook reward has been
				// paid this game. The result arrives in FacebookPostCompletionHandler.
				Facebook.instance.graphRequest( "me/feed", Prime31.HTTPVerb.POST, parameters, FacebookPostCompletionHandler );
			}
		}
	}

	void GetFacebookPermissions () {
		// A valid session posts at once. Otherwise the login result comes back through
		// FacebookLoginSucceeded, which calls this method again.
		if (FacebookAndroid.isSessionValid()) {
			UnityEngine.Debug.Log("[Facebook]: User already logged in");
			PostToFacebookLegacy();
		} else {
			UnityEngine.Debug.Log("[Facebook]: Logging in user");
			FacebookAndroid.login();
		}
	}

	void PostToTwitterLegacy (string tweet) {
        UnityEngine.Debug.Log("[Twitter]: In iOS 5 or below. Or iOS 6 twitter account not set up.");

		// A logged-in user is posted for directly, once per game. Otherwise the tweet is saved for
		// TwitterLoginSucceeded to send after the login dialog.
		if (TwitterAndroid.isLoggedIn()) {
			UnityEngine.Debug.Log("[Twitter]: Tweeting the old way.");
			//Only Tweet Once per Game
			if (!_tweetedThisGame) {
				TwitterAndroid.postUpdate(tweet);
			}
		} else {
			UnityEngine.Debug.Log("[Twitter]: Logging In.");
			_savedTweet = tweet;
			_sendSavedTweetOnLogin = true;
			TwitterAndroid.showLoginDialog();
		}

	}
	
	/// <summary>
	/// Captures the screen at the end of a frame, then polls for the file under persistentDataPath
	/// for up to 200 frames. After that it stops waiting without reporting whether the file
	/// appeared.
	/// </summary>
	IEnumerator TakeScreenshot () {
		yield return new WaitForEndOfFrame();
		Application.CaptureScreenshot("Screenshot.png");
		yield return new WaitForEndOfFrame();
		
		_savedScreenshotPath = Application.persistentDataPath+"/Screenshot.png";
		int count = 0;
		while(!System.IO.File.Exists(_savedScreenshotPath)) {
			yield return new WaitForEndOfFrame();
			count++;
			if (count >= 200)
				break;
		}
	}
    #endregion
	
	
    #region Private	
    
    void TwitterLoginSucceeded (string screenName) {
        UnityEngine.Debug.Log("[Twitter]: Login Successful");
		// The login only leads to a post when a tweet was left pending by PostToTwitterLegacy.
		if (_sendSavedTweetOnLogin) {
			PostToTwitterLegacy(_savedTweet);
		}
	}

    void TwitterLoginFailed (string error) {
        UnityEngine.Debug.Log("[Twitter]: Login Failed with Error: "+error);
		NGUITools.SetActive(twitterActivityIndicator.gameObject, false);
		// Stopping by name ends a TimeOutTwitter timer only if one was started by string.
		StopCoroutine("TimeOutTwitter");
	}

	/// <summary>
	/// A successful sheet pays through AddReward, and a cancel only logs; the spinner is hidden
	/// either way.
	/// </summary>
	void TwitterCompletedTweetSheet (bool success) {
		NGUITools.SetActive(twitterActivityIndicator.gameObject, false);
		if (success) {
			UnityEngine.Debug.Log("[Twitter]: TweetSheet Post Successful");
			this.AddReward(twitterReward);
			UserTracking.Instance.LogUserTwitterPost();
		} else {
			UnityEngine.Debug.Log("[Twitter]: TweetSheet Post cancelled");
		}
		StopCoroutine("TimeOutTwitter");
	}

    void TwitterPostSucceeded (object requestObject) {
        UnityEngine.Debug.Log("[Twitter]: Post Successful");  
		NGUITools.SetActive(twitterActivityIndicator.gameObject, false);
		StopCoroutine("TimeOutTwitter");
		// AddReward ignores a second success in the same game, so duplicate events pay once.
		this.AddReward(twitterReward);
		UserTracking.Instance.LogUserTwitterPost();
	}

    void TwitterPostFailed (string error) {
        UnityEngine.Debug.Log("[Twitter]: Post Failed with Error: "+error);
		AlertManager.Instance.ShowAlert("There was a boo boo\nsharing your greatness.\nTry again later!");
		NGUITools.SetActive(twitterActivityIndicator.gameObject, false);
		StopCoroutine("TimeOutTwitter");
	}
	
	void FacebookLoginSucceeded () {
        UnityEngine.Debug.Log("[Facebook]: Login Successful");
        // With the session now valid, GetFacebookPermissions posts the stored status. The handler
        // then unsubscribes itself so later logins do not repost; Reset adds it back.
        GetFacebookPermissions();
		FacebookManager.loginSucceededEvent -= FacebookLoginSucceeded;
	}
	
	void FacebookReauthorizedForPublishingSucceeded () {
        UnityEngine.Debug.Log("[Facebook]: Reauthorization for publishing succeeded");
        // After reauthorization the post goes straight out, skipping the session check.
        PostToFacebookLegacy();
	}
	
	void FacebookReauthorizedForPublishingFailed (string error) {
		UnityEngine.Debug.Log("[Facebook]: Reauthorization for publishing failed with Error: "+error);
		NGUITools.SetActive(facebookActivityIndicator.gameObject, false);
		StopCoroutine("TimeOutFacebook");
	}

    void FacebookLoginFailed (string error) {
        UnityEngine.Debug.Log("[Facebook]: Login failed with Error: "+error);
		NGUITools.SetActive(facebookActivityIndicator.gameObject, false);
		StopCoroutine("TimeOutFacebook");
	}

	void FacebookCompletedComposer (bool successful) {
		NGUITools.SetActive(facebookActivityIndicator.gameObject, false);
		if (successful) {
			UnityEngine.Debug.Log("[Facebook]: Post successful");
			this.AddReward(facebookReward);
			UserTracking.Instance.LogUserFacebookPost();
		} else {
			UnityEngine.Debug.Log("[Facebook]: Post Cancelled");
		}
		StopCoroutine("TimeOutFacebook");
	}

	void FacebookDialogPostSuccessful () {
		UnityEngine.Debug.Log("[Facebook]: Dialog Post Successful");
		NGUITools.SetActive(facebookActivityIndicator.gameObject, false);
		StopCoroutine("TimeOutFacebook");
		this.AddReward(facebookReward);
		UserTracking.Instance.LogUserFacebookPost();
	}

    void FacebookDialogPostFailed (string error) {
        UnityEngine.Debug.Log("[Facebook]: Dialog post failed with Error: "+error);
		NGUITools.SetActive(facebookActivityIndicator.gameObject, false);
		StopCoroutine("TimeOutFacebook");
	}

    void FacebookPostCompletionHandler (string error, object result) {
		NGUITools.SetActive(facebookActivityIndicator.gameObject, false);
        // A null error means the feed post succeeded.
        if (error != null) {
            Debug.LogError(error);
			AlertManager.Instance.ShowAlert("There was a boo boo\nsharing your greatness.\nTry again later!");
        } else {
            Debug.Log("[Facebook]: Posted to Wall Successfuly");
			this.AddReward(facebookReward);
			UserTracking.Instance.LogUserFacebookPost();
		}
		StopCoroutine("TimeOutFacebook");
    }
	
	/// <summary>
	/// Used as a fallback when no callback arrives. After the delay it hides the spinner and shows
	/// the failure alert, unless a handler stopped it by name first.
	/// </summary>
	IEnumerator TimeOutFacebook (float delay) {
		yield return new WaitForSeconds(delay);
		UnityEngine.Debug.Log("[Facebook]: Timed out!");
		NGUITools.SetActive(facebookActivityIndicator.gameObject, false);
		AlertManager.Instance.ShowAlert("There was a boo boo\nsharing your greatness.\nTry again later!");
	}

	IEnumerator TimeOutTwitter (float delay) {
		yield return new WaitForSeconds(delay);
		UnityEngine.Debug.Log("[Twitter]: Timed out!");
		NGUITools.SetActive(twitterActivityIndicator.gameObject, false);
		AlertManager.Instance.ShowAlert("There was a boo boo\nsharing your greatness.\nTry again later!");
	}
	
	void AddReward (Animation reward) {
		//Check Which Reward It Is
		if (reward == facebookReward) {
			if (_facebookedThisGame) return;
			// The flag is set before the button update, so the button shows the checkmark and
			// subtracts this reward from the panel amount.
			_facebookedThisGame = true;
			facebookRewardLabel.text = "+"+RewardForPosting;
			this.UpdateFacebookButton();
		} else if (reward == twitterReward) {
			if (_tweetedThisGame) return;
			_tweetedThisGame = true;
			twitterRewardLabel.text = "+"+RewardForPosting;
			this.UpdateTwitterButton();
		}

		// Payment, store badge refresh, award check and reward animation follow only after the
		// per-game guard above has passed.
		StoreManager.Instance.AddBucks(RewardForPosting);
		UIManager.Instance.UpdateStoreBadge();
		AwardManager.Instance.CheckForSocialMonsterAward();
		PlayReward(reward);
	}

	void PlayReward (Animation anim) {
		SoundManager.Instance.PlayStorePurchase();	
		// The clip plays forward with its object enabled first and disabled once it finishes.
		ActiveAnimation.Play(anim, anim.clip.name, AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
	}
    #endregion
}
