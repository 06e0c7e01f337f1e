/*
 * Tracks one pointer gesture from press to release in screen coordinates. It keeps the origin,
 * current, previous and per-move delta points along with several lines, and classifies a swipe
 * once movement passes a threshold on one axis only. begin resets this state, while move and end
 * update it and recheck the swipe. update, called each frame, periodically restarts deltaLine at
 * the current point so it spans a recent window. Construction needs a scene object named "UI
 * Camera", which is looked up once into a static field shared by all pointers.
 */
using UnityEngine;

public class WMPointer
{
	private const float _DELTA_ALLOWANCE = 30f;
	/// <summary>
	/// Period of the deltaLine restart, counted down by the dt passed to update.
	/// </summary>
	private const float _DELTA_TIMEOUT   = .2f;

	private WMPoint _origin;
	private WMPoint _last;
	private WMPoint _delta;
	private WMPoint _current;

	private WMPoint _workPoint;
	private WMLine _motionDelta;

	private WMLine _line;
	private WMLine _deltaLine;

	private INPUT_PHASE _phase;
	private POINTER_SWIPE _swipe;
	
	private float _timer;
	private bool _resetDeltaLine;

	private string _id;
	private int _index;

	private bool _consumed;
	private bool _down;

	private static Camera _uiCamera;

	public WMPointer( string pId, int pIndex )
	{
		_origin = new WMPoint(0, 0, 0);


		_current = new WMPoint(0, 0, 0);
		_last = new WMPoint(0, 0, 0);
		_delta = new WMPoint(0, 0, 0);
		_workPoint = new WMPoint(0, 0, 0);
		_motionDelta = new WMLine(0, 0, 0, 0);

		_line = new WMLine(0, 0, 0, 0);
		_deltaLine = new WMLine(0, 0, 0, 0);
		_resetDeltaLine = true;

		_timer = _DELTA_TIMEOUT;

		_id = pId;
		_index = pIndex;

		_phase = INPUT_PHASE.UP;
		_swipe = POINTER_SWIPE.NONE;
		_consumed = false;
		_down = false;
		if(WMPointer._uiCamera == null)
		{
			WMPointer._uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
		}
	}

   

	public void dispose()
	{
		_motionDelta.dispose();
		_motionDelta = null;

		_workPoint = null;
		_origin = null;
		_current = null;
		_last = null;
		_delta = null;
		_line.dispose();
		_line = null;
		_deltaLine.dispose();
		_deltaLine = null;
	}

	public INPUT_PHASE phase{ get{ return _phase; }   }

	public WMPoint originPos{ get{  return _origin; } }
	public WMPoint currentPos{ get{  return _current; } }
	public WMPoint last{ get{ return _last; } }
	public WMPoint deltaPos{ get{ return _delta; } }
	public WMLine line{	get{return _line; }}
	public POINTER_SWIPE swipe{ get{ return _swipe; } }
	public bool consumed{ get{ return _consumed; } set{ _consumed = value; } }
	public bool down{ get{ return _down; }}
	public string id{ get{ return _id; } }
	public int index{ get{ return _index; } set{ _index = value;} }
	public WMLine motionDelta{	get{return _motionDelta; }}
	public WMLine deltaLine
	{	
		get
		{
			// The first read after each update pulls the line's end to the current point; later
			// reads in the same frame return it unchanged.
			if(!_resetDeltaLine)
			{
				return _deltaLine;
			}
			_deltaLine.endToPoint( _current );
			_resetDeltaLine = false;
			return _deltaLine;
		}
		
	}

	public WMPoint viewportAtZ( float pZ )
	{
		// Writes into the shared _workPoint, so the returned object is overwritten by the next
		// call and by swipe tests.
		return _workPoint.toVector3(_uiCamera.ScreenToWorldPoint( new Vector3( _current.x, _current.y, pZ ) ));
	}



	public void begin(float pX, float pY)
	{
		_origin.to(pX, pY, 0);
		_current.toPoint(_origin);
		_last.toPoint(_origin);
		_delta.to(0, 0, 0);

		_line.to(_origin, _current);
		_deltaLine.to(_origin, _current);

		_motionDelta.to(_origin, _current);
		_consumed = false;
		_down = true;

		_phase = INPUT_PHASE.DOWN;
		_swipe = POINTER_SWIPE.NONE;
	}

	public void move(float pX, float pY)
	{
		_updateInfo(pX, pY);
		_phase = INPUT_PHASE.MOVE;
		_testSwipe();
		_line.endToPoint( _current );
	}

	public void end(float pX, float pY)
	{
		// down is cleared before the final position is recorded.
		_down = false;
		_phase = INPUT_PHASE.UP;
		_updateInfo(pX, pY);
		_testSwipe();
		_line.endToPoint( _current );
	}

	private void _testSwipe()
	{
		if(!_consumed)
		{
			// Computes origin minus current, so a positive x means the pointer moved left.
			// Example: origin (100, 200) and current (40, 210) give (60, -10), which is LEFT. A
			// diagonal move past 30 on both axes gives NONE.
			_workPoint.to(_origin.x - _current.x, _origin.y - _current.y, 0);
			if(Mathf.Abs(_workPoint.x) >= _DELTA_ALLOWANCE && Mathf.Abs(_workPoint.y) < _DELTA_ALLOWANCE)
			{
				
				if(_workPoint.x > 0)
				{
					_swipe = POINTER_SWIPE.LEFT;
				}
				else
				{
					_swipe = POINTER_SWIPE.RIGHT;
				}
				
			}
			else if(Mathf.Abs(_workPoint.y) >= _DELTA_ALLOWANCE && Mathf.Abs(_workPoint.x) < _DELTA_ALLOWANCE)
			{
				// WMInput flips y, so a positive difference means the pointer rose on screen and
				// reads as UP.
				if(_workPoint.y > 0)
				{
					_swipe = POINTER_SWIPE.UP;
				}
				else
				{
					_swipe = POINTER_SWIPE.DOWN;
				}
			}
			else
			{
				_swipe = POINTER_SWIPE.NONE;
			}
		}
		else
		{
			_swipe = POINTER_SWIPE.NONE;
		}
	}

	private void _updateInfo(float pX, float pY)
	{
		// The previous point is saved before current is overwritten, so delta equals the new point
		// minus the previous one.
		_last.toPoint(_current);
		_current.to(pX, pY, 0);
		_delta.toPoint(_current);
		_delta.subtractPoint(_last);
		_deltaLine.endToPoint( _current );
		// Keeps the start set at begin and moves only the end.
		_motionDelta.to( _motionDelta.p1, _current );
	}

	public void update( float dt )
	{
		_resetDeltaLine = true;
		_timer -= dt;
		// Once the accumulated dt passes 0.2, the deltaLine origin jumps to the current point and
		// the countdown restarts.
		if(_timer < 0)
		{
			_timer = _DELTA_TIMEOUT;
			_deltaLine.originToPoint(_current);
		}
	}
}
