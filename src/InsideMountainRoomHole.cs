using UnityEngine;

/// <summary>
/// The room in the base camp's hole, closed by a door until a mission unlocks it.
/// </summary>
public class InsideMountainRoomHole : MonoBehaviour
{
    [SerializeField]
    private GameObject _lockedDoor;

    public bool IsDoorUnlocked { get { return !_lockedDoor.activeSelf; } }

    public void UnlockDoor()
    {
        _lockedDoor.SetActive(false);
    }
}
