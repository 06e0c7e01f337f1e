// Stand-in for the Unity engine: UnityEngine.Animator, which plays an object's animations. The game
// steps its frames itself and reads only the speed and the clock the animator follows.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public AnimatorUpdateMode updateMode = AnimatorUpdateMode.Normal;
	}
}
