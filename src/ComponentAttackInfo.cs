/*
 * Holds the settings for one attack component as public fields: its kind and mods, bullet or laser
 * properties, timing and count overrides, on/off timers, weight, target index and damage tweaks.
 * Nothing is computed here; the constructor only stores its arguments.
 */
using UnityEngine;

public class ComponentAttackInfo
{
   
    
    public COMPONENTS_ATTACK component;
    public ModsAttackInfo mods;

    public BulletProp bulletProp;
    public float customTimeBetweenShots;
    public float customTimeBetweenVolleys;
    public int customShotsPerVolley;
    public int customBulletsPerShot;

    public LaserProp laserProp;
    public int targetIndex;
    public float damageMod;

	public float customBulletSize;

	public int penetrate;

	public bool regenMana;

	public int weight;
	public float timerOn;
	public float timerOff;
	public bool timerDefaultOn;
	/// <summary>
	/// ComponentAttackPhaseInfo.containsComponent matches on this; it defaults to 1, so components
	/// built without an explicit id all share it.
	/// </summary>
	public int id;

    /// <summary>
    /// Only the first three arguments are required; omitted timing and count overrides arrive as
    /// -1, damageMod and customBulletSize as 1, and laserProp as null.
    /// </summary>
    public ComponentAttackInfo(COMPONENTS_ATTACK pComp, ModsAttackInfo pMods, BulletProp pBulletProp, float pCustomTimeBetweenShots = -1, float pCustomTimeBetweenVolleys = -1, int pCustomBulletsPerShot = -1, int pCustomShotsPerVolley = -1, int pWeight = 0, float pTimerOff = 0, float pTimerOn = 0, bool pTimerDefaultOn = false, int pId = 1, LaserProp pLaserProp = null, int pTargetIndex = 0, float pDamageMod = 1, float pCustomBulletSize = 1, int pPenetrate = 0, bool pRegenMana = false)
    {
	    id = pId;
		component = pComp;
        mods = pMods;

        bulletProp = pBulletProp;
        customTimeBetweenShots = pCustomTimeBetweenShots;
        customTimeBetweenVolleys = pCustomTimeBetweenVolleys;
        customShotsPerVolley = pCustomShotsPerVolley;
        customBulletsPerShot = pCustomBulletsPerShot;

	    weight = pWeight;
	    timerOff = pTimerOff;
	    timerOn = pTimerOn;
	    timerDefaultOn = pTimerDefaultOn;

		laserProp = pLaserProp;
		targetIndex = pTargetIndex;
		damageMod = pDamageMod;

		customBulletSize = pCustomBulletSize;

		penetrate = pPenetrate;

		regenMana = pRegenMana;
	}
}
