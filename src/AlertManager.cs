/*
 * Singleton that writes alert and activity text into two UILabels and asks UIManager to show or
 * hide the matching panels.
 */
using UnityEngine;

public class AlertManager : MonoBehaviour {
	private static AlertManager _instance;
	public UILabel alertMessage;
	public UILabel activityMessage;

	public static AlertManager Instance {
		get {
			if( _instance == null ) {
				Debug.Log( "[WARNING]: Had to AddComponent<AlertManager>() because it did not already exist!" );
				// When no Awake has registered an instance yet, the component is added to the
				// GameObject named Alert.
				_instance = GameObject.Find( "Alert" ).AddComponent<AlertManager>();
			}
			return _instance;
		}
	}

	void Awake() {
		_instance = this;
	}

	public void ShowAlert( string _msg ) {
		alertMessage.text = _msg;
		UIManager.Instance.ShowAlertPanel();
	}

	public void ShowActivity( string _msg ) {
		// The label is updated before the panel is shown, so the panel never opens with the
		// previous message.
		ChangeActivityMessageTo( _msg );
		UIManager.Instance.ShowActivityPanel();
	}

	public void ChangeActivityMessageTo( string _msg ) {
		activityMessage.text = _msg;
	}

	public void HideActivity() {
		UIManager.Instance.HideActivityPanel();
	}
}
