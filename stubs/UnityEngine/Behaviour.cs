// Stand-in for the Unity engine: UnityEngine.Behaviour, a component that can be switched on and off.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		private bool _enabled = true;
		internal bool _awoken;
		/// <summary>Whether OnEnable was the last of OnEnable/OnDisable sent.</summary>
		internal bool _enabledSent;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				_refreshState();
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; } }

		/// <summary>
		/// Sends Awake the first time the object is active in the scene, then OnEnable or OnDisable
		/// when "active and enabled" changes.
		/// </summary>
		internal void _refreshState()
		{
			if (_destroyed || _gameObject == null || !_gameObject._live) return;
			if (!_awoken && _gameObject.activeInHierarchy)
			{
				_awoken = true;
				PlayerLoop._send(this, "Awake");
			}
			if (!_awoken || _destroyed) return;
			bool tOn = isActiveAndEnabled;
			if (tOn == _enabledSent) return;
			_enabledSent = tOn;
			PlayerLoop._send(this, tOn ? "OnEnable" : "OnDisable");
		}

		internal override Component _copy()
		{
			Behaviour tCopy = (Behaviour)base._copy();
			tCopy._awoken = false;
			tCopy._enabledSent = false;
			return tCopy;
		}

		internal override void _destroyNow()
		{
			if (_destroyed) return;
			if (_enabledSent)
			{
				_enabledSent = false;
				PlayerLoop._send(this, "OnDisable");
			}
			if (_awoken) PlayerLoop._send(this, "OnDestroy");
			base._destroyNow();
		}
	}
}
