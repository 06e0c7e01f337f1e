// Stand-in for the Unity engine: UnityEngine.ResourceRequest, a Resources.LoadAsync in progress. The
// asset is read at once; the request reports done at the end of the next PlayerLoop frame.
namespace UnityEngine
{
	public class ResourceRequest
	{
		private readonly Object _asset;

		internal ResourceRequest(Object pAsset) { _asset = pAsset; }

		public bool isDone { get; internal set; }
		/// <summary>The loaded asset, or null while the request is not done.</summary>
		public Object asset { get { return isDone ? _asset : null; } }
	}
}
