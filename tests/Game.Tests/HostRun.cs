using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game through its host, as its own process (a fresh start, as the Unity player
/// gives), on a script, with its save folder at pDataPath; returns what it printed.
/// </summary>
public static class HostRun
{
	public static string newDataPath()
	{
		string tPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(tPath);
		return tPath;
	}

	public static string run(string pDataPath, params string[] pLines)
	{
		ProcessStartInfo tStart = new ProcessStartInfo("dotnet", "\"" + typeof(GameHost).Assembly.Location + "\"");
		tStart.RedirectStandardInput = true;
		tStart.RedirectStandardOutput = true;
		tStart.RedirectStandardError = true;
		tStart.Environment["GAME_DATA_PATH"] = pDataPath;
		using (Process tProcess = Process.Start(tStart))
		{
			System.Threading.Tasks.Task<string> tError = tProcess.StandardError.ReadToEndAsync();
			System.Threading.Tasks.Task<string> tOutput = tProcess.StandardOutput.ReadToEndAsync();
			tProcess.StandardInput.Write(string.Join("\n", pLines) + "\nquit\n");
			tProcess.StandardInput.Close();
			if (!tProcess.WaitForExit(180000))
			{
				tProcess.Kill(true);
				throw new TimeoutException("the host did not finish its script");
			}
			return tOutput.Result + tError.Result;
		}
	}

	/// <summary>
	/// Adds script lines that hold pKey for pFrames (about 2 pixels a frame), then let go.
	/// </summary>
	public static void walk(List<string> pLines, string pKey, int pFrames)
	{
		pLines.AddRange(new[] { "down " + pKey, "wait " + pFrames, "up " + pKey, "wait 2" });
	}

	/// <summary>
	/// Loads pSlot of a new save folder in this process, as the game does; returns the folder.
	/// </summary>
	public static string loadNewSlot(string pSlot)
	{
		string tPath = newDataPath();
		Application.persistentDataPath = tPath;
		ConstantsApp.prefs = new DataPrefs(null);
		ConstantsApp.prefs.defaultSlot = pSlot;
		ConstantsPlayer.instance.loadAllSavesFromDisk(() => { });
		bool tIsNew;
		ConstantsPlayer.instance.loadSlot(out tIsNew);
		return tPath;
	}

	/// <summary>
	/// Saves a run on slot 1 of a new save folder, on its last floor: the one-stamp test room (no
	/// boss, its exit open straight up from the start), with END_GAME next; pSetup changes the run
	/// first. The next start continues it. Returns the folder.
	/// </summary>
	public static string saveTestRoomRun(Action<DataGame> pSetup)
	{
		string tPath = loadNewSlot("slot1");
		ConstantsPlayer.instance.buildOrLoadGameState();
		DataGame tGame = ConstantsPlayer.instance.gameData;
		tGame.setFlag(FLAG.WORLD_GAME_SEED, 1000);
		tGame.replaceWorldPlaylist(WORLD_DEF.WORLDKM, 1);
		tGame.setFlag(FLAG.WORLD_PLAYLIST_INDEX, 0);
		pSetup(tGame);
		ConstantsPlayer.instance.saveGameData();
		ConstantsPlayer.instance.saveSlot();
		File.Delete(Path.Combine(tPath, "prefs.wmdata"));
		return tPath;
	}
}
