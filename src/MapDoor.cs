/*
 * Flags the door as connected once any collider lingers in its trigger; the flag never resets.
 */
using UnityEngine;

public class MapDoor : MonoBehaviour
{
    public int doorDirection;
    public bool connected;

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject != null)
        {
            connected = true;
        }
    }
}
