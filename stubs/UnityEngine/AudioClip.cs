// Stand-in for the Unity engine: UnityEngine.AudioClip, a sound. Sound is not shipped: a clip is
// silent and keeps its name and length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds.</summary>
		public float length;
	}
}
