using UnityEngine;

/// <summary>
/// Records the ball's physics at a music transition, so they can be put back afterwards.
/// </summary>
public class TransitionRecorder : MonoBehaviour
{
    private static TransitionRecorder _instance;
    public static TransitionRecorder Instance { get { return _instance; } }

    private bool _hasData;
    private Vector3 _position;
    private Vector2 _velocity;
    private float _angularVelocity;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Keeps the ball's position and velocities, and logs them when asked.
    /// </summary>
    public void SaveTransitionData(bool log)
    {
        Rigidbody2D body = Ball.instance._rigidbody2D;
        _position = Ball.instance.transform.position;
        _velocity = body.velocity;
        _angularVelocity = body.angularVelocity;
        _hasData = true;
        if (log)
        {
            Debug.Log("Transition data: " + _position + " velocity " + _velocity + " spin " + _angularVelocity);
        }
    }

    /// <summary>
    /// Puts the ball back where and as it was when the data was last saved.
    /// </summary>
    public void RestoreLatestTransitionDataPhysics()
    {
        if (!_hasData)
        {
            return;
        }
        Ball.instance.transform.position = _position;
        Ball.instance._rigidbody2D.velocity = _velocity;
        Ball.instance._rigidbody2D.angularVelocity = _angularVelocity;
    }
}
