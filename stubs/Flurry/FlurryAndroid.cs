// Stand-in for the Android analytics plug-in: not rebuilt; keeps the events logged and prints each.
using System.Collections.Generic;
using UnityEngine;

namespace P31
{
	public static class FlurryAndroid
	{
		/// <summary>The name of every event logged, in order (for tests).</summary>
		public static readonly List<string> Events = new List<string>();

		public static void onStartSession(string apiKey, bool enableLogging, bool captureUncaughtExceptions) { Debug.Log("[Flurry]: session started"); }

		public static void onEndSession() { Debug.Log("[Flurry]: session ended"); }

		public static void logEvent(string eventName, bool isTimed)
		{
			Events.Add(eventName);
			Debug.Log("[Flurry]: " + eventName + (isTimed ? " (timed)" : ""));
		}

		public static void endTimedEvent(string eventName) { Debug.Log("[Flurry]: " + eventName + " ended"); }

		public static void Reset() { Events.Clear(); }
	}
}
