/*
 * Defines the long blue water splash: the constructor fixes every random range and the start speed
 * at zero, gives a lifetime of 2.0 and sets disposal on an animation event, and the overrides pick
 * the type, animation and splash sound. ParticlePropSplashSandW7 inherits all of these settings.
 */
using UnityEngine;
using ParticleAnimation;

public class ParticlePropSplashWaterBlue : ParticleProp
{
    public ParticlePropSplashWaterBlue()
    {
        this.randomVelocityAngleRange       = 0.0f;
        
        this.randomOffsetXRange             = 0.0f;
        this.randomOffsetYRange             = 0.0f;
        
        this.randomScaleRange               = 0.0f;
        
        this.initVelocitySpeed              = 0.0f;
       
        // Twice the 1.0 used by the short blue variant.
        this.initLifetime                   = 2.0f;
        
        this.fadeAlphaOverLifetime          = false;

        this.disposeOnAnimationEvent        = true;

    }//constructor
    //========================================
    public override PARTICLE_TYPE type                      ()  { return PARTICLE_TYPE.SPLASH_WATER_BLUE;       }
    public override ANIM          defaultAnimation          ()  { return ANIM.Effects_splash_water_blue;        }
    public override SOUND         sound                     ()  { return SOUND.deathstate_sfx_enemies_splash;   }

    
}//end ParticlePropSplashWaterBlue class
