/*
 * Wraps one InControl PlayerAction with the game's rebinding bookkeeping. It remembers one primary
 * keyboard key or mouse button and one primary controller control, along with the binding sources
 * added for them, so that a later rebind can remove the old source before adding the new one.
 * isDown counts the action as pressed when its value passes 0.9 or when any secondary input type,
 * queried back through the owning PlayerInputActions, is down. The localized names build a
 * localization key from the primary control and look it up through the shared cloud instance.
 */
using InControl;

public class GameBinding {
	private PlayerAction _action;
    private PlayerInputActions _input;
    /// <summary>
    /// Other input types whose pressed state also makes this binding count as down; they are
    /// checked through _input rather than through this action.
    /// </summary>
    private INPUT_TYPE[] _secondary;
    /// <summary>
    /// Source last added through setBindings for a key or a mouse button. Keys and mouse buttons
    /// share this one slot, so binding a mouse button replaces a bound key.
    /// </summary>
    private BindingSource _rebindKeyboardSource;
    private BindingSource _rebindControllerSource;
    /// <summary>
    /// Empty means the name is built from the primary control; any other value is used as the whole
    /// localization key.
    /// </summary>
    private string _overrideControllerLoc;

    // Config values for custom rebinding in options menu
    private bool _blockRebind;
    private bool _allowBlockRebindSwap;
    private bool _allowControllerRebind;

    // primary button save for rebinding
    private Key _primaryKey;
    private Mouse _primaryMouse;
    private InputControlType _primaryController;

	/// <summary>
	/// Every primary starts as None, so nothing is bound or named until setBindings runs.
	/// </summary>
	public GameBinding(PlayerAction pAction, bool pAllowControllerRebind, bool pBlockRebind, PlayerInputActions pPlayerInputActions, SPRITE pGraphicsPS4, params INPUT_TYPE[] pSecondary) {
		_action = pAction;
        _input = pPlayerInputActions;
        _allowControllerRebind = pAllowControllerRebind;

        _secondary = pSecondary;
        _rebindKeyboardSource = null;
        _rebindControllerSource = null;

        _blockRebind = pBlockRebind;
        _overrideControllerLoc = string.Empty;

        _primaryKey = Key.None;
        _primaryMouse = Mouse.None;
        _primaryController = InputControlType.None;
	}

    /// <summary>
    /// Only drops references; isDown, the name getters or rebinding called after this would
    /// dereference null.
    /// </summary>
    public void dispose() {
        _action = null;
        _input = null;
        _secondary = null;
        _overrideControllerLoc = null;
    }

    #region Rebind Properties
    public bool allowControllerRebind {
        get {
            return _allowControllerRebind;
        }
    }

    public bool blockRebind {
        get {
            return _blockRebind;
        }
    }

    /// <summary>
    /// Returns the current primary key, which changes on every rebind, not the first one assigned;
    /// the collision swap reads it to hand the old key to another binding.
    /// </summary>
    public Key defaultKey {
        get {
            return _primaryKey;
        }
    }

    public Mouse defaultMouse {
        get {
            return _primaryMouse;
        }
    }

    public InputControlType defaultController {
        get {
            return _primaryController;
        }
    }
    #endregion

    #region Public Functions

    public void setOverrideControllerLoc(string pLoc) {
        _overrideControllerLoc = pLoc;
    }

