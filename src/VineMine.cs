/*
 * A one-shot mine: the first Creature on the Enemy layer to enter takes one damage, the camera
 * shakes, an explosion sound plays, a hit particle spawns for five seconds and the mine destroys
 * itself.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class VineMine : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D other) {

        Creature creature = other.gameObject.GetComponent<Creature>();
        bool validCreature = creature != null;
        bool enemyLayer = other.gameObject.layer == LayerMask.NameToLayer("Enemy");
        if (validCreature && enemyLayer) {
            creature.TakeDamage(1, true);

            ProCamera2DShake.Instance.ShakeUsingPreset("Damage");
            SFXManager.Instance.PlayBombExplode();

            GameObject hitParticleInstance = GameObject.Instantiate(PrefabManager.instance._bigParticleHitFX, transform.position, Quaternion.identity);
            Destroy(hitParticleInstance, 5);

            Destroy(gameObject);
        }
    }
}
