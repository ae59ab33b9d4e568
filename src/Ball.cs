using UnityEngine;

/// <summary>
/// The player's seed. It rolls on the bar until something knocks it into flight.
/// </summary>
public class Ball : MonoBehaviour
{
    public static Ball instance;

    public Rigidbody2D _rigidbody2D;
    public GameObject _flySprite;
    public ParticleSystem _waterRippleParticles;

    private bool _onBar = true;
    public bool IsOnBar { get { return _onBar; } }

    private bool _flying;
    public bool IsFlying { get { return _flying; } }

    private bool _forceStopModifyingYWhileFlying;
    public bool ForceStopModifyingYWhileFlying
    {
        get { return _forceStopModifyingYWhileFlying; }
        set { _forceStopModifyingYWhileFlying = value; }
    }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The ball hands its trigger contacts to whatever it touches that can take them.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        ICollidable collidable = other.GetComponent<ICollidable>();
        if (collidable != null)
        {
            collidable.EnterAction(gameObject);
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        ICollidable collidable = other.GetComponent<ICollidable>();
        if (collidable != null)
        {
            collidable.StayAction(gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        ICollidable collidable = other.GetComponent<ICollidable>();
        if (collidable != null)
        {
            collidable.ExitAction(gameObject);
        }
    }

    /// <summary>
    /// Back on the bar at rest, as at the start of a new mountain.
    /// </summary>
    public void ResetStateNewMountain()
    {
        _onBar = true;
        _flying = false;
        _forceStopModifyingYWhileFlying = false;
        _rigidbody2D.velocity = Vector2.zero;
        _rigidbody2D.angularVelocity = 0f;
    }

    /// <summary>
    /// Puts the physics back to their defaults: a dynamic body under full gravity, still unless its
    /// velocity is kept.
    /// </summary>
    public void ForceDefaultPhysicsVars(bool keepVelocity)
    {
        _rigidbody2D.isKinematic = false;
        _rigidbody2D.gravityScale = 1f;
        if (!keepVelocity)
        {
            _rigidbody2D.velocity = Vector2.zero;
            _rigidbody2D.angularVelocity = 0f;
        }
    }

    /// <summary>
    /// Knocks the ball off the bar into flight.
    /// </summary>
    public void BeginFlightKnockup()
    {
        _onBar = false;
        _flying = true;
        _flySprite.SetActive(true);
    }
}
