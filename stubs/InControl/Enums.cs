// Stand-in for the InControl input package: the enums of keys, mouse controls, gamepad controls
// and binding kinds that the game names and saves by name.
namespace InControl
{
	/// <summary>
	/// Keyboard keys that a binding can hold. Each maps to a UnityEngine.KeyCode (see KeyBindingSource).
	/// </summary>
	public enum Key
	{
		None,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Key0, Key1, Key2, Key3, Key4, Key5, Key6, Key7, Key8, Key9,
		UpArrow, DownArrow, LeftArrow, RightArrow,
		Space, Return, Escape, Tab, Backspace, Insert, Delete, Home, End, PageUp, PageDown,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
		Backquote, Minus, Equals, LeftBracket, RightBracket, Backslash, Semicolon, Quote, Comma, Period, Slash,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Pad0, Pad1, Pad2, Pad3, Pad4, Pad5, Pad6, Pad7, Pad8, Pad9,
		PadDivide, PadMultiply, PadMinus, PadPlus, PadPeriod, PadEnter
	}

	/// <summary>
	/// Mouse buttons and wheel directions that a binding can hold.
	/// </summary>
	public enum Mouse
	{
		None,
		LeftButton,
		RightButton,
		MiddleButton,
		PositiveScrollWheel,
		NegativeScrollWheel
	}

	/// <summary>
	/// Gamepad controls. No gamepad is read here, so these only name bindings.
	/// </summary>
	public enum InputControlType
	{
		None,
		LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight,
		RightStickUp, RightStickDown, RightStickLeft, RightStickRight,
		DPadUp, DPadDown, DPadLeft, DPadRight,
		Action1, Action2, Action3, Action4,
		LeftBumper, RightBumper, LeftTrigger, RightTrigger,
		Back, Start, Select, Options, Menu, View
	}

	/// <summary>
	/// The kind of a binding, and of the last input that drove an action set.
	/// </summary>
	public enum BindingSourceType
	{
		None,
		DeviceBindingSource,
		KeyBindingSource,
		MouseBindingSource
	}
}
