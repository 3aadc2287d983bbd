// Stand-in for Unity's engine (UnityEngine): Debug (log lines to standard output and EngineHost.Log/Errors).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Write(message == null ? "Null" : message.ToString(), false);
		public static void LogWarning(object message) => Log(message);
		public static void LogError(object message) => Write(message == null ? "Null" : message.ToString(), true);

		static void Write(string line, bool error)
		{
			Console.WriteLine(line);
			EngineHost.Log.Add(line);
			if (error) EngineHost.Errors.Add(line);
		}
	}
}
