using UnityEngine;

/// <summary>The player's gold, refreshed whenever CLOUD.INT_GAME_PLAYER_MONEY changes.</summary>
public class DisplayMoney : DisplayBase
{
	private TextLocalized _text;

	public DisplayMoney( float x, float y, WMTweener pTween )
		: base( pTween, ASSET.NONE, SPRITE.NONE, "Money", x, y )
	{
		_text = addElement<TextLocalized>( new TextLocalized( "misc_number", TextAnchor.MiddleRight, 0, 0, 0, 0, 0, -1 ) );
		_refresh();
	}

	public override void dispose()
	{
		_text = null;
		base.dispose();
	}

	protected override CLOUD _updateValue()
	{
		return CLOUD.INT_GAME_PLAYER_MONEY;
	}

	/// <summary>Also runs from DisplayBase's constructor, before the text exists.</summary>
	protected override void _refresh()
	{
		if( _text == null )
		{
			return;
		}
		_text.setText( "misc_number", SolterexCloud.instance.getInt( CLOUD.INT_GAME_PLAYER_MONEY ) );
	}
}
