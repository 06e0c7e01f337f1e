// Stand-in for the Unity engine: UnityEngine.RenderTexture, a texture that cameras draw into. Nothing
// is drawn here; sizes, settings and the temporary pool behave as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		private static readonly List<RenderTexture> _pool = new List<RenderTexture>();

		public int depth;
		private bool _created;
		private bool _temporary;

		public RenderTexture(int pWidth, int pHeight, int pDepth)
		{
			width = pWidth;
			height = pHeight;
			depth = pDepth;
		}

		/// <summary>The texture that drawing goes to; null is the screen.</summary>

		public bool Create()
		{
			_created = true;
			return true;
		}

		public void Release() { _created = false; }

		/// <summary>A texture of this size from the pool of released temporaries, or a new one.</summary>
		public static RenderTexture GetTemporary(int pWidth, int pHeight, int pDepth = 0)
		{
			for (int i = 0; i < _pool.Count; i++)
			{
				RenderTexture tTexture = _pool[i];
				if (tTexture.width == pWidth && tTexture.height == pHeight && tTexture.depth == pDepth)
				{
					_pool.RemoveAt(i);
					tTexture.filterMode = FilterMode.Bilinear;
					return tTexture;
				}
			}
			RenderTexture tNew = new RenderTexture(pWidth, pHeight, pDepth);
			tNew._temporary = true;
			tNew.name = "TempBuffer " + pWidth + "x" + pHeight;
			tNew.Create();
			return tNew;
		}

		/// <summary>Gives a temporary back to the pool for GetTemporary to hand out again.</summary>
		public static void ReleaseTemporary(RenderTexture pTexture)
		{
			if (pTexture == null || !pTexture._temporary || _pool.Contains(pTexture)) return;
			_pool.Add(pTexture);
		}
	}
}
