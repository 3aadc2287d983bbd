/*
 * One achievement entry that tracks progress toward an integer requirement. It saves that progress
 * in PlayerPrefs under keys prefixed by its id, and shows it through a title, description, slider
 * and check sprite. Init sets it up, MetRequirement feeds in progress and saves on completion, and
 * UpdateIcon redraws the widgets.
 */
using UnityEngine;

[System.Serializable]
public class Award : MonoBehaviour {
	public string id;
	public int requirement;
	public int currentValue;
	public bool completed;

	public UILabel titleLabel;
	public UILabel descriptionLabel;
	public UISlider progress;
	public UISprite check;

	public Award Init(string awardTitle, string awardID, int req, string desc) {
		id = awardID;
		requirement = req;
		currentValue = 0;
		completed = false;

		titleLabel.text = awardTitle;
		descriptionLabel.text = desc;

		return this;
	}

	/// <summary>
	/// Returns true only on the call that completes the award, and later calls return false without
	/// changing currentValue. With requirement 5, a current of 5 or 7 clamps to 100 and completes,
	/// while 4 gives 80.
	/// </summary>
	public bool MetRequirement( int current) {
		if (completed) { return false; }

		currentValue = current;

		completed = (int)PercentComplete() == 100;

		if (completed) {
			Save();
		}

		return completed;
	}

	public float PercentComplete() {
		if (completed) { return 100; }
		else if (requirement == 0) { return currentValue == 0 ? 100 : 0; }
		else { return Mathf.Clamp(((float)currentValue / requirement) * 100, 0, 100); }
	}

	public void UpdateIcon() {
		var p = PercentComplete() / 100f;

		// A full bar on an award not yet marked completed is drawn empty.
		if (p == 1 && !completed) { 
			p = 0; 
		}

		// Partial progress is scaled to 95% of the bar, so 50% draws at 0.475 and only a complete
		// award fills it.
		progress.sliderValue = (p == 1) ? p : p * 0.95f; 
		NGUITools.SetActive(check.gameObject, completed);
	}

	public void Save() {
		PlayerPrefs.SetInt( id + ".currentValue", currentValue );	
		PlayerPrefs.SetInt( id + ".completed", ( completed ? 1 : 0 ) );		
	}

	public void RestoreFromSaved() {
		currentValue = PlayerPrefs.GetInt( id + ".currentValue", 0);
		completed = PlayerPrefs.GetInt( id + ".completed", 0) == 1;
	}

	public void ParentAndRename(Transform parent, int panelIndex) {
		// Local x and y are reset to zero while z is kept, and the object is left inactive.
		var position = transform.localPosition;
		position.x = position.y = 0;

		gameObject.name = panelIndex.ToString() + "-Award";
		transform.parent = parent;
		transform.localScale = Vector3.one;
		transform.localPosition = position;

		NGUITools.SetActive(gameObject, false);
	}
}
