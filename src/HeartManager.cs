using UnityEngine;

/// <summary>
/// The player's hearts: damage takes them away, pickups and resets give them back.
/// </summary>
public class HeartManager : MonoBehaviour
{
    public static HeartManager instance;

    [SerializeField]
    private int _numHearts = 3;
    public int NumHearts { get { return _numHearts; } }

    private void Awake()
    {
        instance = this;
    }

    public void TakeDamage(int damage)
    {
        _numHearts = Mathf.Max(0, _numHearts - damage);
    }

    /// <summary>
    /// Falling into a hole costs one heart.
    /// </summary>
    public void TakeDamageFromHole(Transform hole)
    {
        TakeDamage(1);
    }

    public void ResetNumHearts(int numHearts)
    {
        _numHearts = numHearts;
    }

    public void IncreaseHeartCount()
    {
        _numHearts++;
    }
}
