// Stand-in for the Unity engine: UnityEngine.Component, anything attached to a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject == null ? null : _gameObject.transform; } }

		internal override string _getName() { return _gameObject == null ? base._getName() : _gameObject.name; }
		internal override void _setName(string pName) { if (_gameObject == null) base._setName(pName); else _gameObject.name = pName; }


		/// <summary>A field-by-field copy for Instantiate; the caller attaches it to the copied GameObject.</summary>
		internal virtual Component _copy()
		{
			Component tCopy = (Component)MemberwiseClone();
			tCopy._destroyPending = false;
			return tCopy;
		}

		/// <summary>Called once the component is in the scene, so the player loop can find it.</summary>
		internal virtual void _onLive() { }

		internal override void _destroyNow()
		{
			if (_destroyed) return;
			if (_gameObject != null) _gameObject._components.Remove(this);
			_destroyed = true;
		}
	}
}
