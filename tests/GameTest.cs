// The tests' base: a fresh saved-data folder, the scene built by the host's own scene code, and
// commands run as the host runs them. The engine is static, so tests run one at a time.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(DataDir);
		EngineHost.DataPath = DataDir;
		UnityEngine.Random.InitState(1);
		// Numbers read the same on every machine ("3.0", not "3,0").
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
	}

	/// <summary>Builds a scene as the host's start does (saved data set before it is seen).</summary>
	protected void Build(string scene = "game") => Scenes.Build(scene);

	/// <summary>Runs command lines (separated by newlines or ';') and returns what they print.</summary>
	protected string Run(string script) =>
		string.Join("\n", script.Split('\n', ';').Select(l => Commands.Execute(l.Trim())).Where(o => o.Length > 0));

	protected string Show() => Commands.Execute("show");

	/// <summary>A live scene object's component, by the object's name.</summary>
	protected static T Get<T>(string name) where T : Component => Commands.Find(name).GetComponent<T>();

	/// <summary>Saves the given ints, then builds the game scene (data a player already had).</summary>
	protected void BuildWith(params (string key, int value)[] saved)
	{
		foreach (var (key, value) in saved) PlayerPrefs.SetInt(Key.Make(key), value);
		Build();
	}

	/// <summary>An int the game saved.</summary>
	protected static int Saved(string key) => PlayerPrefs.GetInt(Key.Make(key));

	/// <summary>A fresh game with the tutorial off, a round started and played for that many seconds.</summary>
	protected void Play(float seconds)
	{
		Build();
		TutorialOff();
		Run("click MainMenu PressPlayButton; wait " + seconds.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>Turns the first-play tutorial off through the settings panel, as a player would.</summary>
	protected void TutorialOff() => Run("click UI ShowSettingsPanel; click Settings ToggleTutorial; click UI HideSettingsPanel; wait 1");

	/// <summary>Pulls the slingshot back towards (x, y, -0.7) on the pull plane and lets go.</summary>
	protected string Shot(float x = 0, float y = 0) =>
		Run(FormattableString.Invariant($"press PullPlane 0 0 0; drag PullPlane {x} {y} -0.7; drag PullPlane {x} {y} -0.7; release PullPlane"));

	public virtual void Dispose()
	{
		var errors = EngineHost.Errors.ToList();
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
		Assert.Empty(errors);
	}
}
