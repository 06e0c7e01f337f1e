// Stand-in for the Unity engine: UnityEngine.Bounds, an axis-aligned box by centre and size.
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 pCenter, Vector3 pSize)
		{
			center = pCenter;
			size = pSize;
		}

		/// <summary>Half the size.</summary>
		public Vector3 extents { get { return size * 0.5f; } }

		public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
	}
}
