// Stand-in for Unity's engine (UnityEngine): immediate-mode GUI (GUI.Button answers the host's pressed button)
// and GUIText.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static Color color = Color.white;
		// Texts of the buttons drawn in the latest frame that drew any, for the host to list.
		public static readonly List<string> Buttons = new List<string>();
		static int drawnAt = -1;

		// True once, for the first button drawn with the text the host pressed (EngineHost.PressGuiButton).
		public static bool Button(Rect position, string text)
		{
			if (drawnAt != Time.frameCount) { drawnAt = Time.frameCount; Buttons.Clear(); }
			Buttons.Add(text);
			if (EngineHost.PendingGuiButton != text) return false;
			EngineHost.PendingGuiButton = null;
			return true;
		}
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text = "";
	}
}
