/*
 * Sends analytics events to Flurry through the P31 FlurryAndroid plugin. A session starts when the
 * application gains focus and ends when it loses focus or quits. The Log methods turn game actions
 * into event names. Each begin/end browsing pair uses a timed event, so the time between the two
 * calls is measured; both calls must use the same name.
 */
using UnityEngine;
using P31;
// Flurry API
public class UserTracking : MonoBehaviour {
		
	static UserTracking _instance;
	public static UserTracking Instance{
		get{
			if(_instance == null){
				Debug.Log ("[WARNING]: Had to AddComponent<UserTracking>() because it did not already exist!");
				_instance = GameObject.Find("GameManager").AddComponent<UserTracking>();
			}
			return _instance;
		}
	}

	public string FlurryAppKey;
	public string FlurryAndroidAppKey;
	
	
	void Awake () {
		// Only sets the instance; sessions are started in OnApplicationFocus, not here.
		_instance = this;
	}

	void Start () {

	}
	// FLURRY SESSIONS
	void OnApplicationFocus(bool focus) {
		// A new session starts on each focus gain with FlurryAndroidAppKey, and ends on focus
		// loss, so time in the background falls outside any session.
		if(focus) {
			FlurryAndroid.onStartSession(FlurryAndroidAppKey,false,false);
		} else {
			FlurryAndroid.onEndSession();
		}
	}

	void OnApplicationQuit() {
		FlurryAndroid.onEndSession();
	}

#region tracking
	public void LogUserCompletedTutorial () {
		SendEvent ("Tutorial_Completed");
	}
	public void LogPurchaseAttempt () {
		SendEvent ("IAP_Attempt");
	}
	public void LogPurchaseFailed () {
		SendEvent ("IAP_Failed");
	}
	public void LogPurchaseVerificationFailed () {
		SendEvent ("IAP_Verification_Failed");
	}
	public void LogPurchaseCorpMonstersServerError (string error) {
		SendEvent ("IAP_CorpMonsterCommunicationError: " + error);
	}
	public void LogPurchase (int pack, int lifeTimePurchases) {
		// Logged as two separate events that carry the values in their names. For example, pack 2
		// with 5 lifetime purchases gives "IAP_Purchase: Pack 2" and "IAP_Lifetime_Purchases: 5".
		string opts = "IAP_Purchase: Pack " + pack;
		SendEvent (opts);
		opts = "IAP_Lifetime_Purchases: " + lifeTimePurchases;
		SendEvent (opts);
	}
	public void LogStoreAmmoUnlock (string name) {
		string opts = "Store_Purchase: Ammo " + name;
		SendEvent (opts);
	}
	public void LogStorePowerUpUpgrade (string name, int level) {
		string opts = "Store_Purchase: Power Up " + name + " Lvl " + level;
		SendEvent (opts);
	}
	public void LogStoreGetUtility (string name) {
		string opts = "Store_Purchase: Utility " + name;
		SendEvent (opts);
	}
	public void LogAwardCompleted (string name) {
		string opts = "Award_Completed: " + name;
		SendEvent (opts);
	}
	public void LogUserFacebookPost () {
		SendEvent ("Facebook_Post");
	}
	public void LogUserTwitterPost () {
		SendEvent ("Twitter_Post");
	}
	public void LogUserFacebookLike () {
		SendEvent ("Facebook_Like");
	}
	public void LogUserRateApp () {
		SendEvent ("Rate_App");
	}
	// USER MANAGEMENT
	public void LogUserGame (int amps, int bucks, int time) {
		SendEvent ("Game_Played");
	}
	public void LogUserBeginBrowsingStore () {
		SendEvent ("Browsing_Store", true);
	}
	public void LogUserEndBrowsingStore () {
		EndEvent ("Browsing_Store");
	}
	public void LogUserBeginBrowsingBuckStore () {
		SendEvent ("Browsing_IAP_Store", true);
	}
	public void LogUserEndBrowsingBuckStore () {
		EndEvent ("Browsing_IAP_Store");
	}
	public void LogUserBeginBrowsingAwards () {
		SendEvent ("Browsing_Awards", true);
	}
	public void LogUserEndBrowsingAwards () {
		EndEvent ("Browsing_Awards");
	}
	public void LogUserGameReset () {
		SendEvent ("Game_Reset");
	}
#endregion
	
#region API

	/// <summary>
	/// When timed is true, this starts a timed event that EndEvent closes by the same name; when
	/// false, it logs a single event.
	/// </summary>
	void SendEvent (string _event, bool timed = false) {
		// send to flurry
		FlurryAndroid.logEvent(_event,timed);
	}

	void EndEvent (string _event) {
		FlurryAndroid.endTimedEvent(_event);
	}
	
#endregion
};
