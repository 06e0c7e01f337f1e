// Stand-in for the Unity engine: the UnityEngine.UI namespace (Unity's UI package). The game imports
// it but uses none of its types; a namespace with no type does not reach a referencing assembly,
// so it holds one internal marker.
namespace UnityEngine.UI
{
	internal static class NamespaceMarker { }
}
