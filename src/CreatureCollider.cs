using UnityEngine;

/// <summary>
/// A collider that belongs to a creature: touching the ball hurts the player when the creature
/// damages the player, and projectiles that hit a vulnerable one hurt the creature.
/// </summary>
public class CreatureCollider : MonoBehaviour
{
    public Creature _creature;
    public bool _damagesPlayer;
    public bool _isCreatureVulnerability;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (_damagesPlayer && other.GetComponent<Ball>() != null)
        {
            HeartManager.instance.TakeDamage(1);
        }
    }
}
