// Stand-in for the NGUI user-interface library: UISlider, UIPanel, UIGrid, UIRoot, UIButtonSound, UICamera
// and NGUITools.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	// Activates or deactivates the object and all its children.
	public static void SetActive(GameObject go, bool state)
	{
		if (go) go.SetActiveRecursively(state);
	}
}

// The UI camera turns touches into messages to the touched object; the host sets the last raycast hit.
public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
}

// A bar from 0 to 1: fills the foreground's UIFilledSprite, or scales the foreground along x.
public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public Vector3 fullSize = Vector3.zero;
	public float rawValue = 1f;

	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			rawValue = Mathf.Clamp01(value);
			if (!foreground) return;
			UIFilledSprite fill = foreground.GetComponent<UIFilledSprite>();
			if (fill) { fill.fillAmount = rawValue; return; }
			if (fullSize == Vector3.zero) fullSize = foreground.localScale;
			foreground.localScale = new Vector3(fullSize.x * rawValue, fullSize.y, fullSize.z);
		}
	}
}

// Draws the widgets below it; Refresh has nothing to redo, as nothing is drawn.
public class UIPanel : MonoBehaviour
{
	public bool depthPass;

	public void Refresh() { }
}

// Lays its children out in rows of maxPerLine (0: one row), cellWidth apart, rows cellHeight downwards.
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;
	public bool sorted;
	public bool hideInactive;

	public void Reposition()
	{
		List<Transform> list = new List<Transform>(transform.children);
		if (hideInactive) list.RemoveAll(c => !c.gameObject.active);
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < list.Count; i++)
		{
			int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
			list[i].localPosition = new Vector3(cellWidth * x, -cellHeight * y, list[i].localPosition.z);
		}
	}
}

// Scales the UI so that manualHeight pixels fill the screen's height (2 units).
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	void Update()
	{
		if (manualHeight > 0) transform.localScale = Vector3.one * (2f / manualHeight);
	}
}

// Plays its clip when the button is clicked (the OnClick message), while enabled.
public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;

	void OnClick()
	{
		if (!enabled || !audioClip) return;
		AudioSource source = GetComponent<AudioSource>();
		if (!source) source = gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(audioClip, volume);
	}
}
