// Stand-in for Unity's engine (UnityEngine): Screen, Input (device orientation) and QualitySettings.
namespace UnityEngine
{
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	// A portrait phone screen, 640 x 960 pixels.
	public static class Screen
	{
		public static int width => 640;
		public static int height => 960;
	}

	// The device as the host reports it (the host tilts it with SetDeviceOrientation).
	public static class Input
	{
		public static DeviceOrientation deviceOrientation { get; private set; } = DeviceOrientation.Portrait;
		public static void SetDeviceOrientation(DeviceOrientation o) { deviceOrientation = o; }
	}

	public static class QualitySettings
	{
		public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
	}

	// Puts the device, quality, physics and GUI settings back to their start values (for EngineHost.Reset).
	internal static class EngineSettings
	{
		internal static void Reset()
		{
			Input.SetDeviceOrientation(DeviceOrientation.Portrait);
			QualitySettings.SetQualityLevel(3);
			Physics.gravity = new Vector3(0, -9.81f, 0);
			GUI.color = Color.white; GUI.Buttons.Clear();
		}
	}
}
