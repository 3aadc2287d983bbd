/*
 * Requests the game-open PlayHaven placement at Start, but only for players whose lifetime
 * purchase count is zero, and opens the cross-promotion widget when ShowMoreGames is called.
 */
using UnityEngine;

public class CMPlayHavenManager : MonoBehaviour {
	
	private static CMPlayHavenManager _instance;
	public PlayHavenContentRequester gameOpenPlacement;
	
	public static CMPlayHavenManager Instance {
		get {
			if(_instance == null) {
				Debug.Log("[WARNING]: Had to AddComponent<CMPlayHavenManager>() because it did not already exist!");
				// If no instance has registered yet, the component is added to the object named
				// PlayHavenManager.
				_instance = GameObject.Find("PlayHavenManager").AddComponent<CMPlayHavenManager>();
			}
			return _instance;
		}
	}
	
	void Awake() {
		
		_instance = this;
	}
	
	void Start () {
		ShowGameOpenPlacement();
	}
	
	public void ShowMoreGames() {
		
		PlayHavenManager.instance.ShowCrossPromotionWidget();
		
	}
	
	public void ShowGameOpenPlacement() {
		
		if(StatsManager.Instance.LifeTimePurchases() == 0) {
			
			
			gameOpenPlacement.Request();
		}
		
	}
}
