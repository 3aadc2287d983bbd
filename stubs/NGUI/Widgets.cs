// Stand-in for the NGUI user-interface library: the widgets (UIWidget, UILabel, UISprite, UIFilledSprite,
// UITexture) and UISpriteAnimation. Nothing is drawn; a widget keeps what it would draw in public fields.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public Color effectColor = new Color(0f, 0f, 0f, 1f);
}

public class UITexture : UIWidget
{
}

public class UISprite : UIWidget
{
	public string spriteName = "";

	// Snaps the sprite to whole pixels: a UI object's position and scale are measured in pixels.
	public void MakePixelPerfect()
	{
		Transform t = transform;
		Vector3 p = t.localPosition, s = t.localScale;
		t.localPosition = new Vector3(Whole(p.x), Whole(p.y), p.z);
		t.localScale = new Vector3(Mathf.Max(1f, Whole(s.x)), Mathf.Max(1f, Whole(s.y)), s.z);
	}

	static float Whole(float v)
	{
		return Mathf.Floor(v + 0.5f);
	}
}

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1f;
}

// Shows the frames (sprite names) one after another on the UISprite of its object, looping.
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string[] frames = new string[0];
	public float elapsed;

	void Update()
	{
		UISprite sprite = GetComponent<UISprite>();
		if (!sprite || frames == null || frames.Length == 0 || framesPerSecond <= 0) return;
		elapsed += Time.deltaTime;
		sprite.spriteName = frames[(int)(elapsed * framesPerSecond) % frames.Length];
	}
}
