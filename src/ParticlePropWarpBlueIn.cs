/*
 * Defines the blue warp-in effect, which sets only allowRotation to false and keeps every other
 * ParticleProp setting; the overrides give its type and warp-in animation, with no sound override,
 * unlike the warp-out.
 */
using UnityEngine;
using ParticleAnimation;

public class ParticlePropWarpBlueIn : ParticleProp
{
    public ParticlePropWarpBlueIn()
    {
        this.allowRotation                  = false;
    }//constructor
    //========================================
    public override PARTICLE_TYPE type                                                     ()  { return PARTICLE_TYPE.WARP_BLUE_IN;        }
    public override ANIM          defaultAnimation                                         ()  { return ANIM.Effects_warpbluein;           }
    
}//end ParticlePropWarpBlueIn class
