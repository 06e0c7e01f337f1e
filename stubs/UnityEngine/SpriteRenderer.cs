// Stand-in for the Unity engine: UnityEngine.SpriteRenderer, shows one Sprite tinted by a colour.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>The sprite's box scaled by the object's world scale, around the object's position.</summary>
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Vector3 tScale = transform.lossyScale;
				tScale = new Vector3(System.Math.Abs(tScale.x), System.Math.Abs(tScale.y), System.Math.Abs(tScale.z));
				Bounds tSprite = sprite.bounds;
				return new Bounds(transform.position + Vector3.Scale(tSprite.center, tScale), Vector3.Scale(tSprite.size, tScale));
			}
		}
	}
}
