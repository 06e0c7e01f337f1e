// Stand-in for the Unity engine: UnityEngine.Renderer, what makes an object visible: on/off, its
// material and its draw order. Nothing is drawn; the values are kept.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		private Material _material;

		/// <summary>Enabled and on an active object.</summary>
		public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }

		/// <summary>The world box of what is drawn; an empty box at the object's position when there is nothing.</summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>This renderer's own material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (_material == null) _material = new Material((Shader)null);
				return _material;
			}
			set { _material = value; }
		}

		internal override Component _copy()
		{
			Renderer tCopy = (Renderer)base._copy();
			if (_material != null) tCopy._material = new Material(_material);
			return tCopy;
		}
	}
}
