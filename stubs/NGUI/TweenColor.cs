// Stand-in for the NGUI user-interface library: TweenColor. Fades the colour of the UIWidget on its object
// to a target over a duration (in real time when ignoreTimeScale), then sends callWhenFinished to
// eventReceiver.
using UnityEngine;

public class TweenColor : MonoBehaviour
{
	public Color from = Color.white;
	public Color to = Color.white;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public float factor;
	public float lastRealTime;

	// Starts a new fade from the widget's current colour; the callback is cleared for the caller to set.
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tc = go.GetComponent<TweenColor>();
		if (!tc) tc = go.AddComponent<TweenColor>();
		UIWidget w = go.GetComponent<UIWidget>();
		tc.from = w ? w.color : color;
		tc.to = color;
		tc.duration = duration;
		tc.factor = 0f;
		tc.eventReceiver = null;
		tc.callWhenFinished = null;
		tc.lastRealTime = Time.realtimeSinceStartup;
		tc.enabled = true;
		return tc;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float dt = ignoreTimeScale ? now - lastRealTime : Time.deltaTime;
		lastRealTime = now;
		factor = duration > 0f ? Mathf.Clamp01(factor + dt / duration) : 1f;
		UIWidget w = GetComponent<UIWidget>();
		if (w) w.color = Color.Lerp(from, to, factor);
		if (factor < 1f) return;
		enabled = false;
		if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
	}
}
