// Stand-in for the cross-promotion ads library: not rebuilt; records content requests and widget shows.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Asks for the content of one placement (set in the scene).</summary>
public class PlayHavenContentRequester : MonoBehaviour
{
	public string placement;
	/// <summary>The placement of every request, in order (for tests).</summary>
	public static readonly List<string> Requests = new List<string>();

	public void Request()
	{
		Requests.Add(placement);
		Debug.Log("[PlayHaven]: content request for " + placement);
	}
}

public class PlayHavenManager
{
	public static readonly PlayHavenManager instance = new PlayHavenManager();
	/// <summary>How many times the cross-promotion widget was shown (for tests).</summary>
	public static int WidgetShows;

	public void ShowCrossPromotionWidget()
	{
		WidgetShows++;
		Debug.Log("[PlayHaven]: cross-promotion widget shown");
	}

	public static void Reset() { WidgetShows = 0; PlayHavenContentRequester.Requests.Clear(); }
}
