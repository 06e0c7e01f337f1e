using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using InControl;

/// <summary>
/// Plays the Unity player's part for the game: builds the scene objects that Main and the image
/// effects look up by name, adds Main, and runs the player loop at 60 frames a second of game
/// time, driven by a script of wait, down, up, tap, mouse, click, dump and quit lines.
/// </summary>
public class GameHost
{
	public const float FRAME_TIME = 1f / 60f;

	/// <summary>The preferences in which the Unity player keeps the window's size and mode.</summary>
	private const string _WIDTH_PREF = "Screenmanager Resolution Width";
	private const string _HEIGHT_PREF = "Screenmanager Resolution Height";
	private const string _FULLSCREEN_PREF = "Screenmanager Is Fullscreen mode";

	private TextWriter _out;

	public GameHost(TextWriter pOut)
	{
		_out = pOut;
	}

	//==========================================================================================
	//
	// SCENE
	//
	//==========================================================================================

	/// <summary>
	/// The scene the game expects: "Root Content" with its three cameras (the world camera
	/// carrying MaskTintEffect, whose two mask cameras sit beside them, and the UI camera carrying
	/// VHSShaderEffect) and Main, "UI Content", "FinalCamera" with FinalCameraRender, and
	/// InControl's manager.
	/// </summary>
	public void buildScene()
	{
		// As the Unity player does, the window opens in the size and mode kept in the preferences.
		Screen.SetResolution(PlayerPrefs.GetInt(_WIDTH_PREF, Screen.width), PlayerPrefs.GetInt(_HEIGHT_PREF, Screen.height), PlayerPrefs.GetInt(_FULLSCREEN_PREF, 1) == 1);
		PlayerPrefs.SetInt(_FULLSCREEN_PREF, Screen.fullScreen ? 1 : 0);

		GameObject tRoot = new GameObject("Root Content");
		_addCamera("BgCamera", tRoot, 0);
		GameObject tWorldCamera = _addCamera("MainCamera", tRoot, 1);
		// The UI camera draws last into the game image; its VHS effect passes on the whole frame.
		_addCamera("UI Camera", tRoot, 2).AddComponent<VHSShaderEffect>().vhsShader = Shader.Find("Hidden/VHS");

		MaskTintEffect tMask = tWorldCamera.AddComponent<MaskTintEffect>();
		tMask.tintShader = Shader.Find("Hidden/MaskTint");
		tMask.maskShader = Shader.Find("Hidden/Mask");
		tMask.maskWorldCamera = _addCamera("MaskWorldCamera", tRoot, -2).GetComponent<Camera>();
		tMask.maskStaticCamera = _addCamera("MaskStaticCamera", tRoot, -1).GetComponent<Camera>();

		new GameObject("UI Content");

		GameObject tFinal = new GameObject("FinalCamera");
		tFinal.AddComponent<Camera>().depth = 3;
		tFinal.AddComponent<FinalCameraRender>().shader = Shader.Find("Hidden/FinalCamera");

		new GameObject("InControl").AddComponent<InControlManager>();

		tRoot.AddComponent<Main>();
	}

	private GameObject _addCamera(string pName, GameObject pParent, int pDepth)
	{
		GameObject tHolder = new GameObject(pName);
		tHolder.transform.SetParent(pParent.transform, false);
		Camera tCamera = tHolder.AddComponent<Camera>();
		tCamera.orthographic = true;
		tCamera.depth = pDepth;
		return tHolder;
	}

	//==========================================================================================
	//
	// SCRIPT
	//
	//==========================================================================================

	/// <summary>
	/// Runs every line of the script, then stops.
	/// </summary>
	public void run(TextReader pScript)
	{
		string tLine;
		while ((tLine = pScript.ReadLine()) != null)
		{
			if (!runLine(tLine))
			{
				break;
			}
		}
		// The size the game chose is kept for the next start; the mode is the game's to write.
		PlayerPrefs.SetInt(_WIDTH_PREF, Screen.width);
		PlayerPrefs.SetInt(_HEIGHT_PREF, Screen.height);
		PlayerLoop.Quit();
	}

