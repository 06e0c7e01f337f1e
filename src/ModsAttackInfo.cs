/// <summary>
/// Bundles attack modifiers such as bullets per shot, fire rate, damage, bullet speed and size;
/// Copy builds a new instance from the same field values, and since every field is a value type,
/// changes to the copy leave the source unchanged.
/// </summary>
public class ModsAttackInfo
{
    public int bulletsPerShot;
    public int shotsPerVolley;
    public float fireRate;
    public float damagePerBullet;
    public float bulletSpeed;
    public float bulletSize;
    public float procFrequencyMod;
    public bool isPlayer;
    public int magnitude;

    public ModsAttackInfo(int pBulletsPerShot = 1, float pFireRate = 1f, float pDamagePerBullet = 1f, int pShotsPerVolley = 0, int pMagnitude = 1, float pBulletSpeed = 1f, float pBulletSize = 1f, float pProcFrequencyMod = 1f, bool pIsPlayer = false)
    {
        bulletsPerShot = pBulletsPerShot;
        shotsPerVolley = pShotsPerVolley;
        fireRate = pFireRate;
        damagePerBullet = pDamagePerBullet;
        bulletSpeed = pBulletSpeed;
        bulletSize = pBulletSize;
        procFrequencyMod = pProcFrequencyMod;
        isPlayer = pIsPlayer;
        magnitude = pMagnitude;
    }

    /// <summary>
    /// Arguments follow the constructor's parameter order, not the field order: fireRate and
    /// damagePerBullet come before shotsPerVolley, and magnitude follows it.
    /// </summary>
    public ModsAttackInfo Copy()
    {
        return new ModsAttackInfo(bulletsPerShot, fireRate, damagePerBullet, shotsPerVolley, magnitude, bulletSpeed, bulletSize, procFrequencyMod, isPlayer);
    }
}
