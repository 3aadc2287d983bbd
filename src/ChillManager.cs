/*
 * Manages the rage-relief item slot: it shows the best chill the store holds, lets the player use
 * it during a wave, and runs a cooldown before the next one can be used. ActivateNextChill uses
 * the item through StoreManager, records it in StatsManager and passes its relief amount to
 * RageManager. AnimateChillConsumption then drains the cooldown bar while granting rage immunity,
 * and afterwards refills it slowly. _cooldown runs from 0 to 1, where 1 means ready; Reset sets it
 * back to 1 and reads the store again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChillManager : MonoBehaviour {
	
	private static ChillManager _instance;
	/// <summary>
	/// Relief amounts passed to RageManager.TookChill for each item type.
	/// </summary>
	public float chillTabletRelief;
	public float chillPillRelief;
	public float chillShotRelief;
	public UIPanel panel;
	public UISlider bar;
	public UISprite chillSprite;
	public string tabletTexture;
	public string pillTexture;
	public string shotTexture;
	public UISprite spotSprite;
	public string spotNotReadyTexture;
	public string spotReadyTexture;
	public ParticleSystem chillParticles;
	private Chill _nextChill;
	private float _cooldown;
	private Animation _animation;
	
	public static ChillManager Instance {
		get {
			if(_instance == null) {
				Debug.Log("[WARNING]: Had to AddComponent<ChillManager>() because it did not already exist!");
				// If no instance has registered yet, the component is added to the object named
				// GameManager.
				_instance = GameObject.Find("GameManager").AddComponent<ChillManager>();
			}
			return _instance;
		}
	}
	
	void Awake() {
		
		_instance = this;
		Instance.Init();
	}
	
	void Init () {
		
		_nextChill = Chill.None; // The UI shows what the ACTIVE chill is, the store item is not actually taken until USED
		_animation = panel.GetComponentInChildren<Animation>();
		
	}
	
	public bool HasChill () {
		return _nextChill != Chill.None;
	}
	
	public void Reset () {
		
		// Stopping by name works because the coroutine is also started by name.
		StopCoroutine("AnimateChillConsumption");
		
		_nextChill = GetNextAvailableChill();
		_cooldown = 1;
		spotSprite.spriteName = spotReadyTexture;
		spotSprite.MakePixelPerfect();
		UpdateBar();
	}
	
	/// <summary>
	/// With no chill the panel is deactivated. Otherwise the sprite is set for the current chill
	/// and, if animated, the show clip plays forward from its start.
	/// </summary>
	public void Show(bool animated) {
		
		 if(_nextChill == Chill.Pill) chillSprite.spriteName = pillTexture;
		 if(_nextChill == Chill.Tablet) chillSprite.spriteName = tabletTexture;
		 if(_nextChill == Chill.Shot) chillSprite.spriteName = shotTexture;
		 if(_nextChill == Chill.None) NGUITools.SetActive(panel.gameObject, false);
		chillSprite.MakePixelPerfect();
		
		if(_nextChill != Chill.None) {
			
			NGUITools.SetActive(panel.gameObject, true);
			
			if(animated) {
				
				AnimationState anim = _animation["chill-show"];
				anim.speed = 1;
				anim.time = 0;
				
				SoundManager.Instance.PlayUIPanelSwooshOut();
				_animation.Play(anim.name);
				
			}
			
		}
	}
	
	public void Hide(bool animated) {
		
		// Animated hiding plays the same clip backward from its end, then deactivates the panel
		// after one clip length.
		if(animated) {
			
			AnimationState anim = _animation["chill-show"];
			anim.speed = -1;
			anim.time = anim.length;
			
			SoundManager.Instance.PlayUIPanelSwooshOut();
			_animation.Play(anim.name);
			
			StartCoroutine("HideAnimationIsDone", anim.length);
			
		} else {
			NGUITools.SetActive(panel.gameObject, false);
		}
		
	}
	
	public void ActivateNextChill() {
		
		// Does nothing unless a wave is running and the cooldown is full. With no chill it returns
		// before any sound or rage change.
		if(WaveManager.Instance.InProgress && _cooldown >= 1) {
			
			float amount = 0;
			switch(_nextChill) {
			case Chill.None :
				return;
			case Chill.Pill :
				SelfManager.Instance.PlayTakeChillPill();
				amount = chillPillRelief;
				StoreManager.Instance.UseChillPill();
				StatsManager.Instance.ConsumedChillPill();
				break;
			case Chill.Tablet :
				SelfManager.Instance.PlayTakeChillTablet();
				amount = chillTabletRelief;
				StoreManager.Instance.UseChillTablet();
				StatsManager.Instance.ConsumedChillTablet();
				break;
			case Chill.Shot :
				SelfManager.Instance.PlayTakeChillShot();
				amount = chillShotRelief;
				StoreManager.Instance.UseChillShot();
				StatsManager.Instance.ConsumedChillShot();
				break;
			}
			
			SoundManager.Instance.PlayUIElementPop();
			RageManager.Instance.TookChill(amount);
			
			// The next chill is read after the store item is used, so if none remain the panel
			// hides once the drain ends.
			_nextChill = GetNextAvailableChill();
			StartCoroutine("AnimateChillConsumption");
			
		}
		
	}
	
	Chill GetNextAvailableChill() {
		
		// Priority is shot, then pill, then tablet, whichever the store still has.
		if(StoreManager.Instance.HasChillShot())
			return Chill.Shot;
		
		if(StoreManager.Instance.HasChillPill())
			return Chill.Pill;
		
		if(StoreManager.Instance.HasChillTablet())
			return Chill.Tablet;
		
		return Chill.None;
		
	}
	
	IEnumerator AnimateChillConsumption() {
		
		RageManager.Instance.SetRageImmune(true);
		spotSprite.spriteName = spotNotReadyTexture;
		spotSprite.MakePixelPerfect();
		chillParticles.Play();
		
		// Uses it up very fast!
		do {
			// Drains 0.00625 every 0.03125 seconds, so a full bar takes 160 steps, about 5
			// seconds, which is how long rage immunity lasts.
			_cooldown -= 0.00625f;
			UpdateBar();
			yield return new WaitForSeconds(0.03125f);
		} while(_cooldown > 0);
		RageManager.Instance.SetRageImmune(false);
		
		if(_nextChill != Chill.None) {
			
			Show(false);
			
			// eases it slowly
			do {
				// Adds 1/60 each second, so refilling from empty takes about 60 seconds. Clamp01
				// keeps the value within 0 to 1 even if the drain went below zero.
				_cooldown = Mathf.Clamp01(_cooldown+(1/15f)/4);
				UpdateBar();
				yield return new WaitForSeconds(1);
			} while(_cooldown < 1);
			
			spotSprite.spriteName = spotReadyTexture;
			spotSprite.MakePixelPerfect();
			
		} else {
			
			Hide(true);
			
		}
		
	}
	
	void UpdateBar() {
		
		// Below full the value is scaled by 0.93, so 0.5 shows as 0.465. Only a value of exactly 1
		// fills the bar completely.
		bar.sliderValue = _cooldown == 1 ? _cooldown : _cooldown * 0.93f; // Needs to fill up THROUGH the end cap
	}
	
	IEnumerator HideAnimationIsDone(float delay) {
		
		yield return new WaitForSeconds(delay);
		NGUITools.SetActive (panel.gameObject, false);
		
	}
}
