/*
 * A trigger area that deals one damage to each Creature on the Enemy layer that enters it.
 */
using UnityEngine;

public class PollenGasField : MonoBehaviour {
    protected virtual void OnTriggerEnter2D(Collider2D other) {
        Creature creature = other.GetComponent<Creature>();
        bool validCreature = creature != null;
        bool enemyLayer = other.gameObject.layer == LayerMask.NameToLayer("Enemy");
        if (validCreature && enemyLayer) {
            creature.TakeDamage(1, true);
        }
    }
}
