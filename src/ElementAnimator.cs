using System;
using UnityEngine;

/// <summary>
/// Steps an AnimatedElement's frames once per engine frame. Time is scaled or unscaled by the
/// Animator's updateMode and multiplied by its speed; reaching the last frame calls the event
/// callback, then wraps (looping) or holds the last frame.
/// </summary>
public class ElementAnimator : MonoBehaviour
{
	private SpriteRenderer _renderer;
	private Animator _animator;
	private Action _onEvent;

	private Sprite[] _frames;
	private float _frameRate;
	private bool _loop;
	private float _time;
	private int _frame;
	private bool _playing;

	public void init( SpriteRenderer pRenderer, Animator pAnimator, Action pOnEvent )
	{
		_renderer = pRenderer;
		_animator = pAnimator;
		_onEvent = pOnEvent;
		_playing = false;
	}

	public void play( Sprite[] pFrames, float pFrameRate, bool pLoop )
	{
		_frames = pFrames;
		_frameRate = ( pFrameRate > 0 ) ? pFrameRate : 1;
		_loop = pLoop;
		_time = 0;
		_frame = 0;
		_playing = ( _frames != null && _frames.Length > 0 );
		if( _playing )
		{
			_renderer.sprite = _frames[0];
		}
	}

	/// <summary>Stops for good: no more frames or events (the element is going).</summary>
	public void stop()
	{
		_playing = false;
		_onEvent = null;
	}

	/// <summary>Stops on the current frame; play starts again.</summary>
	public void halt()
	{
		_playing = false;
	}

	public bool isPlaying { get { return _playing; } }

	/// <summary>Advances by pSeconds of animation time (before speed).</summary>
	public void advance( float pSeconds )
	{
		if( !_playing )
		{
			return;
		}
		_time += pSeconds * ( ( _animator != null ) ? _animator.speed : 1 );
		float tLength = _frames.Length / _frameRate;
		if( _time >= tLength )
		{
			if( _loop )
			{
				_time %= tLength;
			}
			else
			{
				_time = tLength;
				_playing = false;
			}
			_frame = _loop ? Mathf.FloorToInt( _time * _frameRate ) : _frames.Length - 1;
			_renderer.sprite = _frames[_frame];
			if( _onEvent != null )
			{
				_onEvent();
			}
			return;
		}
		int tFrame = Mathf.FloorToInt( _time * _frameRate );
		if( tFrame != _frame )
		{
			_frame = tFrame;
			_renderer.sprite = _frames[_frame];
		}
	}

	private void Update()
	{
		bool tUnscaled = ( _animator != null && _animator.updateMode == AnimatorUpdateMode.UnscaledTime );
		advance( tUnscaled ? Time.unscaledDeltaTime : Time.deltaTime );
	}
}
