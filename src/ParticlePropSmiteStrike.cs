/*
 * Configures a smite-strike particle on top of ParticleProp: the constructor overwrites the
 * inherited tuning fields, and the two overrides report its particle type and its lightning smite
 * animation.
 */
using UnityEngine;
using ParticleAnimation;

public class ParticlePropSmiteStrike : ParticleProp
{
    public ParticlePropSmiteStrike ()
    {
        // All random spread, offset and scale ranges and the start speed are zero, so no random
        // variation is requested for a strike.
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
    public override PARTICLE_TYPE type                  ()  { return PARTICLE_TYPE.SMITE_STRIKE;        }
    public override ANIM          defaultAnimation      ()  { return ANIM.Effects_lightning_smite;      }

    
}//end ParticlePropSmiteStrike class
