using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One HUD slot for an equipment slot's item: its icon, dimmed while its active ability cools
/// down or cannot be paid for, with the cooldown shown. The slot keeps the item's
/// EquipmentTracker running (equip, update, remove). Trackers outlive the HUD between levels and
/// are cleared with clearSavedTrackers when a run starts. doClick uses the active ability.
/// </summary>
public class AbilityDisplay : Element
{
	/// <summary>The equipment slot each HUD index shows.</summary>
	private static readonly CHARACTER_SLOT[] _SLOTS = { CHARACTER_SLOT.COSMETIC, CHARACTER_SLOT.EQUIP_GRIMOIRE, CHARACTER_SLOT.EQUIP_FOLLOWER, CHARACTER_SLOT.EQUIP_RELIC };
	private const float _DIM = 0.35f;

	private static Dictionary<CHARACTER_SLOT, EquipmentTracker> _savedTrackers = new Dictionary<CHARACTER_SLOT, EquipmentTracker>();

	private Player _player;
	private CHARACTER_SLOT _slot;
	private AnimatedElement _icon;
	private TextLocalized _cooldown;

	public AbilityDisplay( WMTweener pTween, float x, float y, int pIndex, Player pPlayer )
		: base( ASSET.NONE, SPRITE.NONE, "Ability" + pIndex, x, y )
	{
		_player = pPlayer;
		_slot = _SLOTS[pIndex];
		_icon = addElement<AnimatedElement>( new AnimatedElement( ASSET.Items, "AbilityIcon", 0, 0, -1 ) );
		_cooldown = addElement<TextLocalized>( new TextLocalized( string.Empty, TextAnchor.MiddleCenter, 0, 0, 0, 0, 0, -2 ) );
		_refresh();
		if( _player != null )
		{
			_player.addInteractionListener( _onPlayerInteraction );
		}
	}

	public override void dispose()
	{
		_player = null;
		_icon = null;
		_cooldown = null;
		base.dispose();
	}

	/// <summary>Drops every kept tracker, unequipping its abilities; a new run starts clean.</summary>
	public static void clearSavedTrackers()
	{
		foreach( EquipmentTracker tTracker in _savedTrackers.Values )
		{
			tTracker.onRemove( null );
			tTracker.dispose();
		}
		_savedTrackers.Clear();
	}

	/// <summary>Uses the slot's active ability when it is ready and affordable.</summary>
	public void doClick()
	{
		EquipmentTracker tTracker;
		if( !_savedTrackers.TryGetValue( _slot, out tTracker ) || !tTracker.hasActiveAbility() || tTracker.dimIcon() )
		{
			return;
		}
		if( _player == null || _player.isDead() )
		{
			return;
		}
		tTracker.useAbility();
	}

	/// <summary>The player's interactions (kills and the like) reach the slot's abilities.</summary>
	private void _onPlayerInteraction( InteractionPacket pPacket )
	{
		EquipmentTracker tTracker;
		if( _player != null && _savedTrackers.TryGetValue( _slot, out tTracker ) )
		{
			tTracker.takeInteraction( pPacket );
		}
	}

	public override void update( float dt )
	{
		base.update( dt );
		EquipmentTracker tTracker = _refresh();
		if( tTracker == null )
		{
			return;
		}
		// Abilities run on gameplay time: they stop while a menu pauses the game.
		if( !ConstantsApp.isPaused )
		{
			tTracker.update( dt );
		}

		float tLevel = tTracker.dimIcon() ? _DIM : 1f;
		_icon.setColor( tLevel, tLevel, tLevel, 1 );
		float tCooldown = tTracker.getCooldown();
		_cooldown.setText( ( tCooldown > 0 && tTracker.hasActiveAbility() ) ? "misc_number" : string.Empty, Mathf.CeilToInt( tCooldown ) );
	}

	/// <summary>
	/// Follows the slot's item: a new item gets a tracker (equipped once), a removed one loses it.
	/// Returns the current tracker, or null for an empty slot.
	/// </summary>
	private EquipmentTracker _refresh()
	{
		ITEM tItem = ConstantsPlayer.instance.gameData.getFirstDropForSlot( _slot );
		EquipmentTracker tTracker;
		_savedTrackers.TryGetValue( _slot, out tTracker );

		if( tTracker != null && tTracker.id != tItem )
		{
			tTracker.onRemove( _player );
			tTracker.dispose();
			_savedTrackers.Remove( _slot );
			tTracker = null;
		}
		if( tTracker == null && tItem != ITEM.NONE )
		{
			tTracker = new EquipmentTracker( tItem );
			tTracker.onEquip( _player );
			_savedTrackers.Add( _slot, tTracker );
		}

		if( tTracker == null )
		{
			_icon.visible = false;
			return null;
		}
		if( !_icon.visible || _icon.root.name != tItem.ToString() )
		{
			ConstantsItems.instance.setItemIcon( tItem, _icon, 1f );
			_icon.root.name = tItem.ToString();
			_icon.visible = true;
		}
		return tTracker;
	}
}
