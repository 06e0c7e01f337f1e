// Stand-in for the Unity engine: UnityEngine.Resources. Files under the output's "Resources" folder
// (any extension) load as TextAsset. Art, sound and prefabs are not shipped, so a GameObject, Sprite,
// AudioClip or Font asked for by a path with no file is a blank placeholder named after it; a
// "NAME.prefab" file gives a prefab's placeholder the children and components it names.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, TextAsset> _texts = new Dictionary<string, TextAsset>();
		private static readonly Dictionary<string, Object> _placeholders = new Dictionary<string, Object>();
		private static readonly List<ResourceRequest> _requests = new List<ResourceRequest>();

		/// <summary>The folder that Resources paths are relative to.</summary>
		public static string rootPath { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		//===========================================================================================
		// Load
		//===========================================================================================

		/// <summary>The text file at pPath (any extension), or null when there is none.</summary>
		public static Object Load(string pPath) { return _loadText(pPath); }

		/// <summary>The asset at pPath as a T: the text file as a TextAsset, else a placeholder for art, sound and prefabs, else null.</summary>
		public static T Load<T>(string pPath) where T : Object
		{
			TextAsset tText = typeof(T).IsAssignableFrom(typeof(TextAsset)) ? _loadText(pPath) : null;
			if (tText != null) return (T)(Object)tText;
			return (T)_placeholder(typeof(T), pPath);
		}

		/// <summary>
		/// Every asset of type T at pPath: the text files in that folder and the folders below it (by
		/// path), or the one file at pPath. A sprite sheet with no file is one blank sprite.
		/// </summary>
		public static T[] LoadAll<T>(string pPath) where T : Object
		{
			List<T> tFound = new List<T>();
			if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
			{
				string tFolder = _resolveFolder(pPath);
				if (tFolder != null)
				{
					List<string> tFiles = new List<string>(Directory.GetFiles(tFolder, "*", SearchOption.AllDirectories));
					tFiles.Sort(StringComparer.Ordinal);
					foreach (string tFile in tFiles)
					{
						string tRelative = Path.GetRelativePath(rootPath, tFile).Replace('\\', '/');
						tRelative = tRelative.Substring(0, tRelative.Length - Path.GetExtension(tRelative).Length);
						tFound.Add((T)(Object)_loadText(tRelative));
					}
				}
				else
				{
					TextAsset tText = _loadText(pPath);
					if (tText != null) tFound.Add((T)(Object)tText);
				}
			}
			if (tFound.Count == 0)
			{
				T tPlaceholder = (T)_placeholder(typeof(T), pPath);
				if (tPlaceholder != null) tFound.Add(tPlaceholder);
			}
			return tFound.ToArray();
		}

		/// <summary>
		/// Starts loading pPath: the text file, or else a prefab placeholder (the only untyped asset
		/// the game loads this way). The request is done at the end of the next frame.
		/// </summary>
		public static ResourceRequest LoadAsync(string pPath)
		{
			string tFile = _resolveFile(pPath);
			Object tAsset = tFile != null && Path.GetExtension(tFile).ToLowerInvariant() == ".prefab" ? null : _loadText(pPath);
			if (tAsset == null) tAsset = _placeholder(typeof(GameObject), pPath);
			ResourceRequest tRequest = new ResourceRequest(tAsset);
			_requests.Add(tRequest);
			return tRequest;
		}

		/// <summary>Forgets a loaded text so the next Load reads the file again.</summary>
		public static void UnloadAsset(Object pAsset)
		{
			foreach (KeyValuePair<string, TextAsset> tPair in _texts)
			{
				if (ReferenceEquals(tPair.Value, pAsset))
				{
					_texts.Remove(tPair.Key);
					return;
				}
			}
		}

		//===========================================================================================
		// Player loop
		//===========================================================================================

		internal static void _completeRequests()
		{
			foreach (ResourceRequest tRequest in _requests) tRequest.isDone = true;
			_requests.Clear();
		}

		//===========================================================================================
		// Files
		//===========================================================================================

		private static TextAsset _loadText(string pPath)
		{
			string tKey = _key(pPath);
			TextAsset tText;
			if (_texts.TryGetValue(tKey, out tText)) return tText;

			string tFile = _resolveFile(pPath);
			if (tFile == null) return null;
			tText = new TextAsset(File.ReadAllBytes(tFile));
			tText.name = Path.GetFileNameWithoutExtension(tFile);
			_texts[tKey] = tText;
			return tText;
		}

		private static string _key(string pPath) { return (pPath ?? "").Replace('\\', '/').Trim('/').ToLowerInvariant(); }

		/// <summary>The file whose path without its extension is pPath (letter case ignored, as Unity does), or null.</summary>
		private static string _resolveFile(string pPath)
		{
			string[] tParts = _key(pPath).Split('/');
			string tFolder = _walk(tParts, tParts.Length - 1);
			if (tFolder == null || !Directory.Exists(tFolder)) return null;
			string tName = tParts[tParts.Length - 1];
			List<string> tFiles = new List<string>(Directory.GetFiles(tFolder));
			tFiles.Sort(StringComparer.Ordinal);
			foreach (string tFile in tFiles)
			{
				if (Path.GetFileNameWithoutExtension(tFile).ToLowerInvariant() == tName) return tFile;
			}
			return null;
		}

		private static string _resolveFolder(string pPath)
		{
			string[] tParts = _key(pPath).Split('/');
			return _walk(tParts, tParts.Length);
		}

		/// <summary>Follows the first pCount parts of a path down from the root, ignoring case; null if a folder is missing.</summary>
		private static string _walk(string[] pParts, int pCount)
		{
			string tFolder = rootPath;
			for (int i = 0; i < pCount; i++)
			{
				if (pParts[i] == "") continue;
				if (!Directory.Exists(tFolder)) return null;
				string tNext = null;
				foreach (string tSub in Directory.GetDirectories(tFolder))
				{
					if (Path.GetFileName(tSub).ToLowerInvariant() == pParts[i]) { tNext = tSub; break; }
				}
				if (tNext == null) return null;
				tFolder = tNext;
			}
			return Directory.Exists(tFolder) ? tFolder : null;
		}

		//===========================================================================================
		// Placeholders
		//===========================================================================================

		/// <summary>
		/// The blank stand-in for missing art, sound or a prefab, made once a path and type. A prefab is
		/// a template GameObject (outside the scene) named after the last part of the path; the others
		/// are named after the whole path. Other types have no placeholder: null.
		/// </summary>
		private static Object _placeholder(Type pType, string pPath)
		{
			string tKey = pType.Name + ":" + pPath;
			Object tAsset;
			if (_placeholders.TryGetValue(tKey, out tAsset)) return tAsset;

			string tLast = (pPath ?? "").Replace('\\', '/').TrimEnd('/');
			tLast = tLast.Substring(tLast.LastIndexOf('/') + 1);

			if (pType == typeof(GameObject)) tAsset = _prefab(tLast, pPath);
			else if (pType == typeof(Sprite)) tAsset = new Sprite();
			else if (pType == typeof(AudioClip)) tAsset = new AudioClip();
			else if (pType == typeof(Font)) tAsset = new Font();
			else return null;

			if (pType != typeof(GameObject)) tAsset.name = pPath;
			_placeholders[tKey] = tAsset;
			return tAsset;
		}

		/// <summary>
		/// A prefab template named pName. A "NAME.prefab" file at pPath lists what the code looks up
		/// in it, one a line: "child NAME" (an empty child object) or "component TYPE" (an engine
		/// component on the prefab); with no such file the prefab is blank.
		/// </summary>
		private static GameObject _prefab(string pName, string pPath)
		{
			GameObject tPrefab = GameObject._template(pName);
			string tFile = _resolveFile(pPath);
			if (tFile == null || Path.GetExtension(tFile).ToLowerInvariant() != ".prefab") return tPrefab;
			foreach (string tLine in File.ReadAllLines(tFile))
			{
				string[] tWords = tLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (tWords.Length < 2) continue;
				if (tWords[0] == "child") GameObject._template(tWords[1]).transform.SetParent(tPrefab.transform, false);
				else if (tWords[0] == "component") tPrefab.AddComponent(typeof(Resources).Assembly.GetType("UnityEngine." + tWords[1], true));
			}
			return tPrefab;
		}
	}
}
