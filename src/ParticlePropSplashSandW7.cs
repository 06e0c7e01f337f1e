/*
 * Reuses the blue water splash settings, which the base constructor supplies before this empty one
 * runs, and swaps only the particle type, animation and sound for a grey sand splash.
 */
using UnityEngine;
using ParticleAnimation;

public class ParticlePropSplashSandW7 : ParticlePropSplashWaterBlue
{
    public ParticlePropSplashSandW7()
    {
       
    }//constructor
    //========================================
    public override PARTICLE_TYPE  type               ()  { return PARTICLE_TYPE.GROUND_SAND_EMERGE_W7;     }
    public override ANIM           defaultAnimation   ()  { return ANIM.Effects_splash_sand_grey;           }
    /// <summary>
    /// SOUND.NONE replaces the splash sound the parent class returns.
    /// </summary>
    public override SOUND          sound              ()  { return SOUND.NONE;                              }

    
}//end ParticlePropSplashSandW7 class
