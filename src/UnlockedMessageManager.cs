/*
 * Remembers which ammo type was just unlocked and shows the matching sprite on the unlocked panel.
 * SelectAmmo picks one of five sprites, and ShowSelectedAmmo, called when the panel opens, hides
 * all five before enabling that one.
 */
using UnityEngine;

public class UnlockedMessageManager : MonoBehaviour {

	static UnlockedMessageManager _instance;
	public static UnlockedMessageManager Instance{
		get{
			if(_instance == null){
				Debug.Log ("[WARNING]: Had to AddComponent<UnlockedMessageManager>() because it did not already exist!");
				_instance = GameObject.Find("Unlocked").AddComponent<UnlockedMessageManager>();
			}
			return _instance;
		}
	}

	public bool unlockedAmmo;

	private UISprite _selectedAmmo;
	public UISprite photo;
	public UISprite mug;
	public UISprite stapler;
	public UISprite knifeblock;
	public UISprite trophy;

	void Awake () {
		_instance = this;
		Instance.Reset ();
	}

	public void Reset () {
		unlockedAmmo = false;
		_selectedAmmo = null;
	}

	public void SelectAmmo (ProjectileName ammo) {
		unlockedAmmo = true;
		switch (ammo) {
		case ProjectileName.HotChickPhoto:
			_selectedAmmo = photo;
			break;	
		case ProjectileName.Mug:
			_selectedAmmo = mug;
			break;
		case ProjectileName.Stapler:
			_selectedAmmo = stapler;
			break;
		case ProjectileName.knifeblock:
			_selectedAmmo = knifeblock;
			break;
		case ProjectileName.GolfTrophy:
			_selectedAmmo = trophy;
			break;
		// Any projectile outside these five cases clears both the flag and the selection, so
		// ShowSelectedAmmo then shows no icon.
		default:
			unlockedAmmo = false;
			_selectedAmmo = null;
			break;
		}	
	}

	public void ShowSelectedAmmo () {
		DisableAll ();
		// Unity's object test, which is false for a null or destroyed sprite.
		if (_selectedAmmo) { 
			NGUITools.SetActive(_selectedAmmo.gameObject, true);
		}
	}

	void DisableAll () {
		NGUITools.SetActive(photo.gameObject, false);
		NGUITools.SetActive(mug.gameObject, false);
		NGUITools.SetActive(stapler.gameObject, false);
		NGUITools.SetActive(knifeblock.gameObject, false);
		NGUITools.SetActive(trophy.gameObject, false);
	}
}
