// Stand-in for the Unity engine: UnityEngine.Debug, logging to standard output (errors to standard error).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object pMessage) { Console.Out.WriteLine(pMessage); }
		public static void LogWarning(object pMessage) { Console.Out.WriteLine("Warning: " + pMessage); }
		public static void LogError(object pMessage) { Console.Error.WriteLine("Error: " + pMessage); }
	}
}
