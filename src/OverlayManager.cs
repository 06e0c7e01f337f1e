using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The screen overlay: colour grading, static and distortion, fed to the cameras' image effects
/// (MaskTintEffect and VHSShaderEffect). Screens and the world each start a zone with base params;
/// the zone started last is the one shown. Params added to a zone override its base while they
/// last (after their delay, for their lifetime, or until flagged doDelete); fading ones weaken
/// over their lifetime. It also keeps the world's black-light ray and the level-timeout damage
/// line.
/// </summary>
public class OverlayManager
{
	private const float _PULSE_OFFSET = 2f;
	private const float _PULSE_DISTORTION = 5f;
	private const float _SHOCKWAVE_TIME = 0.3f;
	private const float _SHOCKWAVE_DISTORTION = 100f;
	private const float _FACE_MELTER_DECAY = 0.1f;
	private const float _FACE_MELTER_DISTORTION = 10f;
	private const float _RAY_WIDTH = 96f;
	private const float _TIMEOUT_LINE_SPEED = 20f;
	private const string _WORLD_ZONE = "world_zone";

	private static OverlayManager _instance;
	private static PropertyInfo[] _floatProps;

	private List<Zone> _zones;
	private OverlayParams _current;

	private MaskTintEffect _maskEffect;
	private VHSShaderEffect _vhsEffect;
	private bool _effectsFound;

	private float _faceMelterPercent;
	private bool _rayActive;
	private float _rayX;
	private float _mapHeight;
	private bool _timeoutActive;
	private float _endLevelDamageLine;

	/// <summary>Set by the end dungeon to force a black-light ray on the next level that allows one.</summary>
	public bool rayOnNextLevel;

