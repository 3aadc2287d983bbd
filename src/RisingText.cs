/*
 * Floats a UILabel upward while keeping it turned toward the main camera, fades it out and
 * despawns it to the "Splash" pool, then resets for its next use. Show sets the text, the colours
 * and the start time that the fade is measured from.
 */
using UnityEngine;

public class RisingText : MonoBehaviour 
{
	public float duration = 1f;
	public float speed = 0.5f;
	public float beginFade = 0.8f;
	public Color color = Color.white;
	public Color outlineColor = Color.white;
	private float _alpha;
	private float _fadePerSecond;
	private Vector3 _riseVelocity;
	private Transform _cam;
	private Transform _transform;
	private float _startTime;
	private UILabel _label;
	
	void Start() {
		Reset();
	}

	public void Show(string text) {
		Show(text, color, outlineColor);
	}
	
	public void Show(string text, Color clr, Color outlineClr) {
		if (!_label) {
			_label = GetComponentInChildren<UILabel>();
		}

		_label.text = text;
		_label.color = clr;
		_label.effectColor = outlineClr;
		_startTime = Time.time;
	}

	private void Reset() {
		_alpha = 1f;
		// With the defaults (duration 1, beginFade 0.8), alpha drops 1.8 per second. It reaches
		// zero about 0.56 seconds after fading starts, or 1.36 seconds after Show.
		_fadePerSecond = 1f / duration * (beginFade + duration);
		_riseVelocity = new Vector3(0f, speed, 0f);
		if (!_cam) {
			_cam = Camera.main.transform;
		}

		if (!_transform) {
			_transform = transform;
		}
	}

	void Update() {
		_transform.Translate(_riseVelocity * Time.deltaTime);
		if (Time.time - _startTime >= beginFade) {
			_alpha -= Time.deltaTime * _fadePerSecond;
		}
		
		if (_label) {
			_label.alpha = _alpha;
		}

		if (_alpha <= 0f) {
			PoolManager.Pools["Splash"].Despawn(_transform);
			Reset();
		}
		_transform.LookAt(_cam);
		_transform.Rotate(0f, 180f, 0f, Space.World);
	}
}
