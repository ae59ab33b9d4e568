using UnityEngine;

/// <summary>
/// A blob that poisons the player whose ball touches it.
/// </summary>
public class PoisonBlob : MonoBehaviour
{
    private static bool _playerIsPoisoned;

    public static bool PlayerIsPoisoned()
    {
        return _playerIsPoisoned;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Ball>() != null)
        {
            _playerIsPoisoned = true;
        }
    }
}
