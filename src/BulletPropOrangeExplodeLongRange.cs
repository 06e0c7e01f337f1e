/*
 * Runs the BulletPropOrangeExplode constructor first, then raises lifetime to 2 and moveSpeed to
 * 135.
 */
using UnityEngine;

public class BulletPropOrangeExplodeLongRange : BulletPropOrangeExplode
{
    public BulletPropOrangeExplodeLongRange()
    {
        lifetime = 2f;
        moveSpeed = 135f;
    }
}
