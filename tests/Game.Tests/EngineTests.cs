using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The engine stand-in: the order of the player loop's messages, and text files read through Resources.
/// </summary>
public class EngineTests
{
	//===============================================================================================
	// Player loop
	//===============================================================================================

	private class LoggingBehaviour : MonoBehaviour
	{
		public List<string> log = new List<string>();

		private void Awake() { log.Add("Awake"); }
		private void OnEnable() { log.Add("OnEnable"); }
		private void Start() { log.Add("Start"); }
		private void Update() { log.Add("Update"); }
		private void LateUpdate() { log.Add("LateUpdate"); }
		private void OnDisable() { log.Add("OnDisable"); }
	}

	/// <summary>A subclass that declares no messages: the base class's private ones still run.</summary>
	private class InheritingBehaviour : LoggingBehaviour
	{
	}

	[Fact]
	public void AwakeAndStartRunOnceBeforeTheFirstUpdateAndLateUpdateFollowsUpdate()
	{
		PlayerLoop.Reset();
		LoggingBehaviour tBehaviour = new GameObject("a").AddComponent<InheritingBehaviour>();

		Assert.Equal(new[] { "Awake", "OnEnable" }, tBehaviour.log);

		PlayerLoop.Frame(1 / 60f);
		PlayerLoop.Frame(1 / 60f);

		Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "Update", "LateUpdate" }, tBehaviour.log);
	}

	[Fact]
	public void DisabledBehavioursAndInactiveObjectsAreSkipped()
	{
		PlayerLoop.Reset();
		LoggingBehaviour tDisabled = new GameObject("disabled").AddComponent<LoggingBehaviour>();
		tDisabled.enabled = false;
		GameObject tInactive = new GameObject("inactive");
		tInactive.SetActive(false);
		LoggingBehaviour tSleeper = tInactive.AddComponent<LoggingBehaviour>();

		PlayerLoop.Frame(1 / 60f);

		Assert.Equal(new[] { "Awake", "OnEnable", "OnDisable" }, tDisabled.log);
		Assert.Empty(tSleeper.log);

		tInactive.SetActive(true);
		PlayerLoop.Frame(1 / 60f);

		Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "LateUpdate" }, tSleeper.log);
	}

	[Fact]
	public void ADestroyedObjectFinishesItsFrameThenGetsNoMoreUpdates()
	{
		PlayerLoop.Reset();
		GameObject tObject = new GameObject("doomed");
		LoggingBehaviour tBehaviour = tObject.AddComponent<LoggingBehaviour>();
		PlayerLoop.Frame(1 / 60f);

		tBehaviour.log.Clear();
		tBehaviour.log.Add("-");
		// Destroy inside a frame waits for the frame's end, as in Unity.
		PlayerLoop.Frame(0);
		UnityEngine.Object.Destroy(tObject);
		PlayerLoop.Frame(1 / 60f);

		Assert.Equal(new[] { "-", "Update", "LateUpdate", "OnDisable" }, tBehaviour.log);
		Assert.True(tObject == null);
		Assert.Null(GameObject.Find("doomed"));
	}

	//===============================================================================================
	// Resources
	//===============================================================================================

	[Fact]
	public void TextFilesLoadByPathWithoutExtensionAndAFolderLoadsAll()
	{
		string tFolder = Path.Combine(AppContext.BaseDirectory, "Resources", "EngineTestsData");
		Directory.CreateDirectory(tFolder);
		try
		{
			File.WriteAllText(Path.Combine(tFolder, "alpha.xml"), "<a/>");
			File.WriteAllText(Path.Combine(tFolder, "beta.txt"), "b");

			Assert.Equal("<a/>", Resources.Load<TextAsset>("EngineTestsData/alpha").text);
			Assert.Equal("alpha", Resources.Load("EngineTestsData/alpha").name);
			Assert.Null(Resources.Load("EngineTestsData/missing"));
			Assert.Null(Resources.Load<TextAsset>("EngineTestsData/missing"));

			TextAsset[] tAll = Resources.LoadAll<TextAsset>("EngineTestsData");
			Assert.Equal(new[] { "<a/>", "b" }, Array.ConvertAll(tAll, pAsset => pAsset.text));
		}
		finally
		{
			Directory.Delete(tFolder, true);
		}
	}

	[Fact]
	public void MissingArtAndPrefabsArePlaceholdersNamedAfterThePath()
	{
		PlayerLoop.Reset();
		GameObject tPrefab = Resources.Load<GameObject>("Prefabs/Nowhere/Player");

		Assert.Equal("Player", tPrefab.name);
		Assert.Same(tPrefab, Resources.Load<GameObject>("Prefabs/Nowhere/Player"));
		Assert.Null(GameObject.Find("Player"));
		Assert.Equal("Player(Clone)", UnityEngine.Object.Instantiate(tPrefab).name);
		Assert.Single(Resources.LoadAll<Sprite>("Sprites/Nowhere/sheet"));
	}
}
