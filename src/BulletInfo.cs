/*
 * Bundles the per-shot data for spawning one bullet: the entity it comes from, what it may hit,
 * its start position, angle and vertical offset, optional seek or point targets, damage
 * adjustments and status effects. The constructor fills every field, defaulting damageMod and
 * scale to 1, overrideDamage to -1 and penetrate to 0.
 */
using UnityEngine;

public struct BulletInfo
{
    public TARGET_TYPE target;
    public TileEntity source;
    public TileEntity seekTarget;
    public WMPoint pointTarget;
    public float vectorAngle;
    public float x;
    public float y;
    public float damageMod;
    public float overrideDamage;
    public float offsetY;
    public float scale;
    public int penetrate;
    public bool regenMana;
    public StatusBase[] statusInfos;

    public BulletInfo(TileEntity pSource, float pVectorAngle, float pX, float pY, float pOffsetY, TARGET_TYPE pTarget, float pDamageMod = 1, float pOverrideDamage = -1, TileEntity pSeekTarget = null, WMPoint pPointTarget = null, StatusBase[] pStatusInfos = null, float pScale = 1, int pPenetrate = 0, bool pRegenMana = false)
    {
        target = pTarget;
        source = pSource;
        seekTarget = pSeekTarget;
        pointTarget = pPointTarget;
        vectorAngle = pVectorAngle;
        x = pX;
        y = pY;
        damageMod = pDamageMod;
        overrideDamage = pOverrideDamage;
        offsetY = pOffsetY;
        statusInfos = pStatusInfos;
        scale = pScale;
        penetrate = pPenetrate;
        regenMana = pRegenMana;
    }

    /// <summary>
    /// Appends one status by growing the array by one. Because BulletInfo is a struct, only the
    /// variable this is called on sees the new array; earlier copies keep the old one.
    /// </summary>
    public void addStatusInfo(StatusBase pStatus)
    {
        if (statusInfos == null)
        {
            statusInfos = new StatusBase[] { pStatus };
        }
        else
        {
            System.Array.Resize(ref statusInfos, statusInfos.Length + 1);
            statusInfos.SetValue(pStatus, statusInfos.Length - 1);
        }
    }
}
