// Stand-in for the Unity engine: UnityEngine.Texture, an image's size and filtering, without pixels.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
		public FilterMode filterMode = FilterMode.Bilinear;
	}
}
