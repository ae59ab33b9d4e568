using UnityEngine;

/// <summary>
/// An upgrade lying in the world: the ball that touches it gains the upgrade, and it is gone.
/// </summary>
public class UpgradePickup : MonoBehaviour
{
    private ActiveUpgrade _associatedUpgrade;
    public ActiveUpgrade AssociatedUpgrade
    {
        get { return _associatedUpgrade; }
        set { _associatedUpgrade = value; }
    }

    /// <summary>
    /// Marks a gift that is greeted with the short fanfare.
    /// </summary>
    public bool _playShortFanfare;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Ball>() != null && GetComponent<Collider2D>().enabled)
        {
            UpgradeManager.Instance.GainUpgrade(_associatedUpgrade);
            Destroy(gameObject);
        }
    }
}
