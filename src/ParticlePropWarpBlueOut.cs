/*
 * Defines the blue warp-out effect, the counterpart of ParticlePropWarpBlueIn: only allowRotation
 * is set to false, every other ParticleProp setting is left as inherited, and the overrides add
 * its type, warp-out animation and a teleport sound.
 */
using UnityEngine;
using ParticleAnimation;

public class ParticlePropWarpBlueOut : ParticleProp
{
    public ParticlePropWarpBlueOut()
    {
        this.allowRotation                  = false;
    }//constructor
    //========================================
    public override PARTICLE_TYPE type                                                     ()  { return PARTICLE_TYPE.WARP_BLUE_OUT;        }
    public override ANIM          defaultAnimation                                         ()  { return ANIM.Effects_warpblueout;           }
    public override SOUND         sound                                                    ()  { return SOUND.deathstate_sfx_enemies_teleport; }
    
}//end ParticlePropWarpBlueOut class
