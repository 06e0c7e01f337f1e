using UnityEngine;

/// <summary>
/// A video clip played once from when the element is made. The clip is the asset's GameObject;
/// as no video decoder runs here, playback is timed: it plays for _LENGTH seconds, then stops,
/// and with pClearOnComplete the element goes transparent.
/// </summary>
public class MovieElement : Element
{
	private const float _LENGTH = 2.5f;

	private bool _clearOnComplete;
	private float _time;
	private bool _playing;

	public MovieElement( ASSET pAsset, bool pClearOnComplete )
		: base( pAsset, SPRITE.NONE, "Movie" )
	{
		_clearOnComplete = pClearOnComplete;
		_time = 0;
		_playing = true;
	}

	public bool isPlaying { get { return _playing; } }

	public override void update( float dt )
	{
		base.update( dt );
		if( !_playing )
		{
			return;
		}
		_time += dt;
		if( _time >= _LENGTH )
		{
			_playing = false;
			if( _clearOnComplete )
			{
				alpha = 0;
			}
		}
	}
}
