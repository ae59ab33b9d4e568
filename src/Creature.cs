using UnityEngine;

/// <summary>
/// A living thing in the world.
/// </summary>
public class Creature : MonoBehaviour
{
    private const float TRAMPOLINE_KNOCK_UP_SPEED = 600f;

    [SerializeField]
    protected Rigidbody2D _rigidbody2D;
    [SerializeField]
    protected int _health = 1;
    public int Health { get { return _health; } }

    /// <summary>
    /// Takes the damage, from the player or not; at no health the creature is gone.
    /// </summary>
    public void TakeDamage(int damage, bool fromPlayer)
    {
        _health -= damage;
        OnDamaged();
        if (_health <= 0)
        {
            Destroy(gameObject);
        }
    }

    protected virtual void OnDamaged()
    {
    }

    /// <summary>
    /// A spring throws the creature upwards.
    /// </summary>
    public void TrampolineKnockUp()
    {
        _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, TRAMPOLINE_KNOCK_UP_SPEED);
    }
}
