/*
 * Deals one damage to any Creature on the Enemy layer entering its trigger, with no cooldown.
 */
using UnityEngine;

public class VineLaser : MonoBehaviour {
    
    void OnTriggerEnter2D(Collider2D other) {
        int layer = other.transform.gameObject.layer;
        Creature otherCreature = other.GetComponent<Creature>();

        if (layer == LayerMask.NameToLayer("Enemy") && otherCreature != null) {
            otherCreature.TakeDamage(1, true);
        }
    }
}
