/*
 * Loads game resources by enum key through a manifest of resource paths, and caches prefab
 * templates and sprite sheets so each path is read from Resources only once. Async preloads add
 * requests to a batch made by startAsync. update must be polled to advance every open batch, and
 * it disposes and drops each batch once complete. The async callbacks fill the same caches that
 * getAsset and getSprite read. Text files can also be saved to and read from the persistent data
 * path.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;


public class WMAssetManager
{

	/// <summary>
	/// The same rate is returned for every animation.
	/// </summary>
	private const float _ANIM_FRAME_RATE = 12f;

	private WMManifest _manifest;
	private Dictionary<ASSET, GameObject> _cache;
	private Dictionary<SPRITE, Sprite[]> _spriteCache;
	/// <summary>
	/// Sprite sheets keyed by resource path, so several SPRITE values on one sheet share a single
	/// loaded array.
	/// </summary>
	private Dictionary<string, Sprite[]> _spriteBack;
	private List<AsyncLoadResult> _async;

	public WMAssetManager()
	{
		_manifest       = new WMManifest();
		_cache          = new Dictionary<ASSET, GameObject>();
		_spriteCache    = new Dictionary<SPRITE, Sprite[ ]>();
		_spriteBack     = new Dictionary<string, Sprite[]>();
		_async          = new List<AsyncLoadResult>();
	}

	public ASSET getFontEnum( FONT pFont )
	{
		return _manifest.fonts[pFont];
	}

	public GameObject getAsset( ASSET pAsset )
	{
		if( !_cache.ContainsKey( pAsset ) )
		{	
			_cache.Add( pAsset, Resources.Load<GameObject>( _manifest.paths[ pAsset ] ) );
		}
		// The cache holds only the template; each call returns a fresh instance.
		return GameObject.Instantiate(_cache[pAsset]) as GameObject;
	}

	public GameObject getAssetString(string pId)
	{
		// Returns null when nothing exists at the path.
		if(Resources.Load(pId) != null)
		{
			return GameObject.Instantiate(Resources.Load<GameObject>(pId)) as GameObject;
		}
		return null;
	}

	public Sprite getSprite( SPRITE pSprite )
	{
		if(pSprite == SPRITE.NONE)
		{
			return null;
		}
		SpriteIndex tSpriteIndex  = _manifest.sprite[pSprite];
		// Example: two SPRITE values on the same path with indexes 0 and 3 cause one LoadAll; both
		// cache entries point at that array and pick their own index.
		if( !_spriteCache.ContainsKey( pSprite ) )
		{
			if( !_spriteBack.ContainsKey( tSpriteIndex.path ) )
			{
				_spriteBack.Add( tSpriteIndex.path, Resources.LoadAll<Sprite>( tSpriteIndex.path ) );
			}
			_spriteCache.Add( pSprite, _spriteBack[tSpriteIndex.path] );
		}

		Sprite tRes = _spriteCache[ pSprite ][ tSpriteIndex.index ];
		tSpriteIndex = null;
		return tRes;
	}


	public string getAnimationString(ANIM pAnim)
	{
		return _manifest.anims[pAnim];
	}

	/// <summary>
	/// The frames of an animation: the sprites under the resource path of its name.
	/// </summary>
	public Sprite[] getAnimationFrames(ANIM pAnim)
	{
		return Resources.LoadAll<Sprite>(pAnim.ToString());
	}

	public float getAnimationFrameRate(ANIM pAnim)
	{
		return _ANIM_FRAME_RATE;
	}

	/// <summary>
	/// Idle, walk, run and loop animations repeat; the others play once.
	/// </summary>
	public bool getAnimationLoops(ANIM pAnim)
	{
		string tName = _manifest.anims[pAnim];
		// This is a substring test on the manifest name, so any name containing one of these words
		// loops.
		return tName.Contains("idle") || tName.Contains("walk") || tName.Contains("run") || tName.Contains("loop");
	}

	public AudioClip loadClip( SOUND pId )
	{
		if(_manifest.sound.ContainsKey(pId))
		{
			return Resources.Load<AudioClip>( _manifest.sound[pId] );
		}
		return null;
	}

	public void loadClipAsync( AsyncLoadResult result, System.Action<ResourceRequest> complete, SOUND pId )
	{
		result.addRequest( _manifest.sound[pId], complete );
	} 

	public void loadPrefabAsync( AsyncLoadResult result, ASSET pAsset )
	{
		if( _cache.ContainsKey( pAsset ) ){ return; }
		// The finished asset goes into the same cache that getAsset reads, so a later getAsset
		// call only instantiates it.
		result.addRequest( _manifest.paths[pAsset], (ResourceRequest res)=>{ _cache.Add( pAsset, res.asset as GameObject ); } );
	}

	public void loadSpriteAsync( AsyncLoadResult result, SPRITE pSprite )
	{
		string tPath = _manifest.sprite[ pSprite ].path;
		if( _spriteBack.ContainsKey( tPath ) ){ return; }
		// The finished request only signals readiness; the sheet is then read with LoadAll. The
		// guard covers getSprite or another batch having stored the path in the meantime.
		result.addRequest( tPath, (ResourceRequest res)=>{ if( !_spriteBack.ContainsKey( tPath ) ){ _spriteBack.Add( tPath, Resources.LoadAll<Sprite>( tPath ) ); } } );
	}

	public AsyncLoadResult startAsync( System.Action complete )
	{
		AsyncLoadResult tAsync = new AsyncLoadResult( complete );
		_async.Add( tAsync );
		return tAsync;
	}

	public SOUND[] soundFolder( SOUND_FOLDER pFolder )
	{
		return _manifest.soundfolders[pFolder];
	}

	public string loadResourceText(string pId)
	{
		if(Resources.Load(pId) != null)
		{
			return Resources.Load<TextAsset>(pId).text;
		}
		Debug.Log("[WMAssetManager](getText) No text file named '"+pId+"' in resources folder!");
		return string.Empty;
	}

	public string[] loadResourceTextFolder( string pPath )
	{
		// Each text is copied out and its asset unloaded, so only the strings stay in memory.
		TextAsset[] tAs = Resources.LoadAll<TextAsset>( pPath );
		string[] tAll = new string[ tAs.Length ];
		for( int i = 0; i < tAll.Length; i++ )
		{
			tAll[i] = tAs[i].text;
			Resources.UnloadAsset(tAs[i]);
		}
		tAs = null;
		return tAll;
	}

	public void saveLocalText(string pText, string pPath)
	{

		// pPath is relative with '/' separators; missing folders are created before the file is
		// written.
		_checkSavePathExists(pPath, true);

		pPath = Application.persistentDataPath+"/"+pPath;

		Debug.Log( pPath );

		// Any existing file is deleted first, so the save replaces it completely.
		if(File.Exists(pPath))
		{
			File.Delete(pPath);
		}
		StreamWriter tWriter = File.CreateText(pPath);
		tWriter.Write(pText);
		tWriter.Close();
		Debug.Log("Sucessfully Saved");
	}

	public string loadLocalText(string pPath)
	{

		pPath = Application.persistentDataPath+"/"+pPath;

		// A missing file gives an empty string.
		if(!File.Exists(pPath))
		{
			Debug.Log("[WMAssetManager](loadLocalText) No file '"+pPath+"' exists");
			return string.Empty;
		}

		StreamReader tReader = File.OpenText(pPath);
		string tRes = tReader.ReadToEnd();
		tReader.Close();
		return tRes;
	}

	private bool _checkSavePathExists(string pPath, bool pCreate)
	{
		string[] tSplit = pPath.Split(new char[]{'/'});
		string tConcat = Application.persistentDataPath;
		// Skips the last segment, which is the file name. Example: "saves/slot1/data.txt" checks
		// or creates persistentDataPath/saves, then persistentDataPath/saves/slot1.
		for(int i = 0; i < tSplit.Length-1; i++)
		{
			tConcat = tConcat+"/"+tSplit[i];
			if(!Directory.Exists(tConcat))
			{
				if(pCreate)
				{
					Directory.CreateDirectory(tConcat);
				}
				else
				{
					// With pCreate false, it stops at the first missing folder.
					return false;
				}
			}
		}
		return true;
	}

	public void update( float dt )
	{
		int tLen = _async.Count;
		// Walks backward so removing a finished batch does not skip the next one.
		while( tLen-- > 0)
		{
			_async[tLen].update( dt );
			if( _async[tLen].isComplete )
			{
				_async[tLen].dispose();
				_async.RemoveAt( tLen );
			}
		}
	}

}
