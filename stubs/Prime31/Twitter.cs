// Stand-in for the Twitter plug-in of an Android social library: not rebuilt; logs in at once and records posts.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class TwitterAndroid
	{
		/// <summary>Every text posted, in order (for tests).</summary>
		public static readonly List<string> Posts = new List<string>();
		static bool _loggedIn;

		public static void init(string consumerKey, string consumerSecret) { }

		public static bool isLoggedIn() { return _loggedIn; }

		/// <summary>No dialog: the player logs in at once.</summary>
		public static void showLoginDialog()
		{
			_loggedIn = true;
			Debug.Log("[TwitterAndroid]: logged in");
			TwitterAndroidManager.loginDidSucceed("player");
		}

		public static void postUpdate(string status)
		{
			if (!_loggedIn) {
				TwitterAndroidManager.requestFailed("not logged in");
				return;
			}
			Posts.Add(status);
			Debug.Log("[TwitterAndroid]: posted: " + status);
			TwitterAndroidManager.requestSucceeded(status);
		}

		/// <summary>Logged out, no posts, no listeners: as at the app's first start.</summary>
		public static void Reset() { _loggedIn = false; Posts.Clear(); TwitterAndroidManager.Reset(); }
	}

	/// <summary>The plug-in's answers, raised at once.</summary>
	public static class TwitterAndroidManager
	{
		public static event Action<string> loginDidSucceedEvent, loginDidFailEvent, requestFailedEvent;
		public static event Action<object> requestSucceededEvent;

		internal static void loginDidSucceed(string screenName) { loginDidSucceedEvent?.Invoke(screenName); }
		internal static void requestFailed(string error) { requestFailedEvent?.Invoke(error); }
		internal static void requestSucceeded(object result) { requestSucceededEvent?.Invoke(result); }
		internal static void Reset() { loginDidSucceedEvent = loginDidFailEvent = requestFailedEvent = null; requestSucceededEvent = null; }
	}
}
