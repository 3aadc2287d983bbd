// The start: builds one scene (game, monster-viewer, tankie-viewer, explosions), then reads commands
// from standard input, one a line, until "quit" or the end of input.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "game";
		if (!Scenes.Names.Contains(scene)) {
			Console.WriteLine("unknown scene " + scene + "; scenes: " + string.Join(", ", Scenes.Names));
			return 1;
		}
		// GAME_SEED makes a run repeatable (the same commands give the same monsters, ammo and rolls).
		if (int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out int seed)) UnityEngine.Random.InitState(seed);
		Scenes.Build(scene);
		Console.WriteLine("[Host]: scene " + scene + " ready. Type a command (help for the list).");
		string line;
		while (!Commands.Quitting && (line = Console.ReadLine()) != null) {
			string output = Commands.Execute(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		return 0;
	}
}
