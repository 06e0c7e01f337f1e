// Stand-in for the Unity engine: UnityEngine.Application, facts about the running program.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		private static string _persistentDataPath;

		/// <summary>
		/// The folder for saves and preferences, made if missing: set here, else the GAME_DATA_PATH
		/// environment variable, else "save" under the current directory.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				if (_persistentDataPath == null)
				{
					string tPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
					_persistentDataPath = string.IsNullOrEmpty(tPath) ? Path.Combine(Directory.GetCurrentDirectory(), "save") : tPath;
				}
				Directory.CreateDirectory(_persistentDataPath);
				return _persistentDataPath;
			}
			set
			{
				_persistentDataPath = value;
				PlayerPrefs._forget();
			}
		}

		public static int targetFrameRate = -1;

		/// <summary>Asks the program to end: OnApplicationQuit is sent and PlayerLoop.quitRequested is set for the host.</summary>
		public static void Quit()
		{
			if (PlayerLoop.quitRequested) return;
			PlayerLoop.quitRequested = true;
			PlayerLoop.Quit();
		}
	}
}
