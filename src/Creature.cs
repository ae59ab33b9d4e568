using UnityEngine;

/// <summary>
/// A living thing in the world.
/// </summary>
public class Creature : MonoBehaviour
{
    private const float TRAMPOLINE_KNOCK_UP_SPEED = 600f;

    [SerializeField]
    protected Rigidbody2D _rigidbody2D;

    /// <summary>
    /// A spring throws the creature upwards.
    /// </summary>
    public void TrampolineKnockUp()
    {
        _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, TRAMPOLINE_KNOCK_UP_SPEED);
    }
}
