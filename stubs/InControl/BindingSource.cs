// Stand-in for the InControl input package: binding sources. Keys and mouse controls read the
// UnityEngine.Input stand-in for real; gamepad (device) sources report nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	/// <summary>
	/// One control bound to an action. Two sources are equal when they name the same control.
	/// </summary>
	public abstract class BindingSource : IEquatable<BindingSource>
	{
		public abstract BindingSourceType BindingSourceType { get; }

		/// <summary>
		/// 1 while the control is held, else 0.
		/// </summary>
		public abstract float GetValue();

		public abstract bool Equals(BindingSource pOther);

		public override bool Equals(object pOther) { return Equals(pOther as BindingSource); }

		public abstract override int GetHashCode();

		public static bool operator ==(BindingSource pA, BindingSource pB)
		{
			if (ReferenceEquals(pA, pB)) { return true; }
			if (pA is null || pB is null) { return false; }
			return pA.Equals(pB);
		}

		public static bool operator !=(BindingSource pA, BindingSource pB) { return !(pA == pB); }
	}

	/// <summary>
	/// A chord of up to a few keys, all of which must be held.
	/// </summary>
	public struct KeyCombo
	{
		private Key[] _keys;

		public KeyCombo(params Key[] pKeys) { _keys = pKeys; }

		public int IncludeCount { get { return _keys == null ? 0 : _keys.Length; } }

		public Key Get(int pIndex) { return _keys[pIndex]; }

		public bool IsPressed
		{
			get
			{
				if (IncludeCount == 0) { return false; }
				foreach (Key tKey in _keys)
				{
					if (!Input.GetKey(KeyBindingSource.ToKeyCode(tKey))) { return false; }
				}
				return true;
			}
		}

		public override string ToString() { return string.Join("+", _keys ?? new Key[0]); }
	}

	/// <summary>
	/// A keyboard key or chord.
	/// </summary>
	public class KeyBindingSource : BindingSource
	{
		private static readonly Dictionary<Key, KeyCode> _SPECIAL = new Dictionary<Key, KeyCode>
		{
			{ Key.Backquote, KeyCode.BackQuote },
			{ Key.PadEnter, KeyCode.KeypadEnter },
			{ Key.PadDivide, KeyCode.KeypadDivide },
			{ Key.PadMultiply, KeyCode.KeypadMultiply },
			{ Key.PadMinus, KeyCode.KeypadMinus },
			{ Key.PadPlus, KeyCode.KeypadPlus },
			{ Key.PadPeriod, KeyCode.KeypadPeriod },
		};

		public KeyCombo Control { get; private set; }

		public KeyBindingSource(params Key[] pKeys) { Control = new KeyCombo(pKeys); }

		public override BindingSourceType BindingSourceType { get { return BindingSourceType.KeyBindingSource; } }

		public override float GetValue() { return Control.IsPressed ? 1 : 0; }

		public override bool Equals(BindingSource pOther)
		{
			KeyBindingSource tOther = pOther as KeyBindingSource;
			return tOther != null && Control.ToString() == tOther.Control.ToString();
		}

		public override int GetHashCode() { return Control.ToString().GetHashCode(); }

		/// <summary>
		/// Key0..Key9 are the Alpha keys and Pad0..Pad9 the keypad; the rest share KeyCode's names.
		/// </summary>
		public static KeyCode ToKeyCode(Key pKey)
		{
			if (_SPECIAL.TryGetValue(pKey, out KeyCode tCode)) { return tCode; }
			string tName = pKey.ToString();
			if (tName.Length == 4 && tName.StartsWith("Key")) { tName = "Alpha" + tName[3]; }
			else if (tName.Length == 4 && tName.StartsWith("Pad")) { tName = "Keypad" + tName[3]; }
			return Enum.TryParse(tName, out tCode) ? tCode : KeyCode.None;
		}
	}

	/// <summary>
	/// A mouse button or a wheel direction.
	/// </summary>
	public class MouseBindingSource : BindingSource
	{
		public Mouse Control { get; private set; }

		public MouseBindingSource(Mouse pControl) { Control = pControl; }

		public override BindingSourceType BindingSourceType { get { return BindingSourceType.MouseBindingSource; } }

		public override float GetValue()
		{
			switch (Control)
			{
				case Mouse.LeftButton: return Input.GetMouseButton(0) ? 1 : 0;
				case Mouse.RightButton: return Input.GetMouseButton(1) ? 1 : 0;
				case Mouse.MiddleButton: return Input.GetMouseButton(2) ? 1 : 0;
				case Mouse.PositiveScrollWheel: return Input.mouseScrollDelta.y > 0 ? 1 : 0;
				case Mouse.NegativeScrollWheel: return Input.mouseScrollDelta.y < 0 ? 1 : 0;
			}
			return 0;
		}

		public override bool Equals(BindingSource pOther)
		{
			MouseBindingSource tOther = pOther as MouseBindingSource;
			return tOther != null && Control == tOther.Control;
		}

		public override int GetHashCode() { return (int)Control + 1000; }
	}

	/// <summary>
	/// A gamepad control. No gamepad is attached here, so it reads 0.
	/// </summary>
	public class DeviceBindingSource : BindingSource
	{
		public InputControlType Control { get; private set; }

		public DeviceBindingSource(InputControlType pControl) { Control = pControl; }

		public override BindingSourceType BindingSourceType { get { return BindingSourceType.DeviceBindingSource; } }

		public override float GetValue() { return 0; }

		public override bool Equals(BindingSource pOther)
		{
			DeviceBindingSource tOther = pOther as DeviceBindingSource;
			return tOther != null && Control == tOther.Control;
		}

		public override int GetHashCode() { return (int)Control + 2000; }
	}
}
