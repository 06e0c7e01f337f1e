// Stand-in for the Unity engine: UnityEngine.Font, a typeface known by name.
namespace UnityEngine
{
	public class Font : Object
	{
	}
}
