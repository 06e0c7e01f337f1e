// Stand-in for the Unity engine: the small UnityEngine enums that the game names.
namespace UnityEngine
{
	/// <summary>Where a text's anchor point sits on it.</summary>
	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight,
		MiddleLeft, MiddleCenter, MiddleRight,
		LowerLeft, LowerCenter, LowerRight,
	}

	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61,
	}

	public enum FilterMode
	{
		Point, Bilinear, Trilinear,
	}

	public enum AnimatorUpdateMode
	{
		Normal, AnimatePhysics, UnscaledTime,
	}
}
