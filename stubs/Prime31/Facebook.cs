// Stand-in for the Facebook plug-in of an Android social library: not rebuilt; logs in at once and records graph requests.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum HTTPVerb { POST }

	public static class FacebookAndroid
	{
		internal static bool _sessionValid;

		public static void init(string appId) { }

		public static bool isSessionValid() { return _sessionValid; }

		/// <summary>No dialog: the session opens at once.</summary>
		public static void login()
		{
			_sessionValid = true;
			Debug.Log("[FacebookAndroid]: logged in");
			FacebookManager.RaiseLoginSucceeded();
		}

		/// <summary>No session, no requests, no listeners: as at the app's first start.</summary>
		public static void Reset() { _sessionValid = false; Facebook.Requests.Clear(); FacebookManager.Reset(); }
	}

	/// <summary>The plug-in's answers; only loginSucceededEvent is raised by this stand-in.</summary>
	public static class FacebookManager
	{
		public static event Action loginSucceededEvent, dialogCompletedEvent, facebookReauthorizationWithPublishPermissionsSucceededEvent;
		public static event Action<string> loginFailedEvent, dialogFailedEvent, facebookReauthorizationWithPublishPermissionsFailedEvent;
		public static event Action<bool> facebookComposerCompletedEvent;

		internal static void RaiseLoginSucceeded() { loginSucceededEvent?.Invoke(); }
		internal static void Reset()
		{
			loginSucceededEvent = dialogCompletedEvent = facebookReauthorizationWithPublishPermissionsSucceededEvent = null;
			loginFailedEvent = dialogFailedEvent = facebookReauthorizationWithPublishPermissionsFailedEvent = null;
			facebookComposerCompletedEvent = null;
		}
	}

	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();
		/// <summary>Every graph request made, in order (for tests).</summary>
		public static readonly List<(string path, HTTPVerb verb, Dictionary<string, object> parameters)> Requests = new();

		/// <summary>Records the request and answers the handler at once: an error without a session, else a new id.</summary>
		public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler)
		{
			if (!FacebookAndroid._sessionValid) {
				completionHandler?.Invoke("no session", null);
				return;
			}
			Requests.Add((path, verb, parameters));
			Debug.Log("[FacebookAndroid]: graph " + verb + " " + path);
			completionHandler?.Invoke(null, new Dictionary<string, object> { { "id", Requests.Count.ToString() } });
		}
	}
}
