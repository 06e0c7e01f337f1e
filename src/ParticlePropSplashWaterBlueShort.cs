/*
 * Defines the short blue water splash, identical to ParticlePropSplashWaterBlue except for a
 * lifetime of 1.0 instead of 2.0 and its own type and short animation; it derives from
 * ParticleProp directly, so changes to the long splash do not reach it.
 */
using UnityEngine;
using ParticleAnimation;

public class ParticlePropSplashWaterBlueShort : ParticleProp
{
    public ParticlePropSplashWaterBlueShort()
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
    public override PARTICLE_TYPE type                      ()  { return PARTICLE_TYPE.SPLASH_WATER_BLUE_SHORT; }
    public override ANIM          defaultAnimation          ()  { return ANIM.Effects_splash_water_blue_short;  }
    /// <summary>
    /// Uses the same splash sound as the long blue variant.
    /// </summary>
    public override SOUND         sound                     ()  { return SOUND.deathstate_sfx_enemies_splash;   }

    
}//end ParticlePropSplashWaterBlueShort class
