// Stand-in for the Unity engine: UnityEngine.Graphics. Blit copies one texture into another through
// a material on the GPU; with no GPU here it draws nothing.
namespace UnityEngine
{
	public static class Graphics
	{
		public static void Blit(Texture pSource, RenderTexture pDestination) { }
		public static void Blit(Texture pSource, RenderTexture pDestination, Material pMaterial) { }
	}
}
