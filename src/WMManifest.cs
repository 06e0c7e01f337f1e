using System;
using System.Collections.Generic;

/// <summary>
/// The resource names behind the asset enums, built from the enum member names: an ASSET is the
/// prefab "Prefabs/NAME", a SPRITE the sheet "Sprites/NAME" (frame 0), an ANIM its state within
/// its asset (its name less the asset's: Pickups_gold_big is "gold_big", the name that
/// AnimatedElement.animate(string) takes), a SOUND the clip "Sounds/FOLDER/NAME", and a FONT the
/// ASSET of the same name. The folder of a
/// SOUND comes from its name prefix; names that match no folder go to Unused.
/// </summary>
public class WMManifest
{
	private const string _PREFAB_PATH = "Prefabs/";
	private const string _SPRITE_PATH = "Sprites/";
	private const string _SOUND_PATH = "Sounds/";

	/// <summary>
	/// Name prefixes of each folder in _FOLDERS, tested in this order, so the laughs go before the
	/// rest of the voice lines.
	/// </summary>
	private static readonly SOUND_FOLDER[] _FOLDERS = new SOUND_FOLDER[]
	{
		SOUND_FOLDER.Music, SOUND_FOLDER.laughs, SOUND_FOLDER.voice, SOUND_FOLDER.Enemies, SOUND_FOLDER.Gameplay, SOUND_FOLDER.UI
	};
	private static readonly string[][] _PREFIXES = new string[][]
	{
		new string[] { "deathstate_music_" },
		new string[] { "deathstate_VO_randomlaughs_" },
		new string[] { "deathstate_VO_" },
		new string[] { "deathstate_sfx_enemies_", "DS_SFX_Enemy", "DS_SFX_Death" },
		new string[] { "deathstate_sfx_gameplay_", "DS_SFX_Weapon", "ds_sfx_" },
		new string[] { "deathstate_sfx_UI_" }
	};

	public Dictionary<ASSET, string> paths;
	public Dictionary<SPRITE, SpriteIndex> sprite;
	public Dictionary<ANIM, string> anims;
	public Dictionary<SOUND, string> sound;
	public Dictionary<FONT, ASSET> fonts;
	public Dictionary<SOUND_FOLDER, SOUND[]> soundfolders;

	public WMManifest()
	{
		paths = new Dictionary<ASSET, string>();
		foreach (ASSET tAsset in WMUtils.getEnumList<ASSET>())
		{
			if (tAsset != ASSET.NONE) { paths.Add(tAsset, _PREFAB_PATH + tAsset.ToString()); }
		}

		sprite = new Dictionary<SPRITE, SpriteIndex>();
		foreach (SPRITE tSprite in WMUtils.getEnumList<SPRITE>())
		{
			if (tSprite != SPRITE.NONE) { sprite.Add(tSprite, new SpriteIndex(_SPRITE_PATH + tSprite.ToString(), 0)); }
		}

		anims = new Dictionary<ANIM, string>();
		foreach (ANIM tAnim in WMUtils.getEnumList<ANIM>())
		{
			string tName = tAnim == ANIM.NONE ? string.Empty : tAnim.ToString();
			foreach (ASSET tAsset in paths.Keys)
			{
				if (tName.StartsWith(tAsset + "_", StringComparison.Ordinal)) { tName = tName.Substring(tAsset.ToString().Length + 1); break; }
			}
			anims.Add(tAnim, tName);
		}

		fonts = new Dictionary<FONT, ASSET>();
		foreach (FONT tFont in WMUtils.getEnumList<FONT>())
		{
			fonts.Add(tFont, WMUtils.stringToEnum<ASSET>(tFont.ToString()));
		}

		sound = new Dictionary<SOUND, string>();
		Dictionary<SOUND_FOLDER, List<SOUND>> tFolders = new Dictionary<SOUND_FOLDER, List<SOUND>>();
		foreach (SOUND_FOLDER tFolder in WMUtils.getEnumList<SOUND_FOLDER>())
		{
			tFolders.Add(tFolder, new List<SOUND>());
		}
		foreach (SOUND tSound in WMUtils.getEnumList<SOUND>())
		{
			if (tSound == SOUND.NONE) { continue; }
			SOUND_FOLDER tFolder = _folderOf(tSound.ToString());
			tFolders[tFolder].Add(tSound);
			sound.Add(tSound, _SOUND_PATH + tFolder.ToString() + "/" + tSound.ToString());
		}

		soundfolders = new Dictionary<SOUND_FOLDER, SOUND[]>();
		foreach (KeyValuePair<SOUND_FOLDER, List<SOUND>> tPair in tFolders)
		{
			soundfolders.Add(tPair.Key, tPair.Value.ToArray());
		}
	}

	private static SOUND_FOLDER _folderOf(string pName)
	{
		for (int i = 0; i < _FOLDERS.Length; i++)
		{
			for (int j = 0; j < _PREFIXES[i].Length; j++)
			{
				if (pName.StartsWith(_PREFIXES[i][j], StringComparison.Ordinal)) { return _FOLDERS[i]; }
			}
		}
		return SOUND_FOLDER.Unused;
	}
}