    /// <summary>
    /// The 0.9 threshold applies to analog input as well: a stick pushed to 0.95 counts as down,
    /// one at 0.5 does not. For example, UI_LEFT is down when PLAYER_LEFT or PLAYER_AIM_LEFT is.
    /// </summary>
    public bool isDown {
        get {
            if (_action.Value > 0.9f) {
                return true;
            }

            for (int i = 0; i < _secondary.Length; ++i) {
                if (_input.getInputStatus(_secondary[i])) {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Any last input type other than a device, mouse included, gets the keyboard name.
    /// </summary>
    public string localizedName {
        get {
            // (2.0.5) Do not expect mouse users to rebind in controller mode
            if (_input.LastInputType != BindingSourceType.DeviceBindingSource) {
                return localizedKeyboardName(true);
            }

            bool failed;
            return localizedControllerName(false, true, out failed);
        }
    }

    public string localizedNameShort {
        get {
            // (2.0.5) Do not expect mouse users to rebind in controller mode
            if (_input.LastInputType != BindingSourceType.DeviceBindingSource) {
                return localizedKeyboardName(false);
            }

            bool failed;
            return localizedControllerName(false, false, out failed);
        }
    }

    /// <summary>
    /// The key is "controls_key_", then "long_" if requested, then the enum name; for example Key.Q
    /// with pLong gives "controls_key_long_Q". When no key is set the mouse name is used, even if
    /// that is Mouse.None.
    /// </summary>
    public string localizedKeyboardName(bool pLong) {
        string locString = "controls_key_";
        if (pLong) {
            locString += "long_";
        }

        if (_primaryKey != Key.None) {
            locString += _primaryKey.ToString();
        }
        else {
            locString += _primaryMouse.ToString();
        }

        return SolterexCloud.instance.localization.getLocalizationString(locString);
    }

    /// <summary>
    /// pLocked is true only when controller rebinding is disallowed and pHideLocked is set; the
    /// name is returned either way. An override replaces the whole key and ignores pLong, so all
    /// four movement bindings resolve to "controls_override_lstick".
    /// </summary>
    public string localizedControllerName(bool pHideLocked, bool pLong, out bool pLocked) {
        pLocked = false;
        if (!_allowControllerRebind && pHideLocked) {
            pLocked = true;
        }

        string locString = "controls_key_";
        if (pLong) {
            locString += "long_";
        }

        locString += _primaryController.ToString();

        if (_overrideControllerLoc != string.Empty) {
            locString = _overrideControllerLoc;
        }

        return SolterexCloud.instance.localization.getLocalizationString(locString);
    }

    public SPRITE graphicsSprite() {
        return SPRITE.NONE;
    }
    #endregion

    #region Rebinding Functions
    public PlayerAction action {
        get {
            return _action;
        }
    }

    /// <summary>
    /// Sets the global listen options first so the listener captures only the matching device
    /// family, then listens to replace the stored source of that family.
    /// </summary>
    public void beginRebinding(bool pController) {
        if (pController) {
            _input.setRemapOptionsController();
            _action.ListenForBindingReplacing(_rebindControllerSource);
        }
        else {
            _input.setRemapOptionsKeyboard();
            _action.ListenForBindingReplacing(_rebindKeyboardSource);
        }
    }

    /// <summary>
    /// With pAdd, binding the control that is already primary returns early, so no duplicate is
    /// added. Otherwise the old source of the same family is removed, the new source is recorded
    /// and it is added as a default binding. With pAdd false, only the primary fields and the
    /// stored source change.
    /// </summary>
    public void setBindings(BindingSource pSource, bool pAdd = true) {
        switch (pSource.BindingSourceType) {
            case BindingSourceType.KeyBindingSource:
                // Only the first key of the combination is kept as the primary.
                Key key = (pSource as KeyBindingSource).Control.Get(0);
                if (pAdd) {
                    if (key == _primaryKey) {
                        return;
                    }

                    _removeOldBinding(false);
                }


                _rebindKeyboardSource = pSource;
                _primaryKey = key;
                // Clearing the mouse keeps doesCollide and localizedKeyboardName pointing at the
                // key.
                _primaryMouse = Mouse.None;
                break;

            case BindingSourceType.MouseBindingSource:
                Mouse mouse = (pSource as MouseBindingSource).Control;
                if (pAdd) {
                    if (mouse == _primaryMouse) {
                        return;
                    }

                    _removeOldBinding(false);
                }

                
                _rebindKeyboardSource = pSource;
                _primaryMouse = mouse;
                _primaryKey = Key.None;
                break;

            case BindingSourceType.DeviceBindingSource:
                InputControlType controller = (pSource as DeviceBindingSource).Control;
                if (pAdd) {
                    if (controller == _primaryController) {
                        return;
                    }

                    _removeOldBinding(true);
                }

                // The controller slot is separate from the keyboard slot, so a controller rebind
                // leaves the key or mouse binding in place.
                _rebindControllerSource = pSource;
                _primaryController = controller;
                break;
        }

        if (pAdd) {
            _action.AddDefaultBinding(pSource);
        }
    }

    /// <summary>
    /// A primary that is None never matches, so callers can pass None for the families they don't
    /// use. With primary Key.F, (F, None, None) returns true.
    /// </summary>
    public bool doesCollide(Key pKey, Mouse pMouse, InputControlType pController) {
        if ((_primaryKey != Key.None && pKey == _primaryKey) ||
            (_primaryMouse != Mouse.None && pMouse == _primaryMouse) ||
            (_primaryController != InputControlType.None && pController == _primaryController)) {

            return true;
        }

        return false;
    }

    /// <summary>
    /// Removes the stored source of the chosen family from the action and clears the slot, so the
    /// next setBindings starts empty.
    /// </summary>
    private void _removeOldBinding(bool pController) {
        // no need to check remove if null
        if (pController) {
            if (_rebindControllerSource != null) {
                _action.RemoveBinding(_rebindControllerSource);
                _rebindControllerSource = null;
            }
        }
        else {
            if (_rebindKeyboardSource != null) {
                _action.RemoveBinding(_rebindKeyboardSource);
                _rebindKeyboardSource = null;
            }
        }
    }

    /// <summary>
    /// Wraps the control in a new source; the equality check in the main overload compares
    /// controls, not source instances.
    /// </summary>
    public void setBindings(Key pKey, bool pAdd = true) {
        setBindings(new KeyBindingSource(pKey), pAdd);
    }

    public void setBindings(Mouse pMouse, bool pAdd = true) {
        setBindings(new MouseBindingSource(pMouse), pAdd);
    }

    public void setBindings(InputControlType pType, bool pAdd = true) {
        setBindings(new DeviceBindingSource(pType), pAdd);
    }

    /// <summary>
    /// Snapshot of the three current primaries.
    /// </summary>
    public InputData getInputData() {
        return new InputData(_primaryKey, _primaryMouse, _primaryController);
    }
    #endregion
}