	public static OverlayManager instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = new OverlayManager();
			}
			return _instance;
		}
	}

	private OverlayManager()
	{
		_zones = new List<Zone>();
		_current = getDefaultParams();
		_endLevelDamageLine = float.MaxValue;
		rayOnNextLevel = false;
	}

	// =========================================================
	//
	// ZONES
	//
	// =========================================================

	/// <summary>Params with every value at its neutral setting.</summary>
	public OverlayParams getDefaultParams()
	{
		return new OverlayParams( 0, 0, 1, 0, 0,
		                          0, 1, 1,
		                          1, 1, 1,
		                          1, 1, 1,
		                          TINT_TYPE.NONE, TINT_TYPE.NONE,
		                          0, 0, 0, 0,
		                          PARAM_BOOL.FALSE, PARAM_BOOL.FALSE,
		                          0, 1, 1,
		                          OverlayParams.SENT, OverlayParams.SENT, string.Empty,
		                          PARAM_BOOL.FALSE, PARAM_BOOL.FALSE, PARAM_BOOL.FALSE,
		                          0, 0,
		                          1, 1, 0, 0, 0, 0, 0, 0, 0,
		                          PARAM_BOOL.FALSE, PARAM_BOOL.FALSE,
		                          0, 0, OVERLAY_TYPE.NONE, 1, 1, 1 );
	}

	/// <summary>
	/// Starts zone pId on top of the others with pBase (kept, not copied, so later changes to it
	/// show), or with default params when pBase is null. pInherit starts from the shown params,
	/// with pBase's set values over them. A zone of the same id is replaced.
	/// </summary>
	public void startZone( string pId, OverlayParams pBase = null, bool pInherit = false )
	{
		releaseZone( pId );
		if( pBase == null )
		{
			pBase = getDefaultParams();
		}
		if( pInherit )
		{
			pBase = _copy( _current ).applyCalcParams( pBase );
		}
		_zones.Add( new Zone( pId, pBase ) );
	}

	public void releaseZone( string pId )
	{
		for( int i = _zones.Count - 1; i >= 0; i-- )
		{
			if( _zones[i].id == pId )
				_zones.RemoveAt( i );
		}
	}

	/// <summary>
	/// Adds pParams to zone pId: its set values override the zone's base after its delay, for its
	/// lifetime (or eventWaveDuration), or until doDelete when it has neither. With pFade the
	/// override weakens to nothing over the lifetime. Ignored when the zone is not running.
	/// </summary>
	public void addParams( OverlayParams pParams, string pId, bool pFade = false )
	{
		Zone tZone = _findZone( pId );
		if( tZone != null )
		{
			tZone.entries.Add( new Entry( pParams, pFade ) );
		}
	}

	/// <summary>The params with id pParamId added to zone pZoneId and still running, or null.</summary>
	public OverlayParams findParam( string pParamId, string pZoneId )
	{
		Zone tZone = _findZone( pZoneId );
		if( tZone != null )
		{
			foreach( Entry tEntry in tZone.entries )
			{
				if( tEntry.data.id == pParamId )
					return tEntry.data;
			}
		}
		return null;
	}

	/// <summary>A short burst of static on the zone shown, pTime seconds long.</summary>
	public void addPulse( float pTime )
	{
		if( _zones.Count == 0 )
		{
			return;
		}
		OverlayParams tPulse = new OverlayParams( pOffset: _PULSE_OFFSET, pDistortion: _PULSE_DISTORTION, pLifetime: pTime );
		_zones[_zones.Count - 1].entries.Add( new Entry( tPulse, true ) );
	}

	// =========================================================
	//
	// WORLD
	//
	// =========================================================

	/// <summary>A distortion wave from an explosion: pStrength 0.05 is a big one.</summary>
	public void addExplosionShockwave( WMPoint pPos, float pStrength )
	{
		addParams( new OverlayParams( pDistortion: pStrength * _SHOCKWAVE_DISTORTION, pLifetime: _SHOCKWAVE_TIME ), _WORLD_ZONE, true );
	}

	/// <summary>Builds up the face melter's distortion (0 to 1); it wears off by itself.</summary>
	public void addFaceMelterPercent( float pPercent )
	{
		_faceMelterPercent = Mathf.Clamp01( _faceMelterPercent + pPercent );
	}

	/// <summary>
	/// Lays out the world overlay for a level: the world definition's level tint (replacing the
	/// last one) and the black-light ray down the middle of the map when the level has one
	/// (CLOUD.BOOL_IS_RAY, set while building the tint).
	/// </summary>
	public void rebuildWorldOverlay( ProceduralMapData pData, bool pRefresh )
	{
		OverlayParams tTint = pData.def.buildOverlayParams();
		OverlayParams tLast = findParam( tTint.id, _WORLD_ZONE );
		if( tLast != null )
		{
			tLast.doDelete = true;
		}
		addParams( tTint, _WORLD_ZONE );

		_rayActive = SolterexCloud.instance.getBool( CLOUD.BOOL_IS_RAY );
		_rayX = pData.widthInPixels * 0.5f;
		_mapHeight = pData.heightInPixels;
	}

	/// <summary>Whether pEntity stands in the level's black-light ray.</summary>
	public bool isInsideRay( TileEntity pEntity )
	{
		return _rayActive && Mathf.Abs( pEntity.pos.x - _rayX ) <= _RAY_WIDTH * 0.5f;
	}

	/// <summary>Once the level has timed out, the line rises from the bottom of the map; below it hurts.</summary>
	public void setLevelTimeoutEffect()
	{
		_timeoutActive = true;
		_endLevelDamageLine = _mapHeight;
		addParams( new OverlayParams( pTotalWorldR: 1f, pTotalWorldG: 0.5f, pTotalWorldB: 0.5f, pId: "timeout" ), _WORLD_ZONE );
	}

	/// <summary>Player y below which (greater than) the level timeout deals damage.</summary>
	public float endLevelDamageLine { get { return _endLevelDamageLine; } }

	/// <summary>Clears the ray and the timeout line when the world goes.</summary>
	public void destroyWorldElements()
	{
		_rayActive = false;
		_timeoutActive = false;
		_endLevelDamageLine = float.MaxValue;
		_faceMelterPercent = 0;
	}

	// =========================================================
	//
	// UPDATE
	//
	// =========================================================

	public void update( float dt )
	{
		if( _timeoutActive )
		{
			_endLevelDamageLine -= _TIMEOUT_LINE_SPEED * dt;
		}
		if( _faceMelterPercent > 0 )
		{
			_faceMelterPercent = Mathf.Max( 0, _faceMelterPercent - _FACE_MELTER_DECAY * dt );
		}

		foreach( Zone tZone in _zones )
		{
			tZone.update( dt );
		}

		if( _zones.Count == 0 )
		{
			return;
		}
		Zone tTop = _zones[_zones.Count - 1];
		_current = tTop.calculate();
		if( tTop.id == _WORLD_ZONE && _faceMelterPercent > 0 )
		{
			_current.distortion += _faceMelterPercent * _FACE_MELTER_DISTORTION;
		}
		_apply( _current );
	}

	/// <summary>Feeds pParams to the cameras' effects, looked up once, by camera name.</summary>
	private void _apply( OverlayParams pParams )
	{
		if( !_effectsFound )
		{
			_effectsFound = true;
			foreach( string tName in new string[] { "MainCamera", "FinalCamera", "UI Camera" } )
			{
				GameObject tCamera = GameObject.Find( tName );
				if( tCamera == null )
					continue;
				if( _maskEffect == null )
					_maskEffect = tCamera.GetComponent<MaskTintEffect>();
				if( _vhsEffect == null )
					_vhsEffect = tCamera.GetComponent<VHSShaderEffect>();
			}
		}
		if( _maskEffect != null )
			_maskEffect.applyParams( pParams );
		if( _vhsEffect != null )
			_vhsEffect.applyParams( pParams );
	}

	private Zone _findZone( string pId )
	{
		for( int i = _zones.Count - 1; i >= 0; i-- )
		{
			if( _zones[i].id == pId )
				return _zones[i];
		}
		return null;
	}

	private static OverlayParams _copy( OverlayParams pParams )
	{
		return new OverlayParams().applyCalcParams( pParams );
	}

	/// <summary>The float settings of OverlayParams that fading blends (not lifetime or delay).</summary>
	private static PropertyInfo[] _blendedProps()
	{
		if( _floatProps == null )
		{
			List<PropertyInfo> tProps = new List<PropertyInfo>();
			foreach( PropertyInfo tProp in typeof( OverlayParams ).GetProperties( BindingFlags.Public | BindingFlags.Instance ) )
			{
				if( tProp.PropertyType == typeof( float ) && tProp.CanWrite )
					tProps.Add( tProp );
			}
			_floatProps = tProps.ToArray();
		}
		return _floatProps;
	}

	// =========================================================
	//
	// ZONE / ENTRY
	//
	// =========================================================

	private class Zone
	{
		public string id;
		public OverlayParams baseParams;
		public List<Entry> entries;

		public Zone( string pId, OverlayParams pBase )
		{
			id = pId;
			baseParams = pBase;
			entries = new List<Entry>();
		}

		public void update( float dt )
		{
			for( int i = entries.Count - 1; i >= 0; i-- )
			{
				if( entries[i].update( dt ) )
					entries.RemoveAt( i );
			}
		}

		/// <summary>The base with each running entry's set values laid over it in order.</summary>
		public OverlayParams calculate()
		{
			OverlayParams tResult = _copy( baseParams );
			foreach( Entry tEntry in entries )
			{
				if( tEntry.delay > 0 )
					continue;
				float tWeight = tEntry.weight;
				if( tWeight >= 1 )
				{
					tResult.applyCalcParams( tEntry.data );
					continue;
				}
				foreach( PropertyInfo tProp in _blendedProps() )
				{
					float tValue = (float)tProp.GetValue( tEntry.data );
					if( tValue != OverlayParams.SENT )
					{
						float tFrom = (float)tProp.GetValue( tResult );
						tProp.SetValue( tResult, tFrom + ( tValue - tFrom ) * tWeight );
					}
				}
			}
			return tResult;
		}
	}

	private class Entry
	{
		public OverlayParams data;
		public float delay;
		public float life;
		public float lifeTotal;
		public bool fade;

		public Entry( OverlayParams pData, bool pFade )
		{
			data = pData;
			fade = pFade;
			delay = ( pData.delay != OverlayParams.SENT ) ? pData.delay : 0;
			if( pData.lifetime != OverlayParams.SENT )
				lifeTotal = pData.lifetime;
			else if( pData.eventWaveDuration != OverlayParams.SENT )
				lifeTotal = pData.eventWaveDuration;
			else
				lifeTotal = -1;
			life = lifeTotal;
		}

		/// <summary>How strongly the entry applies: 1, or the share of its lifetime left when fading.</summary>
		public float weight
		{
			get { return ( fade && lifeTotal > 0 ) ? Mathf.Clamp01( life / lifeTotal ) : 1; }
		}

		/// <summary>Counts the delay, then the lifetime; true once the entry is over.</summary>
		public bool update( float dt )
		{
			if( data.doDelete )
				return true;
			if( delay > 0 )
			{
				delay -= dt;
				return false;
			}
			if( lifeTotal < 0 )
				return false;
			life -= dt;
			return life <= 0;
		}
	}
}
