/*
 * Shows award title banners one at a time. A title that arrives while a banner is showing waits in
 * a FIFO queue. AnimationEnded returns the state to ready, then shows the next queued title or
 * hides the object.
 */
using UnityEngine;
using System.Collections;

public class AwardBannerManager : MonoBehaviour {
	private static AwardBannerManager _instance;
	public UILabel bannerTitle;
	public Animation animations;

	private Queue _bannerQueue;
	private BannerState _bannerState;

	public static AwardBannerManager Instance {
		get {
			if( _instance == null ) {
				Debug.Log( "[WARNING]: Had to AddComponent<AwardBannerManager>() because it did not already exist!" );
				_instance = GameObject.Find( "AwardBanner" ).AddComponent<AwardBannerManager>();
			}
			return _instance;
		}
	}
	
	void Awake() {
		_instance = this;
		// Instance returns this because _instance was just set, so the queue exists before any
		// ShowBanner call.
		Instance.Init();
	}
	
	void Init() {
		_bannerQueue = new Queue();
		_bannerState = BannerState.ready;
		Enable( false );
	}
	
	public void ShowBanner( string title ) {
		if( _bannerState == BannerState.ready ) {
			Enable( true );
			SoundManager.Instance.PlayUIPanelSwooshIn();
			SoundManager.Instance.PlayAward();
			_bannerState = BannerState.showing;
			bannerTitle.text = title;
			animations.Play();
		} else {
			_bannerQueue.Enqueue( title );
		}
	}
	
	public void AnimationIsAboutToEnd() {
		SoundManager.Instance.PlayUIPanelSwooshOut();
	}
	
	public void AnimationEnded() {
		_bannerState = BannerState.ready;
		animations.Stop();
		if( _bannerQueue.Count > 0 ) {
			// The state is already ready here, so this call plays at once instead of queueing
			// again.
			ShowBanner( _bannerQueue.Dequeue() as string);
		} else {
			Enable( false );
		}
	}
	
	void Enable( bool state ) {
		NGUITools.SetActive( gameObject, state );
	}
}
