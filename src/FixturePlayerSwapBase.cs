/// <summary>
/// A character's aspect stone in the velvet room (FIXTURE_TYPE.PLAYER_SWAP_*). Standing at it
/// shows the character's name, or "Locked" while the slot hasn't met its unlock; interact then
/// puts the character's cosmetic on the player and makes it the slot's default skin. The stone of
/// the default skin dresses the player as the room is built, so each run starts as the character
/// last chosen.
/// </summary>
public class FixturePlayerSwapBase : FixtureBase
{
	private ITEM _item;
	private UNLOCK _unlock;

	public FixturePlayerSwapBase( float pX, float pY, ITEM pItem, UNLOCK pUnlock ) : base( pX, pY )
	{
		_item = pItem;
		_unlock = pUnlock;
		setSprite( ConstantsItems.instance.getItemDef( pItem ).sprite() );

		if( _type == ConstantsPlayer.instance.slotData.defaultSkin && _unlocked && ConstantsPlayer.instance.gameData.getFirstDropForSlot( CHARACTER_SLOT.COSMETIC ) == ITEM.NONE )
			_wear();
	}

	private PLAYER_TYPE _type		{ get { return ConstantsGameplay.instance.getPlayerTypeForItem( _item ); } }
	private bool _unlocked			{ get { return ConstantsPlayer.instance.slotData.getUnlockStatus( _unlock ); } }

	protected override void _update( float dt )
	{
		base._update( dt );

		if( _player == null || _player.isDead() || !_quickIsPlayerInRange( _interactRange ) ) return;
		// As with pickups, the first interaction in range claims the prompt, and none shows under
		// a message.
		if( SolterexCloud.instance.getBool( CLOUD.BOOL_PLAYER_HAS_INTERACTION ) || SolterexCloud.instance.getBool( CLOUD.BOOL_MESSAGE_OPEN ) ) return;

		SolterexCloud.instance.setBool( CLOUD.BOOL_PLAYER_HAS_INTERACTION, true );
		bool tUnlocked = _unlocked;
		ConstantsEvent.instance.setInteractText( tUnlocked ? "player_name_" + _type : "char_info_select_locked", _pos.x, _pos.y );

		if( tUnlocked && SolterexCloud.instance.input.getInputFresh( INPUT_TYPE.PLAYER_INTERACT ) )
		{
			ConstantsPlayer.instance.slotData.defaultSkin = _type;
			if( ConstantsPlayer.instance.gameData.getFirstDropForSlot( CHARACTER_SLOT.COSMETIC ) != _item )
				_wear();
		}
	}

	/// <summary>The cosmetic replaces the one worn, which is not dropped.</summary>
	private void _wear()
	{
		ConstantsPlayer.instance.gameData.addDropToInventory( ConstantsItems.instance.getItemDef( _item ), false, false );
	}
}
