using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This singleton class keeps track of virtual currency (Bucks) the user has EARNED in current play session (for the HUD and the ScorePane).
/// </summary>
public class BuckManager : MonoBehaviour {
	
	private static BuckManager _instance;
	private int _bucks;
	public UILabel bucksInScorePanel;
	
	/// <summary>
	/// Lazily creates the manager on the object named "GameManager" if no Awake has run yet; that
	/// lookup throws if no such object exists in the scene.
	/// </summary>
	public static BuckManager Instance {
		get {
			if(_instance == null) {
				Debug.Log("[WARNING]: Had to AddComponent<BuckManager>() because it did not already exist!");
				_instance = GameObject.Find("GameManager").AddComponent<BuckManager>();
			}
			return _instance;
		}
	}
	
	void Awake() {
		
		_instance = this;
		// Awake runs once per component, so the total is zeroed at load and any pending Invoke or
		// display update on this component is cancelled.
		Instance.Reset();
		
	}

	public int Bucks {
		
		get { return _bucks; }
		
	}
	
	// Game Play bucks (triggers HUD counter)
	public int AddBucks(Transform target, bool crit, ArrayList powerUps, float delay) {
		
		int numbucks = 0;
		Reward reward = target.GetComponent<Reward>();
		// Without a Reward component the hit earns 0, but the display update and award check still
		// run.
		if(reward) {
			numbucks = reward.GetBucks();
			if(crit && reward.takesCritical) numbucks *= GameManager.Instance.Game.criticalHitMultiplier;
			if(powerUps != null && powerUps.Contains(PowerUpType.TripleBucks)) numbucks *= 3;
			
		} else {
			
			print("[Score Manager]: Could not find Reward Component on " + target.name + ". Add the Reward component to it in the Inspector");
			
		}
		_bucks += numbucks;
		// The HUD is given the total as it stands after the delay, so a later call with a shorter
		// delay is never overwritten by an older, smaller total.
		StartCoroutine(UpdateBucksDisplay(delay));
		AwardManager.Instance.CheckForChaChing(_bucks);
		
		return numbucks;
		
	}
	
	// Test bucks (triggers HUD counter)
	public void AddBucks(int amount, bool crit, ArrayList powerUps) {
		
		int numbucks = amount;
		if(powerUps != null && powerUps.Contains(PowerUpType.TripleBucks)) numbucks *= 3;
		if(crit) numbucks *= GameManager.Instance.Game.criticalHitMultiplier;
		_bucks += numbucks;
		HUDManager.Instance.UpdateBucks(_bucks, true, true);
		AwardManager.Instance.CheckForChaChing(_bucks);
	}
	
	// bonus bucks (tested by user prior to wave start, triggers HUD counter)
	public void AddBonusBucks(int amount) {
		
		_bucks += amount;
		HUDManager.Instance.UpdateBucks(_bucks, true, true);
		AwardManager.Instance.CheckForChaChing(_bucks);
	}
	
	public void UpdateBucksInScorePanel() {
		
		bucksInScorePanel.text = _bucks.ToString();
	}
	
	public void Reset() {
		
		CancelInvoke();
		StopAllCoroutines();
		_bucks = 0;
		
	}
	
	public void BeginTripleBucksPowerUp() {
		
		// Deferred with a zero delay, so the HUD animation starts on a later frame and Reset can
		// still cancel it via CancelInvoke.
		Invoke("StartAnimatingBucks", 0f);
		
	}
	
	public void EndTripleBucksPowerUp() {
		
		StopAnimatingBucks();
		
	}
	
	void StartAnimatingBucks() {
		
		CancelInvoke("StartAnimatingBucks");
		HUDManager.Instance.StartTripleBucks();
		
	}
	
	void StopAnimatingBucks() {
		
		HUDManager.Instance.StopTripleBucks();
		
	}
	
	IEnumerator UpdateBucksDisplay(float delay) {
		
		yield return new WaitForSeconds(delay);
		HUDManager.Instance.UpdateBucks(_bucks, true, true);
		
	}
	
}
