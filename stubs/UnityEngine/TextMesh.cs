// Stand-in for the Unity engine: UnityEngine.TextMesh, text shown in the world.
namespace UnityEngine
{
	public enum TextAlignment
	{
		Left, Center, Right,
	}

	public class TextMesh : Component
	{
		public string text = "";
		/// <summary>Which point of the text sits on the object's position.</summary>
		public TextAnchor anchor = TextAnchor.UpperLeft;
		/// <summary>How the lines line up with each other.</summary>
		public TextAlignment alignment = TextAlignment.Left;
		public Color color = Color.white;
		public int fontSize;
		public float lineSpacing = 1f;
	}
}
