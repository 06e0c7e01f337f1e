/*
 * Builds the game's InControl action set: one GameBinding per INPUT_TYPE in a dictionary, two-axis
 * move and dodge actions from the directional actions, default keyboard and controller bindings,
 * and a fixed set of extra bindings added straight onto the actions. It also installs the global
 * ListenOptions.OnBindingFound handler. During a rebind, that handler cancels on Escape, gives a
 * colliding binding the rebound action's old control, assigns the captured control, and then
 * dispatches INPUT_BINDING_SEARCH_DONE. Other code reads input through getInputStatus and
 * getGameBinding, and GameBinding.isDown calls back into getInputStatus for its secondaries. Every
 * _addAction call must run before anything indexes _actions, because the indexer throws for a
 * missing type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;

using InControl;

public class PlayerInputActions : PlayerActionSet {
    /// <summary>
    /// Maps each input type to its binding; Add throws on a duplicate type, so each type is added
    /// once.
    /// </summary>
    private Dictionary<INPUT_TYPE, GameBinding> _actions;

    /// <summary>
    /// Two-axis action built from the PLAYER_LEFT, RIGHT, UP and DOWN actions.
    /// </summary>
    public PlayerTwoAxisAction move;
    /// <summary>
    /// Two-axis action built from the four PLAYER_AIM actions.
    /// </summary>
    public PlayerTwoAxisAction dodge;


    /// <summary>
    /// Order matters: register all actions, build the two-axis actions from them, apply defaults
    /// through setBindings so primaries are recorded, add fixed bindings, and install the rebind
    /// handler last.
    /// </summary>
    public PlayerInputActions() {
        _actions = new Dictionary<INPUT_TYPE, GameBinding>();

        // Arguments after the type are allow controller rebind, block rebind, sprite, then any
        // secondary types.
        _addAction(INPUT_TYPE.DEBUG_TOGGLE, false, false, SPRITE.NONE);
        _addAction(INPUT_TYPE.PLAYER_LEFT, false, true, SPRITE.ui_gamepad_cstick_l);
        _addAction(INPUT_TYPE.PLAYER_RIGHT, false, true, SPRITE.ui_gamepad_cstick_l);
        _addAction(INPUT_TYPE.PLAYER_UP, false, true, SPRITE.ui_gamepad_cstick_l);
        _addAction(INPUT_TYPE.PLAYER_DOWN, false, true, SPRITE.ui_gamepad_cstick_l);
        _addAction(INPUT_TYPE.PLAYER_AIM_LEFT, false, true, SPRITE.ui_gamepad_cstick_r);
        _addAction(INPUT_TYPE.PLAYER_AIM_RIGHT, false, true, SPRITE.ui_gamepad_cstick_r);
        _addAction(INPUT_TYPE.PLAYER_AIM_UP, false, true, SPRITE.ui_gamepad_cstick_r);
        _addAction(INPUT_TYPE.PLAYER_AIM_DOWN, false, true, SPRITE.ui_gamepad_cstick_r);
        _addAction(INPUT_TYPE.PLAYER_INTERACT, true, true, SPRITE.ui_gamepad_button_x);
        _addAction(INPUT_TYPE.PLAYER_ABILITY, true, true, SPRITE.ui_gamepad_button_square);
        _addAction(INPUT_TYPE.PLAYER_RELIC, true, true, SPRITE.ui_gamepad_button_triangle);
        _addAction(INPUT_TYPE.PLAYER_POTION, true, true, SPRITE.ui_gamepad_button_circle);
        _addAction(INPUT_TYPE.PLAYER_HOLD_FIRE, true, true, SPRITE.ui_gamepad_shoulder_r2);
        _addAction(INPUT_TYPE.PLAYER_STOP_MOVING, false, true, SPRITE.NONE);
        _addAction(INPUT_TYPE.PLAYER_ACTIVE_DODGE, true, true, SPRITE.NONE);
        _addAction(INPUT_TYPE.PLAYER_ACTIVE_DODGE_MOUSE, false, true, SPRITE.NONE);

        _addAction(INPUT_TYPE.PLAYER_INVENTORY, true, true, SPRITE.ui_gamepad_button_select);

        // (2.0.5) UI doesn't want controller rebinding 
        // interact shouldn't show on immersive tooltips where its named differently
        _addAction(INPUT_TYPE.PLAYER_UI_CONFIRM, false, false, SPRITE.ui_gamepad_button_x, INPUT_TYPE.PLAYER_INTERACT);
        _addAction(INPUT_TYPE.PLAYER_UI_TAB, true, true, SPRITE.ui_gamepad_shoulder_r1);
        _addAction(INPUT_TYPE.PLAYER_UI_DENY, false, false, SPRITE.ui_gamepad_button_circle);
        _addAction(INPUT_TYPE.PLAYER_UI_MENU, false, true, SPRITE.ui_gamepad_button_options);

        // The four UI directions get no bindings of their own in this constructor; they read as
        // down through their movement and aim secondaries.
        _addAction(INPUT_TYPE.UI_LEFT, false, false, SPRITE.ui_gamepad_cstick_l, INPUT_TYPE.PLAYER_LEFT, INPUT_TYPE.PLAYER_AIM_LEFT);
        _addAction(INPUT_TYPE.UI_RIGHT, false, false, SPRITE.ui_gamepad_cstick_l, INPUT_TYPE.PLAYER_RIGHT, INPUT_TYPE.PLAYER_AIM_RIGHT);
        _addAction(INPUT_TYPE.UI_UP, false, false, SPRITE.ui_gamepad_cstick_l, INPUT_TYPE.PLAYER_UP, INPUT_TYPE.PLAYER_AIM_UP);
        _addAction(INPUT_TYPE.UI_DOWN, false, false, SPRITE.ui_gamepad_cstick_l, INPUT_TYPE.PLAYER_DOWN, INPUT_TYPE.PLAYER_AIM_DOWN);

        _addAction(INPUT_TYPE.MOUSE_SCROLL_UP, false, true, SPRITE.NONE);
        _addAction(INPUT_TYPE.MOUSE_SCROLL_DOWN, false, true, SPRITE.NONE);


        // Create the Action sets, getting the action from the GameBinding
        move = CreateTwoAxisPlayerAction(_actions[INPUT_TYPE.PLAYER_LEFT].action, 
                                         _actions[INPUT_TYPE.PLAYER_RIGHT].action, 
                                         _actions[INPUT_TYPE.PLAYER_UP].action, 
                                         _actions[INPUT_TYPE.PLAYER_DOWN].action);

        dodge = CreateTwoAxisPlayerAction(_actions[INPUT_TYPE.PLAYER_AIM_LEFT].action, 
                                          _actions[INPUT_TYPE.PLAYER_AIM_RIGHT].action, 
                                          _actions[INPUT_TYPE.PLAYER_AIM_UP].action, 
                                          _actions[INPUT_TYPE.PLAYER_AIM_DOWN].action);

        // Keyboard defaults go first, then controller defaults, each recorded as a primary that
        // the rebind handler can swap.
        setDefaultBindingsLeft();
        setDefaultBindingsController();

        // Added directly, so this combination is not recorded as a primary and is never seen by
        // collision checks.
        _actions[INPUT_TYPE.DEBUG_TOGGLE].action.AddDefaultBinding(Key.LeftShift, Key.Backquote);        

        // Stick and d-pad bindings are added directly, so the controller primary stays None. The
        // override key gives these actions a shared controller name instead of
        // "controls_key_None".
        _actions[INPUT_TYPE.PLAYER_LEFT].action.AddDefaultBinding(InputControlType.LeftStickLeft);
        _actions[INPUT_TYPE.PLAYER_LEFT].action.AddDefaultBinding(InputControlType.DPadLeft);
        _actions[INPUT_TYPE.PLAYER_LEFT].setOverrideControllerLoc("controls_override_lstick");

        _actions[INPUT_TYPE.PLAYER_RIGHT].action.AddDefaultBinding(InputControlType.LeftStickRight);
        _actions[INPUT_TYPE.PLAYER_RIGHT].action.AddDefaultBinding(InputControlType.DPadRight);
        _actions[INPUT_TYPE.PLAYER_RIGHT].setOverrideControllerLoc("controls_override_lstick");

        _actions[INPUT_TYPE.PLAYER_UP].action.AddDefaultBinding(InputControlType.LeftStickUp);
        _actions[INPUT_TYPE.PLAYER_UP].action.AddDefaultBinding(InputControlType.DPadUp);
        _actions[INPUT_TYPE.PLAYER_UP].setOverrideControllerLoc("controls_override_lstick");

        _actions[INPUT_TYPE.PLAYER_DOWN].action.AddDefaultBinding(InputControlType.LeftStickDown);
        _actions[INPUT_TYPE.PLAYER_DOWN].action.AddDefaultBinding(InputControlType.DPadDown);
        _actions[INPUT_TYPE.PLAYER_DOWN].setOverrideControllerLoc("controls_override_lstick");

        _actions[INPUT_TYPE.PLAYER_AIM_LEFT].action.AddDefaultBinding(InputControlType.RightStickLeft);
        _actions[INPUT_TYPE.PLAYER_AIM_LEFT].setOverrideControllerLoc("controls_override_rstick");

        _actions[INPUT_TYPE.PLAYER_AIM_RIGHT].action.AddDefaultBinding(InputControlType.RightStickRight);
        _actions[INPUT_TYPE.PLAYER_AIM_RIGHT].setOverrideControllerLoc("controls_override_rstick");

        _actions[INPUT_TYPE.PLAYER_AIM_UP].action.AddDefaultBinding(InputControlType.RightStickUp);
        _actions[INPUT_TYPE.PLAYER_AIM_UP].setOverrideControllerLoc("controls_override_rstick");

        _actions[INPUT_TYPE.PLAYER_AIM_DOWN].action.AddDefaultBinding(InputControlType.RightStickDown);
        _actions[INPUT_TYPE.PLAYER_AIM_DOWN].setOverrideControllerLoc("controls_override_rstick");

        // Added directly, so no keyboard primary is recorded and a rebind of another action can't
        // collide with it.
        _actions[INPUT_TYPE.PLAYER_ACTIVE_DODGE_MOUSE].action.AddDefaultBinding(Mouse.LeftButton);

        // (2.0.5) Hardcode UI Control set
        _actions[INPUT_TYPE.PLAYER_UI_CONFIRM].action.AddDefaultBinding(Key.Return);
        _actions[INPUT_TYPE.PLAYER_UI_CONFIRM].action.AddDefaultBinding(Key.Space);
        _actions[INPUT_TYPE.PLAYER_UI_CONFIRM].action.AddDefaultBinding(Key.PadEnter);

        // Escape is bound to both UI_DENY and UI_MENU. It is added directly, so it sits outside
        // collision tracking.
        _actions[INPUT_TYPE.PLAYER_UI_DENY].action.AddDefaultBinding(Key.Escape);
        _actions[INPUT_TYPE.PLAYER_UI_DENY].action.AddDefaultBinding(InputControlType.Action2);

        _actions[INPUT_TYPE.PLAYER_UI_MENU].action.AddDefaultBinding(Key.Escape);
        _actions[INPUT_TYPE.PLAYER_UI_MENU].action.AddDefaultBinding(InputControlType.Options);
        _actions[INPUT_TYPE.PLAYER_UI_MENU].action.AddDefaultBinding(InputControlType.Start);
        _actions[INPUT_TYPE.PLAYER_UI_MENU].action.AddDefaultBinding(InputControlType.Menu);

        _actions[INPUT_TYPE.PLAYER_INVENTORY].action.AddDefaultBinding(InputControlType.Select);
        _actions[INPUT_TYPE.PLAYER_INVENTORY].action.AddDefaultBinding(InputControlType.View);

        _actions[INPUT_TYPE.MOUSE_SCROLL_UP].action.AddDefaultBinding(Mouse.NegativeScrollWheel);
        _actions[INPUT_TYPE.MOUSE_SCROLL_DOWN].action.AddDefaultBinding(Mouse.PositiveScrollWheel);

        // Create a local function to call that can validate and set our bindings correctly
        ListenOptions.OnBindingFound = (action, binding) => {
            // Cancel if we are possibly looking for ESC
            action.StopListeningForBinding();
            // Escape cancels the rebind: the search-done event still goes out, and the action
            // keeps its old binding. Returning false tells the listener not to add the found
            // binding itself; this handler adds bindings through setBindings.
            if (binding == new KeyBindingSource(Key.Escape)) {
                // Send search done event
                SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.INPUT_BINDING_SEARCH_DONE));
                return false;
            }

            // Get the keys for the bindings
            Key key = Key.None;
            // Only the field matching the source type is written, so the other two stay None and
            // select which branch runs below.
            Mouse mouse = Mouse.None;
            InputControlType controller = InputControlType.None;
            getInputForBinding(binding, ref key, ref mouse, ref controller);

            // grab our current Game Binding
            GameBinding currBinding = getGameBindingByName(action.Name);

            // Loop through each and see if we collided, if we did we swap the colliding binding
            // onto the current binding's previous control
            foreach (GameBinding binder in _actions.Values) {
                // Only bindings with blockRebind take part, and only the first collision is
                // handled. For example, rebinding PLAYER_ABILITY from Q to F finds PLAYER_INTERACT
                // on F; it gets Q, and ABILITY then gets F. Rebinding to the current key collides
                // with itself, and both setBindings calls return early.
                if(binder.blockRebind && binder.doesCollide(key, mouse, controller)) {
                    // Set the colliding binding to our current binding if we can
                    if (key != Key.None) {
                        binder.setBindings(currBinding.defaultKey);
                    }
                    else if (mouse != Mouse.None) {
                        binder.setBindings(currBinding.defaultMouse);
                    } else {
                        // if we are controller bound see if we are allowed to rebind
                        if (!binder.allowControllerRebind) {
                            currBinding = null;
                            SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.INPUT_BINDING_SEARCH_DONE));
                            return false;
                        }
                        binder.setBindings(currBinding.defaultController);
                    }

                    break;
                }
            }

            // Now set our new key
            if (key != Key.None) {
                // setBindings with add removes this binding's old source of the same family before
                // adding the new one.
                currBinding.setBindings(key);
            }
            else if (mouse != Mouse.None) {
                currBinding.setBindings(mouse);
            } else {
                currBinding.setBindings(controller);
            }

            currBinding = null;
            SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.INPUT_BINDING_SEARCH_DONE));
            return false;
        };     

    }

    /// <summary>
    /// Disposes every GameBinding before dropping the map, then destroys the InControl action set
    /// itself.
    /// </summary>
    public void dispose() {
        foreach(GameBinding binding in _actions.Values) {
            binding.dispose();
        }
        _actions = null;
        move = null;
        dodge = null;

        this.Destroy();
    }

    /// <summary>
    /// Unknown types read as not down instead of throwing.
    /// </summary>
    public bool getInputStatus(INPUT_TYPE pType) {
        if (!_actions.ContainsKey(pType)) {
            return false;
        }

        return _actions[pType].isDown;
    }

    /// <summary>
    /// Returns null for types that were never added.
    /// </summary>
    public GameBinding getGameBinding(INPUT_TYPE pType) {
        if (!_actions.ContainsKey(pType)) {
            return null;
        }

        return _actions[pType];
    }

    /// <summary>
    /// Linear search; action names are the INPUT_TYPE names given in _addAction, which is how the
    /// rebind handler maps a listened action back to its binding.
    /// </summary>
    public GameBinding getGameBindingByName(string pName) {
        foreach(GameBinding action in _actions.Values) {
            if (action.action.Name == pName) {
                return action;
            }
        }
        return null;
    }

    /// <summary>
    /// Unlike the getters above, this indexes directly and throws for a type that was never added.
    /// </summary>
    public InputData getInputData(INPUT_TYPE pType) {
        return _actions[pType].getInputData();
    }

    /// <summary>
    /// The action name is pType.ToString(), which getGameBindingByName relies on.
    /// </summary>
    private void _addAction(INPUT_TYPE pType, bool pAllowControllerRebind, bool pBlockRebind, SPRITE pGraphicsPS4, params INPUT_TYPE[] pSecondary) {
        _actions.Add(pType, new GameBinding(CreatePlayerAction(pType.ToString()), pAllowControllerRebind, pBlockRebind, this, pGraphicsPS4, pSecondary));
    }

    /// <summary>
    /// Keys shared by both keyboard layouts; stop moving is a mouse button, so that binding's
    /// keyboard slot holds the mouse.
    /// </summary>
    private void _setCommonBindingsKeyboard() {        
        _actions[INPUT_TYPE.PLAYER_INTERACT].setBindings(Key.F);
        _actions[INPUT_TYPE.PLAYER_ABILITY].setBindings(Key.Q);
        _actions[INPUT_TYPE.PLAYER_RELIC].setBindings(Key.E);
        _actions[INPUT_TYPE.PLAYER_POTION].setBindings(Key.R);
        _actions[INPUT_TYPE.PLAYER_HOLD_FIRE].setBindings(Key.LeftShift);
        _actions[INPUT_TYPE.PLAYER_STOP_MOVING].setBindings(Mouse.RightButton);
        _actions[INPUT_TYPE.PLAYER_ACTIVE_DODGE].setBindings(Key.Space);
        _actions[INPUT_TYPE.PLAYER_INVENTORY].setBindings(Key.C);

        _actions[INPUT_TYPE.PLAYER_UI_TAB].setBindings(Key.Tab);
    }

    /// <summary>
    /// WASD moves and the arrow keys aim. Calling this after other bindings are set replaces each
    /// keyboard slot, because setBindings removes the previous source.
    /// </summary>
    public void setDefaultBindingsLeft() {
        _setCommonBindingsKeyboard();

        _actions[INPUT_TYPE.PLAYER_LEFT].setBindings(Key.A);
        _actions[INPUT_TYPE.PLAYER_RIGHT].setBindings(Key.D);
        _actions[INPUT_TYPE.PLAYER_UP].setBindings(Key.W);
        _actions[INPUT_TYPE.PLAYER_DOWN].setBindings(Key.S);

        _actions[INPUT_TYPE.PLAYER_AIM_LEFT].setBindings(Key.LeftArrow);
        _actions[INPUT_TYPE.PLAYER_AIM_RIGHT].setBindings(Key.RightArrow);
        _actions[INPUT_TYPE.PLAYER_AIM_UP].setBindings(Key.UpArrow);
        _actions[INPUT_TYPE.PLAYER_AIM_DOWN].setBindings(Key.DownArrow);
    }

    /// <summary>
    /// Mirror of the left layout: arrows move and WASD aims.
    /// </summary>
    public void setDefaultBindingsRight() {
        _setCommonBindingsKeyboard();

        _actions[INPUT_TYPE.PLAYER_LEFT].setBindings(Key.LeftArrow);
        _actions[INPUT_TYPE.PLAYER_RIGHT].setBindings(Key.RightArrow);
        _actions[INPUT_TYPE.PLAYER_UP].setBindings(Key.UpArrow);
        _actions[INPUT_TYPE.PLAYER_DOWN].setBindings(Key.DownArrow);

        _actions[INPUT_TYPE.PLAYER_AIM_LEFT].setBindings(Key.A);
        _actions[INPUT_TYPE.PLAYER_AIM_RIGHT].setBindings(Key.D);
        _actions[INPUT_TYPE.PLAYER_AIM_UP].setBindings(Key.W);
        _actions[INPUT_TYPE.PLAYER_AIM_DOWN].setBindings(Key.S);
    }

    /// <summary>
    /// Only these eight actions get a controller primary; the stick and d-pad directions are bound
    /// directly in the constructor.
    /// </summary>
    public void setDefaultBindingsController() {
        _actions[INPUT_TYPE.PLAYER_INTERACT].setBindings(InputControlType.Action1);
        _actions[INPUT_TYPE.PLAYER_ABILITY].setBindings(InputControlType.Action3);
        _actions[INPUT_TYPE.PLAYER_RELIC].setBindings(InputControlType.Action4);
        _actions[INPUT_TYPE.PLAYER_POTION].setBindings(InputControlType.Action2);
        _actions[INPUT_TYPE.PLAYER_HOLD_FIRE].setBindings(InputControlType.RightTrigger);
        _actions[INPUT_TYPE.PLAYER_UI_TAB].setBindings(InputControlType.RightBumper);
        _actions[INPUT_TYPE.PLAYER_INVENTORY].setBindings(InputControlType.Back);
        _actions[INPUT_TYPE.PLAYER_ACTIVE_DODGE].setBindings(InputControlType.LeftBumper);
    }

    /// <summary>
    /// ListenOptions belongs to the whole action set, so these settings hold for any later listen
    /// until changed; beginRebinding applies them just before listening.
    /// </summary>
    public void setRemapOptionsKeyboard() {
        Debug.Log("Keyboard Rebinding Set");
        ListenOptions.IncludeControllers = false;
        ListenOptions.IncludeModifiersAsFirstClassKeys = true;
        ListenOptions.IncludeKeys = true;
        ListenOptions.IncludeMouseButtons = true;
        ListenOptions.IncludeNonStandardControls = false;
    }

    public void setRemapOptionsController() {
        Debug.Log("Controller Rebinding Set");
        ListenOptions.IncludeControllers = true;
        ListenOptions.IncludeModifiersAsFirstClassKeys = false;
        ListenOptions.IncludeKeys = false;
        ListenOptions.IncludeMouseButtons = false;
        ListenOptions.IncludeNonStandardControls = true;
    }

    /// <summary>
    /// Writes only the ref parameter matching the source type and leaves the others untouched, so
    /// callers must initialize them, as the rebind handler does with None.
    /// </summary>
    public void getInputForBinding(BindingSource pSource, ref Key pKey, ref Mouse pMouse, ref InputControlType pType) {
        switch(pSource.BindingSourceType) {
            case BindingSourceType.KeyBindingSource:
                pKey = (pSource as KeyBindingSource).Control.Get(0);
                break;

            case BindingSourceType.MouseBindingSource:
                pMouse = (pSource as MouseBindingSource).Control;
                break;

            case BindingSourceType.DeviceBindingSource:
                pType = (pSource as DeviceBindingSource).Control;
                break;
        }
    }

}
