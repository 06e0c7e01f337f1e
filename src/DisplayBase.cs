/// <summary>
/// Base for on-screen value displays that redraw through _refresh when a cloud UPDATE_DISPLAY event
/// names the value they track. Subclasses pick that value by overriding _updateValue and draw in
/// _refresh. doLock and doUnlock pause and resume these redraws, and the constructor draws once at
/// creation.
/// </summary>
public class DisplayBase : Element
{
	protected bool _locked;
	protected WMTweener _tween;
	
	public DisplayBase(
		WMTweener tween,
		ASSET asset = ASSET.NONE, 
		SPRITE sprite = SPRITE.NONE,
		string id = "",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(asset, sprite, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_locked = false;
		_tween = tween;
		// This virtual call runs a subclass _refresh before that subclass's own constructor body,
		// so an override can't rely on fields set there.
		_refresh();
	}
	
	public override void dispose()
	{
		_tween = null;
		
		base.dispose();
	}

	protected virtual CLOUD _updateValue()
	{
		return CLOUD.INT_GAME_PLAYER_MONEY;
	}

	#region events
	protected override void _addEventListeners()
	{
		base._addEventListeners();
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.UPDATE_DISPLAY, _onEventUpdateDisplay);
	}
	
	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.UPDATE_DISPLAY, _onEventUpdateDisplay);
	}
	
	protected void _onEventUpdateDisplay(WMEvent pEvent)
	{
		if (_locked)
		{
			return;
		}
		// Compares the event's "value" entry with the tracked key as an int, so updates meant for
		// other displays are ignored.
		if (pEvent.data.getInt("value") == (int)_updateValue())
		{
			_refresh();
		}
	}
	#endregion events

	protected virtual void _refresh()
	{
		
	}

	public void doLock()
	{
		_locked = true;
	}
	
	public void doUnlock()
	{
		_locked = false;
	}
}
