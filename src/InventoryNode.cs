using System;
using System.Collections.Generic;

/// <summary>
/// One equipment socket of the character screen. Opening it fans the items of its slot out in a
/// row from the socket towards openX, on the tray; a click on one of those items reports it through
/// the display callback.
/// </summary>
public class InventoryNode : Element
{
	private const float _ICON_SPACING = 60f;
	private const float _ICON_SIZE = 48f;
	private const float _TWEEN_TIME = 0.25f;

	private WMTweener			_tween;
	private float				_openX;
	private CHARACTER_SLOT		_slot;
	private Element				_tray;
	private Action<ITEM>		_onDisplay;

	private List<ButtonNoMove>	_icons;
	private List<ITEM>			_items;
	private bool				_open;

	/// <summary>
	/// pOpenX is the tray x where the first item lands; pOnDisplay receives the item to show.
	/// </summary>
	public InventoryNode( WMTweener pTween, float pOpenX, float pX, float pY, CHARACTER_SLOT pSlot, Element pTray, Action<ITEM> pOnDisplay )
		: base( ASSET.NONE, SPRITE.NONE, "InventoryNode" + pSlot, pX, pY )
	{
		_tween = pTween;
		_openX = pOpenX;
		_slot = pSlot;
		_tray = pTray;
		_onDisplay = pOnDisplay;

		_icons = new List<ButtonNoMove>();
		_items = new List<ITEM>();
		_open = false;
	}

	public override void dispose()
	{
		_removeIcons();
		_tween = null;
		_tray = null;
		_onDisplay = null;
		_icons = null;
		_items = null;
		base.dispose();
	}

	// =========================================================
	//
	// STATE
	//
	// =========================================================

	public bool isOpen()
	{
		return _open;
	}

	/// <summary>
	/// Lays out the slot's current items and shows the first one.
	/// </summary>
	public void tweenOpen()
	{
		if( _open )
			return;
		_open = true;

		_removeIcons();
		_items.AddRange( ConstantsPlayer.instance.gameData.equipment[_slot].list );

		for( int i = 0; i < _items.Count; i++ )
		{
			ButtonNoMove icon = _tray.addElement<ButtonNoMove>( new ButtonNoMove( _tween, ASSET.NONE, ConstantsItems.instance.getItemDef( _items[i] ).sprite(), string.Empty, x, y, z - 1f ) );
			icon.customHitBox( _ICON_SIZE, _ICON_SIZE );
			icon.alpha = 0f;
			_tween.tween( icon, _TWEEN_TIME, new Dictionary<string, float>() { { "x", _openX + i * _ICON_SPACING }, { "alpha", 1f } }, true );
			_icons.Add( icon );
		}

		if( _items.Count > 0 )
			_onDisplay( _items[0] );
	}

	/// <summary>
	/// The items slide back into the socket and fade; they are removed on the next open.
	/// </summary>
	public void tweenClosed()
	{
		if( !_open )
			return;
		_open = false;

		foreach( ButtonNoMove icon in _icons )
			_tween.tween( icon, _TWEEN_TIME, new Dictionary<string, float>() { { "x", x }, { "alpha", 0f } }, true );
	}

	/// <summary>
	/// For a click: false when it lands on one of this node's open items, which is then shown;
	/// true when the node may close.
	/// </summary>
	public bool tryDisplayAllowClose()
	{
		if( !_open )
			return true;

		WMPoint point = SolterexCloud.instance.input.pointer.viewportAtZ( 0 );
		for( int i = 0; i < _icons.Count; i++ )
		{
			if( _icons[i]._hitTest( point ) )
			{
				_onDisplay( _items[i] );
				return false;
			}
		}
		return true;
	}

	private void _removeIcons()
	{
		if( _icons == null )
			return;

		foreach( ButtonNoMove icon in _icons )
		{
			if( _tween != null )
				_tween.stopObject( icon );
			icon.doDelete = true;
		}
		_icons.Clear();
		_items.Clear();
	}
}
