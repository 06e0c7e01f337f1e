/*
 * Shows the potion held in the shared game data as a bottle icon and a name, and drinks it on
 * doClick. Each update compares the game data with the cached type and redraws on a change, so
 * potions gained or used elsewhere show without a call here.
 */
using UnityEngine;

/// <summary>
/// The potion the player carries: its bottle and its name (or "unknown" until identified).
/// doClick drinks it.
/// </summary>
public class PotionDisplay : Element
{
	private Player _player;
	private AnimatedElement _icon;
	private TextLocalized _text;
	/// <summary>
	/// Potion type last drawn; update compares it with the game data to know when to redraw.
	/// </summary>
	private POTION_TYPE _shown;

	public PotionDisplay( WMTweener pTween, float x, float y, Player pPlayer )
		: base( ASSET.NONE, SPRITE.NONE, "Potion", x, y )
	{
		_player = pPlayer;
		_icon = addElement<AnimatedElement>( new AnimatedElement( ASSET.Pickups, "PotionIcon", 0, 0, -1 ) );
		_text = addElement<TextLocalized>( new TextLocalized( string.Empty, TextAnchor.UpperRight, 0, 0, 0, 0, 12, -1 ) );
		_shown = POTION_TYPE.NONE;
		_icon.visible = false;
		_refresh();
	}

	public override void dispose()
	{
		_player = null;
		_icon = null;
		_text = null;
		base.dispose();
	}

	/// <summary>Drinks the carried potion: the player takes its effect and the slot empties.</summary>
	public void doClick()
	{
		DataGame tGame = ConstantsPlayer.instance.gameData;
		POTION_TYPE tPotion = tGame.potionCurrent;
		// An empty slot, or a missing or dead player, does nothing and the potion is kept.
		if( tPotion == POTION_TYPE.NONE || _player == null || _player.isDead() )
		{
			return;
		}
		tGame.potionCurrent = POTION_TYPE.NONE;
		tGame.incrementPotionDrank( tPotion );
		// Marking it identified here means the same type shows its name the next time one is
		// carried.
		tGame.setPotionIdentified( tPotion );
		_player.takeInteraction( InteractionPacket.pass( INTERACTION.POTION, new object[] { "type", tPotion } ) );
		ConstantsUI.instance.showHudMessage( ConstantsPotions.instance.getPotionMessageText( tPotion ) );
		_refresh();
	}

	public override void update( float dt )
	{
		base.update( dt );
		if( ConstantsPlayer.instance.gameData.potionCurrent != _shown )
		{
			_refresh();
		}
	}

	private void _refresh()
	{
		DataGame tGame = ConstantsPlayer.instance.gameData;
		_shown = tGame.potionCurrent;
		if( _shown == POTION_TYPE.NONE )
		{
			_icon.visible = false;
			_text.setText( string.Empty );
			return;
		}
		_icon.visible = true;
		_icon.animate( ConstantsPotions.instance.getPotionAssetName( _shown ) );
		// Unidentified potions get the fixed text misc_unknown instead of their name.
		_text.setText( tGame.isPotionIdentified( _shown ) ? ConstantsPotions.instance.getCurrentPotionName( _shown ) : "misc_unknown" );
	}
}
