/*
 * Defines the long green water splash with the same settings as the blue one: no random spread,
 * offset, scale or start speed, a 2.0 lifetime, no alpha fade and disposal on an animation event;
 * the overrides choose the green type, animation and splash sound.
 */
using UnityEngine;
using ParticleAnimation;

public class ParticlePropSplashWaterGreen : ParticleProp
{
    public ParticlePropSplashWaterGreen()
    {
        this.randomVelocityAngleRange       = 0.0f;
        
        this.randomOffsetXRange             = 0.0f;
        this.randomOffsetYRange             = 0.0f;
        
        this.randomScaleRange               = 0.0f;
        
        this.initVelocitySpeed              = 0.0f;
       
        // The short green variant uses 1.0 here.
        this.initLifetime                   = 2.0f;
        
        this.fadeAlphaOverLifetime          = false;

        this.disposeOnAnimationEvent        = true;

    }//constructor
    //========================================
    public override PARTICLE_TYPE type                      ()  { return PARTICLE_TYPE.SPLASH_WATER_GREEN;      }
    public override ANIM          defaultAnimation          ()  { return ANIM.Effects_splash_water_green;       }
    public override SOUND         sound                     ()  { return SOUND.deathstate_sfx_enemies_splash;   }

    
}//end ParticlePropSplashWaterGreen class
