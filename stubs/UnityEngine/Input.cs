// Stand-in for the Unity engine: UnityEngine.Input, keyboard and mouse state. The host (from its
// script) and the tests set the state with the Set* methods; PlayerLoop.Frame turns the changes
// since the last frame into this frame's "down" and "up" edges.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _pressedSince = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _releasedSince = new HashSet<KeyCode>();
		private static HashSet<KeyCode> _down = new HashSet<KeyCode>();
		private static HashSet<KeyCode> _up = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		/// <summary>The wheel's movement in this frame; the host's script has no wheel, so it stays zero.</summary>
		public static Vector2 mouseScrollDelta { get; private set; }

		//===========================================================================================
		// Set by the host and tests
		//===========================================================================================

		/// <summary>Presses (true) or releases (false) a key; a press and release between two frames still counts as down then up.</summary>
		public static void SetKey(KeyCode pKey, bool pDown)
		{
			if (pDown)
			{
				if (_held.Add(pKey)) _pressedSince.Add(pKey);
			}
			else if (_held.Remove(pKey))
			{
				_releasedSince.Add(pKey);
			}
		}

		/// <summary>Mouse button 0 left, 1 right, 2 middle.</summary>
		public static void SetMouseButton(int pButton, bool pDown) { SetKey(KeyCode.Mouse0 + pButton, pDown); }

		/// <summary>The pointer in screen pixels, (0,0) at the bottom left.</summary>
		public static void SetMousePosition(Vector3 pPosition) { mousePosition = pPosition; }

		//===========================================================================================
		// Read by the game
		//===========================================================================================

		public static bool GetKey(KeyCode pKey) { return _held.Contains(pKey); }
		public static bool GetKeyDown(KeyCode pKey) { return _down.Contains(pKey); }
		public static bool GetKeyUp(KeyCode pKey) { return _up.Contains(pKey); }

		public static bool GetMouseButton(int pButton) { return GetKey(KeyCode.Mouse0 + pButton); }
		public static bool GetMouseButtonDown(int pButton) { return GetKeyDown(KeyCode.Mouse0 + pButton); }
		public static bool GetMouseButtonUp(int pButton) { return GetKeyUp(KeyCode.Mouse0 + pButton); }

		/// <summary>Any key or mouse button went down this frame.</summary>
		public static bool anyKeyDown { get { return _down.Count > 0; } }

		//===========================================================================================
		// Player loop
		//===========================================================================================

		internal static void _beginFrame()
		{
			_down = new HashSet<KeyCode>(_pressedSince);
			_up = new HashSet<KeyCode>(_releasedSince);
			_pressedSince.Clear();
			_releasedSince.Clear();
		}
	}
}
