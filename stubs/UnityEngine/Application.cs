// Stand-in for Unity's engine (UnityEngine): Application (platform, data folder, reachability, URLs, screenshots, quit).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// Always Android in this stub; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string persistentDataPath => EngineHost.DataPath;
		public static int targetFrameRate { get; set; } = -1;
		// Settable by the host and tests.
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static readonly List<string> OpenedURLs = new List<string>();

		/// <summary>
		/// Only records and logs the address; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { OpenedURLs.Add(url); Debug.Log("[Application]: OpenURL " + url); }

		// Writes an empty file where the screenshot would go.
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, new byte[0]);
		}

		internal static void Reset()
		{
			OpenedURLs.Clear();
			targetFrameRate = -1; internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}
}
