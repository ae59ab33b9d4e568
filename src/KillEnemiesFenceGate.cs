using UnityEngine;

/// <summary>
/// The fence that closes the training zone until its dummies are down.
/// </summary>
public class KillEnemiesFenceGate : MonoBehaviour
{
    [SerializeField]
    private Collider2D _blocker;

    public bool IsOpen { get { return !_blocker.enabled; } }

    public void OpenGate()
    {
        _blocker.enabled = false;
    }
}
