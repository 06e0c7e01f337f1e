using System;
using UnityEngine;

/// <summary>
/// App-wide state: the stage size that Main measures, the pause count, the player preferences
/// and the game-flow events that Main._onFlowEvent turns into screen changes.
/// </summary>
public static class ConstantsApp
{
	/// <summary>
	/// The preferences file, beside the save slots in Application.persistentDataPath.
	/// </summary>
	private const string _PREFS_FILE = "prefs";
	private const bool _ENCRYPT = true;

	/// <summary>
	/// Downward pull, in units per second squared, on entities that jump on their own offsetY
	/// (up is negative). Must be positive, or a jump never lands.
	/// </summary>
	public const float GRAVITY = 1000f;

	/// <summary>
	/// Hides the HUD and the splash texts, for clean captures. Off in play.
	/// </summary>
	public static bool OPTION_NO_UI = false;

	/// <summary>
	/// The visible UI area and its floored centre, written by Main whenever the viewport changes.
	/// </summary>
	public static float STAGE_WIDTH;
	public static float STAGE_HEIGHT;
	public static float STAGE_CENTER_X;
	public static float STAGE_CENTER_Y;

	/// <summary>
	/// The frame VHSShaderEffect copied when a boss died or a run ended. ScreenEndGame takes it
	/// over and sets this back to null.
	/// </summary>
	public static RenderTexture screenshot;

	/// <summary>
	/// Loaded by loadPreferences; null until then.
	/// </summary>
	public static DataPrefs prefs;

	private static int _pauseCount;

	// =========================================================
	//
	// PAUSE
	//
	// =========================================================

	/// <summary>
	/// Pauses nest: a screen opened over a paused menu pauses again, and the world runs only once
	/// every pause has been undone.
	/// </summary>
	public static bool isPaused { get { return _pauseCount > 0; } }

	public static void pause()
	{
		_pauseCount++;
	}

	/// <summary>
	/// An unpause with nothing paused is ignored, so a stray one (QUIT_GAME clears any menu pause)
	/// can't make the next pause a no-op.
	/// </summary>
	public static void unpause()
	{
		if (_pauseCount > 0)
		{
			_pauseCount--;
		}
	}

	// =========================================================
	//
	// FLOW
	//
	// =========================================================

	/// <summary>
	/// Sends EVENT.FLOW on the shared dispatcher with the flow id under "id".
	/// </summary>
	public static void dispatchFlowEvent(FLOW pFlow)
	{
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.FLOW, "id", pFlow));
	}

	/// <summary>
	/// Opens the cutscene screen on pCutscene. When it ends, ScreenCutscene dispatches pNextFlow
	/// (nothing for FLOW.NONE).
	/// </summary>
	public static void gotoCutscene(CUTSCENE_ID pCutscene, FLOW pNextFlow)
	{
		SolterexCloud.instance.setInt(CLOUD.INT_CUTSCENE_ID, (int)pCutscene);
		SolterexCloud.instance.setInt(CLOUD.INT_CUTSCENE_NEXT_FLOW, (int)pNextFlow);
		dispatchFlowEvent(FLOW.CUTSCENE_OPEN);
	}

	// =========================================================
	//
	// PREFERENCES
	//
	// =========================================================

	/// <summary>
	/// Reads the preferences file into prefs (defaults when there is none), applies the saved
	/// control bindings, then calls pComplete. Loading also sets the sound volumes, through
	/// DataPrefs. Input must be enabled (Main.OnEnable does it before Start).
	/// </summary>
	public static void loadPreferences(Action pComplete)
	{
		WMUtils.loadFile<SaveDataPrefs>((SaveDataPrefs pData) =>
		{
			if (prefs != null)
			{
				prefs.dispose();
			}
			prefs = new DataPrefs(pData);
			SolterexCloud.instance.input.loadInputBindings();
			pComplete();
		}, _PREFS_FILE, _ENCRYPT);
	}

	public static void savePreferences()
	{
		WMUtils.writeFile<SaveDataPrefs>(new PropsSaveData(_PREFS_FILE, _PREFS_FILE, string.Empty, string.Empty), prefs.serlializeableData(), _ENCRYPT);
	}
}
