using UnityEngine;

/// <summary>
/// This is the base preset. Subclasses set fields in their constructors and override type and
/// defaultAnimation. Any field a subclass leaves alone keeps the default given here.
/// </summary>
public class ParticleProp 
{	
	//properties
	public float initVelZ;
	public float initVelocitySpeed;
	public float initImageAngle;
	public float randomImageAngleRange;
	public float randomAnimationSpeedRange;
	public float randomScaleRange;
	public float randomOffsetXRange;
	public float randomOffsetYRange;
	public float randomVelocitySpeedRange;
	public float randomVelocityAngleRange;
	public float randomLifetimeRange;
	public float randomVelZRange;

	//flags
	public bool allowRotation = true;
	/// <summary>
	/// These flags start true, so a preset has to set one false to opt out of it.
	/// </summary>
	public bool forceImageToFollowVelocity = true;
	public bool disposeOnAnimationEvent = true;
	public bool zSortWithOffsetY = true;
	public bool fadeAlphaOverLifetime;
	public bool unscaledTime;
	public bool tweenBounceIn;
	public bool useGravity;

	//these values will be random, but change the value on the particle prop initializer to control the initial value
	public float initLifetime = -1; //if a value is given this will be the initial life of the created particle entity, -1 means loop, -2 means that the animation should determine the lifetime
	public float initScale = 1;
	public float initAlpha = 1;
	public float initVelocityAngle = -1; //If initvelocity angle is -1 particle systems will pick an angle toward the direction they are coming from
	public float zSortOffset = 1; //the z-ordering of this particle
	public float soundVol = 1;

	//constructor
	public ParticleProp(){}

	//methods
	public virtual PARTICLE_TYPE type(){ return PARTICLE_TYPE.NONE;}
	/// <summary>
	/// The method is virtual so a preset can return a different clip on each call, as the gib and
	/// impact presets do.
	/// </summary>
	public virtual ANIM defaultAnimation(){ return ANIM.NONE;}
	public virtual SOUND sound(){ return SOUND.NONE;}

}