	/// <summary>
	/// Runs one script line. Returns false once the script or the game asks to quit.
	/// </summary>
	public bool runLine(string pLine)
	{
		string[] tWords = pLine.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (tWords.Length == 0 || tWords[0].StartsWith("#"))
		{
			return !PlayerLoop.quitRequested;
		}

		switch (tWords[0])
		{
			case "wait": frames(int.Parse(tWords[1], CultureInfo.InvariantCulture)); break;
			case "down": Input.SetKey(_key(tWords[1]), true); break;
			case "up": Input.SetKey(_key(tWords[1]), false); break;
			case "tap":
				Input.SetKey(_key(tWords[1]), true);
				frames(1);
				Input.SetKey(_key(tWords[1]), false);
				frames(1);
				break;
			case "mouse":
				Input.SetMousePosition(new Vector3(float.Parse(tWords[1], CultureInfo.InvariantCulture), float.Parse(tWords[2], CultureInfo.InvariantCulture), 0));
				break;
			case "click":
				Input.SetMouseButton(0, true);
				frames(1);
				Input.SetMouseButton(0, false);
				frames(1);
				break;
			case "dump": dump(); break;
			case "quit": return false;
			default: throw new ArgumentException("unknown script command: " + pLine);
		}
		return !PlayerLoop.quitRequested;
	}

	/// <summary>
	/// Plays pCount frames of 1/60 s.
	/// </summary>
	public void frames(int pCount)
	{
		for (int i = 0; i < pCount && !PlayerLoop.quitRequested; i++)
		{
			PlayerLoop.Frame(FRAME_TIME);
		}
	}

	private static KeyCode _key(string pName)
	{
		return (KeyCode)Enum.Parse(typeof(KeyCode), pName, true);
	}

	//==========================================================================================
	//
	// DUMP
	//
	//==========================================================================================

	/// <summary>
	/// Prints the active object tree under each root: name, local position, and the sprite or the
	/// text on it; a camera shows its view size and the size of the texture it draws into.
	/// </summary>
	public void dump()
	{
		_out.WriteLine(dumpText());
		_out.Flush();
	}

	public string dumpText()
	{
		StringBuilder tText = new StringBuilder();
		tText.Append("== frame ").Append(Time.frameCount).Append('\n');
		foreach (GameObject tRoot in PlayerLoop.roots)
		{
			_dump(tRoot.transform, 0, tText);
		}
		return tText.ToString();
	}

	private void _dump(Transform pNode, int pDepth, StringBuilder pText)
	{
		if (!pNode.gameObject.activeSelf)
		{
			return;
		}
		Vector3 tPos = pNode.localPosition;
		pText.Append(' ', pDepth * 2).Append(pNode.gameObject.name)
			.Append(string.Format(CultureInfo.InvariantCulture, " ({0:0.#}, {1:0.#})", tPos.x, tPos.y));

		SpriteRenderer tSprite = pNode.gameObject.GetComponent<SpriteRenderer>();
		if (tSprite != null && tSprite.sprite != null)
		{
			pText.Append(" sprite=").Append(tSprite.sprite.name);
		}
		TextMesh tTextMesh = pNode.gameObject.GetComponent<TextMesh>();
		if (tTextMesh != null && !string.IsNullOrEmpty(tTextMesh.text))
		{
			pText.Append(" text=\"").Append(tTextMesh.text.Replace("\n", "\\n")).Append('"');
		}
		Camera tCamera = pNode.gameObject.GetComponent<Camera>();
		if (tCamera != null)
		{
			pText.Append(string.Format(CultureInfo.InvariantCulture, " size={0:0.#}", tCamera.orthographicSize));
			if (tCamera.targetTexture != null)
			{
				pText.Append(" target=").Append(tCamera.targetTexture.width).Append('x').Append(tCamera.targetTexture.height);
			}
		}
		pText.Append('\n');

		for (int i = 0; i < pNode.childCount; i++)
		{
			_dump(pNode.GetChild(i), pDepth + 1, pText);
		}
	}
}
