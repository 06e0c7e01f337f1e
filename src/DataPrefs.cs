/*
 * Holds user preferences: a default slot string, several gameplay toggles, and key, mouse and
 * controller bindings for each action. The constructor applies a SaveDataPrefs, pushing the
 * volumes straight into the shared sound singleton and rebuilding the bindings through setInput.
 * serlializeableData reads the volumes back from that singleton and flattens the bindings into
 * parallel lists, so volumes are never stored in this class. dispose nulls the binding map, after
 * which hasInput, getInput, setInput and serialization throw.
 */
using System.Collections.Generic;
using InControl;

public class DataPrefs
{
    /// <summary>
    /// One InputData per INPUT_TYPE; setInput keeps a single entry per action.
    /// </summary>
    private Dictionary<INPUT_TYPE, InputData> _inputData;
    private string _defaultSlot;
    private bool _autoPickup;
    private bool _analticsEnabled;
    private bool _mouseControl;
    private bool _displayHitBox;

    /// <summary>
    /// When pSaveData is null the defaults stay: analytics on, the other toggles off, and no
    /// bindings.
    /// </summary>
    public DataPrefs(SaveDataPrefs pSaveData)
    {
        _inputData = new Dictionary<INPUT_TYPE, InputData>();
        this._analticsEnabled = true;
        this._autoPickup = false;
        this._mouseControl = false;
        this._displayHitBox = false;
        accessibility = false;

        if (pSaveData != null)
        {
            SolterexCloud.instance.sound.soundVolume = pSaveData.volumeSfx;
            SolterexCloud.instance.sound.musicVolume = pSaveData.volumeMusic;
            this.defaultSlot = pSaveData.defaultSlot;
            analytics = pSaveData.analyticsEnabled;
            mouseControl = pSaveData.mouseControl;
            autoPickup = pSaveData.autoPickup;
            displayHitBox = pSaveData.displayHitBox;
            accessibility = pSaveData.accessibility;
            // The key, key-code and mouse-code lists are indexed together, so the code lists must
            // be at least as long as inputKeys. The controller list may be shorter, and a missing
            // entry falls back to None; e.g. three keys with two controller codes leave the third
            // binding with no controller.
            for (int i = 0; i < pSaveData.inputKeys.Count; i++)
            {
                InputControlType c = InputControlType.None;
                if (pSaveData.inputControllerCodes.Count > i)
                {
                    c = pSaveData.inputControllerCodes[i];
                }
                setInput(pSaveData.inputKeys[i], pSaveData.inputKeyCodes[i], pSaveData.inputMouseCodes[i], c);
            }
        }
    }

    public void dispose()
    {
        _defaultSlot = null;
        _inputData = null;
    }

    public SaveDataPrefs serlializeableData()
    {
        SaveDataPrefs result = new SaveDataPrefs();
        result.volumeSfx = SolterexCloud.instance.sound.soundVolume;
        result.volumeMusic = SolterexCloud.instance.sound.musicVolume;
        result.defaultSlot = defaultSlot;
        result.mouseControl = mouseControl;
        result.autoPickup = autoPickup;
        result.analyticsEnabled = analytics;
        // lowLevelFilter is always written as false, and the constructor never reads it.
        result.lowLevelFilter = false;
        result.displayHitBox = displayHitBox;
        result.accessibility = accessibility;
        // Writes each binding's parts at the same index in four lists, the layout the
        // constructor's loop expects.
        foreach (INPUT_TYPE key in this._inputData.Keys)
        {
            result.inputKeys.Add(key);
            InputData val = this._inputData[key];
            result.inputKeyCodes.Add(val.key);
            result.inputMouseCodes.Add(val.mouse);
            result.inputControllerCodes.Add(val.controller);
        }
        return result;
    }

    public string defaultSlot
    {
        get
        {
            return _defaultSlot;
        }
        set
        {
            _defaultSlot = value;
        }
    }

    public bool analytics
    {
        get
        {
            return _analticsEnabled;
        }
        set
        {
            _analticsEnabled = value;
        }
    }

    public bool autoPickup
    {
        get
        {
            return _autoPickup;
        }
        set
        {
            _autoPickup = value;
        }
    }

    public bool mouseControl
    {
        get
        {
            return _mouseControl;
        }
        set
        {
            _mouseControl = value;
        }
    }

    public bool displayHitBox
    {
        get
        {
            return _displayHitBox;
        }
        set
        {
            _displayHitBox = value;
        }
    }

    public bool accessibility
    {
        get;
        set;
    }

    public bool hasInput(INPUT_TYPE pType)
    {
        return _inputData.ContainsKey(pType);
    }

    /// <summary>
    /// Throws KeyNotFoundException for an action with no binding, so check hasInput first.
    /// </summary>
    public InputData getInput(INPUT_TYPE pType)
    {
        return _inputData[pType];
    }

    /// <summary>
    /// Replaces any existing binding for pType with a new InputData instead of changing parts of
    /// it.
    /// </summary>
    public void setInput(INPUT_TYPE pType, Key pKey, Mouse pMouse, InputControlType pController)
    {
        InputData d = new InputData(pKey, pMouse, pController);
        if (!_inputData.ContainsKey(pType))
        {
            _inputData.Add(pType, d);
            return;
        }
        _inputData[pType] = d;
    }
}

/// <summary>
/// A struct, so changing a copy returned by getInput leaves the stored binding as it was; setInput
/// is the way to update it.
/// </summary>
public struct InputData
{
    public Key key;
    public Mouse mouse;
    public InputControlType controller;

    public InputData(Key pKey, Mouse pMouse, InputControlType pController)
    {
        key = pKey;
        mouse = pMouse;
        controller = pController;
    }
}
