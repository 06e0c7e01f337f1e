// Stand-in for the InControl input package: actions, two-axis actions, action sets, their binding
// listener, and the manager behaviour that a scene holds to advance them each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	/// <summary>
	/// A named action whose value is the strongest of its bindings (1 while any is held).
	/// </summary>
	public class PlayerAction
	{
		private List<BindingSource> _bindings = new List<BindingSource>();
		private PlayerActionSet _owner;

		public string Name { get; private set; }

		public PlayerAction(string pName, PlayerActionSet pOwner)
		{
			Name = pName;
			_owner = pOwner;
		}

		public IList<BindingSource> Bindings { get { return _bindings.AsReadOnly(); } }

		public float Value
		{
			get
			{
				float tValue = 0;
				foreach (BindingSource tSource in _bindings) { tValue = Math.Max(tValue, tSource.GetValue()); }
				return tValue;
			}
		}

		/// <summary>
		/// Adds the source unless an equal one is bound already.
		/// </summary>
		public void AddDefaultBinding(BindingSource pSource)
		{
			if (!_bindings.Contains(pSource)) { _bindings.Add(pSource); }
		}

		public void AddDefaultBinding(params Key[] pKeys) { AddDefaultBinding(new KeyBindingSource(pKeys)); }

		public void AddDefaultBinding(Mouse pControl) { AddDefaultBinding(new MouseBindingSource(pControl)); }

		public void AddDefaultBinding(InputControlType pControl) { AddDefaultBinding(new DeviceBindingSource(pControl)); }

		public void RemoveBinding(BindingSource pSource) { _bindings.Remove(pSource); }

		/// <summary>
		/// The next control pressed (once all are released) is offered to the set's
		/// ListenOptions.OnBindingFound when it is let go; if that accepts it, it replaces pSource.
		/// </summary>
		public void ListenForBindingReplacing(BindingSource pSource) { _owner.startListening(this, pSource); }

		public void StopListeningForBinding() { _owner.stopListening(this); }

		/// <summary>
		/// Swaps the replaced source (if any) for the found one.
		/// </summary>
		internal void replaceBinding(BindingSource pOld, BindingSource pNew)
		{
			if (pOld != null) { _bindings.Remove(pOld); }
			AddDefaultBinding(pNew);
		}
	}

	/// <summary>
	/// Two axes from four actions, given as negative X, positive X, negative Y, positive Y: each
	/// axis is its positive action's value less its negative one's.
	/// </summary>
	public class PlayerTwoAxisAction
	{
		private PlayerAction _negativeX, _positiveX, _negativeY, _positiveY;

		public PlayerTwoAxisAction(PlayerAction pNegativeX, PlayerAction pPositiveX, PlayerAction pNegativeY, PlayerAction pPositiveY)
		{
			_negativeX = pNegativeX; _positiveX = pPositiveX; _negativeY = pNegativeY; _positiveY = pPositiveY;
		}

		public float X { get { return _positiveX.Value - _negativeX.Value; } }

		public float Y { get { return _positiveY.Value - _negativeY.Value; } }
	}

	/// <summary>
	/// What a binding listener accepts, and the callback that vets a found binding.
	/// </summary>
	public class BindingListenOptions
	{
		public bool IncludeControllers = true;
		public bool IncludeNonStandardControls = true;
		public bool IncludeMouseButtons = false;
		public bool IncludeKeys = true;
		public bool IncludeModifiersAsFirstClassKeys = false;

		/// <summary>
		/// Returns true to let the listener bind the source, false to refuse it.
		/// </summary>
		public Func<PlayerAction, BindingSource, bool> OnBindingFound;
	}

	/// <summary>
	/// A set of actions. Live sets are advanced by InControlManager each frame.
	/// </summary>
	public class PlayerActionSet
	{
		internal static readonly List<PlayerActionSet> sets = new List<PlayerActionSet>();

		private List<PlayerAction> _actions = new List<PlayerAction>();
		private PlayerAction _listening;
		private BindingSource _replacing;
		private bool _waitForRelease;
		private BindingSource _pressed;

		public BindingListenOptions ListenOptions { get; set; }

		public BindingSourceType LastInputType { get; private set; }

		protected PlayerActionSet()
		{
			ListenOptions = new BindingListenOptions();
			LastInputType = BindingSourceType.None;
			sets.Add(this);
		}

		protected PlayerAction CreatePlayerAction(string pName)
		{
			PlayerAction tAction = new PlayerAction(pName, this);
			_actions.Add(tAction);
			return tAction;
		}

		protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction pNegativeX, PlayerAction pPositiveX, PlayerAction pNegativeY, PlayerAction pPositiveY)
		{
			return new PlayerTwoAxisAction(pNegativeX, pPositiveX, pNegativeY, pPositiveY);
		}

		public void Destroy()
		{
			sets.Remove(this);
			_listening = null;
		}

		internal void startListening(PlayerAction pAction, BindingSource pReplacing)
		{
			_listening = pAction;
			_replacing = pReplacing;
			_waitForRelease = true;
			_pressed = null;
		}

		internal void stopListening(PlayerAction pAction)
		{
			if (_listening == pAction) { _listening = null; }
		}

		/// <summary>
		/// Notes which kind of binding drove an action last, and runs a pending binding listener.
		/// </summary>
		internal void update()
		{
			foreach (PlayerAction tAction in _actions)
			{
				foreach (BindingSource tSource in tAction.Bindings)
				{
					if (tSource.GetValue() > 0) { LastInputType = tSource.BindingSourceType; }
				}
			}

			if (_listening == null) { return; }
			BindingSource tFound = _findPressed();
			if (_waitForRelease)
			{
				_waitForRelease = tFound != null;
				return;
			}
			// A control is offered once it is let go, so its whole press belongs to the listener.
			if (_pressed == null)
			{
				_pressed = tFound;
				return;
			}
			if (_pressed.GetValue() > 0) { return; }
			tFound = _pressed;
			_pressed = null;

			PlayerAction tAction2 = _listening;
			bool tAccept = ListenOptions.OnBindingFound == null || ListenOptions.OnBindingFound(tAction2, tFound);
			if (tAccept)
			{
				tAction2.replaceBinding(_replacing, tFound);
				stopListening(tAction2);
			}
		}

		private BindingSource _findPressed()
		{
			if (ListenOptions.IncludeKeys)
			{
				foreach (Key tKey in Enum.GetValues(typeof(Key)))
				{
					if (tKey != Key.None && Input.GetKey(KeyBindingSource.ToKeyCode(tKey))) { return new KeyBindingSource(tKey); }
				}
			}
			if (ListenOptions.IncludeMouseButtons)
			{
				foreach (Mouse tMouse in Enum.GetValues(typeof(Mouse)))
				{
					MouseBindingSource tSource = new MouseBindingSource(tMouse);
					if (tMouse != Mouse.None && tSource.GetValue() > 0) { return tSource; }
				}
			}
			return null;
		}
	}

	/// <summary>
	/// The scene behaviour that advances every live action set once a frame.
	/// </summary>
	public class InControlManager : MonoBehaviour
	{
		private void Update()
		{
			foreach (PlayerActionSet tSet in sets()) { tSet.update(); }
		}

		private static PlayerActionSet[] sets() { return PlayerActionSet.sets.ToArray(); }
	}
}
