// Stand-in for the Unity engine: UnityEngine.MonoBehaviour, the base of game scripts; the player
// loop (PlayerLoop) sends its messages (Awake, Start, Update...) by name.
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _started;

		internal override Component _copy()
		{
			MonoBehaviour tCopy = (MonoBehaviour)base._copy();
			tCopy._started = false;
			return tCopy;
		}

		internal override void _onLive() { PlayerLoop._behaviours.Add(this); }

		internal override void _destroyNow()
		{
			if (_destroyed) return;
			base._destroyNow();
			PlayerLoop._behaviours.Remove(this);
		}
	}
}
