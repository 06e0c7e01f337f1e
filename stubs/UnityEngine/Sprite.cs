// Stand-in for the Unity engine: UnityEngine.Sprite, a picture cut from a texture. Art is not
// shipped, so every sprite is a blank one pixel square that keeps its name.
namespace UnityEngine
{
	public class Sprite : Object
	{
		/// <summary>The picture's place on its texture, in pixels.</summary>
		public Rect rect = new Rect(0, 0, 1, 1);
		public float pixelsPerUnit = 1f;

		/// <summary>The picture's box in world units, centred on its pivot (its middle).</summary>
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
	}
}
