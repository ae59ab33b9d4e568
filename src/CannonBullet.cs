/*
 * Cannon projectile that, when a shield blocks it, drains one shield charge and spawns a hit
 * effect that is destroyed after three seconds. A shield hit or a wall hit flags the bullet for
 * removal at the end of the frame, and creature hits report false.
 */
using UnityEngine;

public class CannonBullet : ShootingProjectile
{
    public override void OnShieldBlockerHit(Shield blocker)
    {
        blocker.LoseShieldCharge(true);

        GameObject hitFX = GameObject.Instantiate(PrefabManager.instance._cannonProjectileHitFX, transform.position, transform.rotation);
        Destroy(hitFX, 3f);

        _destroyAtEndOfFrame = true;
    }

    public override bool OnHitCreature(CreatureCollider creatureCollider)
    {
        return false;
    }

    public override void OnHitWall()
    {
        _destroyAtEndOfFrame = true;
    }
}
