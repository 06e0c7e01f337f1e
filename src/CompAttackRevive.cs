/*
 * Fires radial bursts: each shot spreads bullets evenly around a full circle from the owner's
 * spawn offset, and alternate shots turn the whole ring by 45 degrees. The time between shots
 * shrinks as fire rate rises, unless a custom interval is set.
 */
using UnityEngine;

public class CompAttackRevive : CompAttackBase {
  /// <summary>
  /// Ring offset in degrees; it toggles between 0 and 45 on every shot so successive rings
  /// interleave.
  /// </summary>
  private float _rootAngle;
  public CompAttackRevive (
      TileEntity pOwner,
      ModsAttackInfo pMods,
      BulletProp pBulletProp,
      float pCustomTimeBetweenShots,
      float pCustomTimeBetweenVolleys,
      int pCustomBulletsPerShot,
      int pCustomShotsPerVolley,
      int pWeight,
      float pTimerOff,
      float pTimerOn,
      bool pTimerDefaultOn,
      int pId,
      LaserProp pLaserProp,
      int pTargetIndex,
      float pDamageMod,
      float pCustomBulletSize,
      int pPenetrate,
      bool pManaRegen) : base (
                             pOwner,
                             pMods,
                             pBulletProp,
                             pCustomTimeBetweenShots,
                             pCustomTimeBetweenVolleys,
                             pCustomBulletsPerShot,
                             pCustomShotsPerVolley,
                             pWeight,
                             pTimerOff,
                             pTimerOn,
                             pTimerDefaultOn,
                             pId,
                             pLaserProp,
                             pTargetIndex,
                             pDamageMod,
                             pCustomBulletSize,
                             pPenetrate,
                             pManaRegen
                           ) {
    _rootAngle = 0f;
  }

  protected override float _TIMER_BETWEEN_SHOTS {
    get {
      // Any value above -1, including 0, overrides the fire-rate formula.
      if (_customTimeBetweenShots > -1f) {
        return _customTimeBetweenShots;
      }

      // Example: fire rate 5 gives 0.5 seconds; fire rate 10 or more falls to the 0.04 floor.
      return Mathf.Max (1f - _fireRate * 0.1f, 0.04f);
    }
  }

  private int _CIRCLE_NUM_ANGLES {
    get {
      // Four bullets plus one for every two bullets per shot, e.g. 5 gives 4 + 2 = 6.
      return 4 + Mathf.FloorToInt ((float)(_bulletsPerShot / 2));
    }
  }

  protected override void _executeShot (float dt) {
    _rootAngle = _rootAngle == 45f ? 0 : 45;
    float anglesEach = 360f;
    float angle = 0f;

    angle = _rootAngle;
    // Integer division; six angles give 60-degree spacing.
    anglesEach = 360 / _CIRCLE_NUM_ANGLES;

    for (int i = 0; i < _CIRCLE_NUM_ANGLES; i++) {
      // Incremented before firing, so the first bullet sits one step past the root angle, e.g. 45
      // + 60 = 105.
      angle += anglesEach;
      _fireBulletAngle (_bulletProp, angle, _owner.projectileSpawnOffsetX * _owner.scaleX, _owner.projectileSpawnOffsetY, _targetEntityType, 1f, -1f, 1);
    }
  }
}
