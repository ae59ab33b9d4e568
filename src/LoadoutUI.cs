using UnityEngine;

/// <summary>
/// The loadout the player picks upgrades from. Each caller that needs it out of the way adds to a
/// count, and it is disabled while the count is above zero.
/// </summary>
public class LoadoutUI : MonoBehaviour
{
    private static LoadoutUI _instance;
    public static LoadoutUI Instance { get { return _instance; } }

    private int _disableSemaphore;
    public bool IsDisabled { get { return _disableSemaphore > 0; } }

    private void Awake()
    {
        _instance = this;
    }

    public void IncrementDisableSemaphore()
    {
        _disableSemaphore++;
    }

    public void DecrementDisableSemaphore()
    {
        _disableSemaphore--;
    }
}
