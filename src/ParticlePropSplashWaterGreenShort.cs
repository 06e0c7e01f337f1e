/*
 * Defines the short green water splash: the constructor matches the long green splash except for a
 * 1.0 lifetime, and the overrides give the short green type and animation.
 */
using UnityEngine;
using ParticleAnimation;

public class ParticlePropSplashWaterGreenShort : ParticleProp
{
    public ParticlePropSplashWaterGreenShort()
    {
        this.randomVelocityAngleRange       = 0.0f;
        
        this.randomOffsetXRange             = 0.0f;
        this.randomOffsetYRange             = 0.0f;
        
        this.randomScaleRange               = 0.0f;
        
        this.initVelocitySpeed              = 0.0f;
       
        this.initLifetime                   = 1.0f;
        
        this.fadeAlphaOverLifetime          = false;

        this.disposeOnAnimationEvent        = true;

    }//constructor
    //========================================
    public override PARTICLE_TYPE type                      ()  { return PARTICLE_TYPE.SPLASH_WATER_GREEN_SHORT;      }
    /// <summary>
    /// There is no sound() override here, unlike the long green and both blue splashes, so this
    /// particle keeps ParticleProp's own sound().
    /// </summary>
    public override ANIM          defaultAnimation          ()  { return ANIM.Effects_splash_water_green_short;       }

    
}//end ParticlePropSplashWaterGreenShort class
