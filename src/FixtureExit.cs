/// <summary>
/// The level's exit (FIXTURE_TYPE.EXIT). It registers with the World as it is made; while exits
/// are enabled, stepping onto it hands the player the EXIT fixture interaction, which wins the
/// level. An optional exit carries a playlist group (its custom data) whose worlds are queued next
/// before the player leaves through it.
/// </summary>
public class FixtureExit : FixtureBase
{
	private WorldPlaylistGroup _group;

	public FixtureExit( float pX, float pY ) : base( pX, pY )
	{
		_group = null;
		setSprite( SPRITE.sprite_portal_01 );
		SolterexCloud.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.REGISTER_EXIT, "exit", this ) );
	}

	/// <summary>pData[0]: the WorldPlaylistGroup this optional exit leads to.</summary>
	public override void customInit( object[] pData )
	{
		_group = pData[0] as WorldPlaylistGroup;
	}

	public override void dispose()
	{
		_group = null;
		base.dispose();
	}

	protected override float _interactRange	{ get { return 16f; } }

	protected override void _onPlayerInRange( bool pInRange )
	{
		if( !pInRange || !ConstantsEvent.instance.exitsEnabled ) return;

		// Each append goes right after the current world, so the group is queued back to front.
		if( _group != null )
		{
			for( int i = _group.list.Count - 1; i >= 0; --i )
				ConstantsPlayer.instance.gameData.appendWorldPlaylist( _group.list[i].world, _group.list[i].num );
			_group = null;
		}
		_player.takeInteraction( InteractionPacket.pass( INTERACTION.FIXTURE, "fix", FIXTURE_TYPE.EXIT ) );
	}
}
